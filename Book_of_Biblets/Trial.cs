/*
 * A popup shown in trial mode. On swap-in it pauses all sounds and the song, and it shows Continue
 * and Purchase prompts. A resumes audio and goes to "FirstChaps" with the "Theme" song, while X
 * opens the marketplace for a player allowed to purchase. Each active Update also checks
 * Guide.IsTrialMode. Once the game is no longer a trial, it sets the unlock flags and leaves for
 * "FirstChaps" on its own.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class Trial : Screen
    {
        Sprite texture = new Sprite("trial mode screen");

        public Trial()
        {
            IsPopup = true;
            overlapTransition = false;
        }

        public override void LoadContent()
        {
            texture.LoadContent(GameManager.content);
            base.LoadContent();
        }

        public override void SwappedHandler()
        {
            GameManager.audio.PauseAllSounds();
            GameManager.audio.PauseSong();

            (XNALibrary.GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.x, "Purchase", new Vector2(460, 490), new Vector2(550, 490), Color.Black)});

            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            // Keys count only once the popup is fully Active.
            if(currentScreenState != ScreenState.Active) return;

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                GameManager.audio.ResumeAllSounds();
                GameManager.screens.SwapScreen(myName, "FirstChaps");
                GameManager.audio.PlaySong("Theme");
            }

            if (GameManager.input.KeyPressed(Keys.X) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.X))
            {
                // Any exception from the purchase check or the marketplace is swallowed, so the
                // popup stays open and waits for more input.
                try
                {
                    if (GameManager.player.IsAbleToPurchaseContent(GameManager.player.Index))
                        Guide.ShowMarketplace(GameManager.player.Index);
                }
                catch
                {
                    //If something happens, just ignore it. The user probably just doesn't have internet.
                }
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // Input is read before base.Update, so it acts on the state the screen had when the
            // previous frame ended.
            HandleInput();

            base.Update(gameTime);

            if (currentScreenState != ScreenState.Active) return;

            if (!Guide.IsTrialMode)
            {
                GameManager.data.story1Unlocked = true;
                GameManager.data.story3Unlocked = false;
                GameManager.data.games3Unlocked = false;
                GameManager.screens.SwapScreen(myName, "FirstChaps");
                // Starts the theme only when IsSoundPlaying reports it is not already playing.
                if (!GameManager.audio.IsSoundPlaying("Theme"))
                    GameManager.audio.PlaySong("Theme");
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();
            // Multiplying the colour by transitionPosition scales all four channels, so the popup
            // fades in and out with the transition.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
