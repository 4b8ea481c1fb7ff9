/*
 * A popup pause screen. When swapped in, it pauses all sounds and the song and shows the Resume
 * and Exit prompts. A resumes the audio and swaps back to the screen it covers. Start or Back
 * plays the "Theme" song, stops all sounds and swaps to "ThirdChaps". The pause image fades in and
 * out with transitionPosition.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class PauseScreen3 : Screen
    {
        Sprite texture = new Sprite(@"Misc//Pause screen");

        public PauseScreen3()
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
            ((BOBGame)GameManager.game).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black));


            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                GameManager.audio.ResumeAllSounds();
                // covering names the screen beneath this popup, so play returns to the screen that
                // was paused.
                GameManager.screens.SwapScreen(myName, covering.myName);
            }

            // This is tested after the A branch. A and Start pressed on the same frame both
            // trigger swaps.
            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.audio.PlaySong("Theme");
                GameManager.audio.StopAllSounds(false);
                GameManager.screens.SwapScreen(myName, "ThirdChaps");
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // Input is polled from Update, so it is checked once per frame.
            HandleInput();

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();

            // Multiplying the colour by transitionPosition scales all four channels. A value of
            // 0.5 draws the image at half strength.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
