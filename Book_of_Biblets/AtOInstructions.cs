/*
 * Shows an instructions image as a pop-up over a paused game and waits for the player to resume or
 * quit. When it is swapped in, it replaces the on-screen control prompts with Resume (A) and Exit
 * Game (Start) and pauses the current song. Each Update polls input, but buttons count only once
 * the screen is Active. A resumes the song and returns to the covered screen. Back or Start goes
 * to "FirstChaps" and plays "Theme".
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class AtOInstructions : Screen
    {
        Sprite texture = new Sprite("TheBlameGame//Game//instructions");

        public AtOInstructions()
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
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black), new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black) });
            // Pausing here pairs with ResumeSong on the A path; the exit path starts "Theme"
            // instead, so the paused song is never resumed there.
            GameManager.audio.PauseSong();
            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            // Buttons are only read in the Active state.
            if (currentScreenState != ScreenState.Active)
                return;
            //If the player presses the Resume button, resume the game
            if(GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                // Goes back to whichever screen this pop-up covers, named through covering.myName.
                GameManager.screens.SwapScreen(myName, covering.myName);
            }
            //If the player presses Start, exit the game
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.screens.SwapScreen(myName, "FirstChaps");
                GameManager.audio.PlaySong("Theme");
            }
            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            HandleInput();
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();
            //Draw the instructions, with alpha based on the scene's transition position
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            spriteBatch.End();
            base.Draw(spriteBatch, primBatch);
        }
    }
}
