/*
 * Pause popup for the second chapter's content. When swapped in, it pauses all sounds and the song
 * and asks the game for "Resume Game" and "Exit Game" hints. While the popup is active, A resumes
 * the audio and swaps back to the screen it covers. Back or Start restarts the theme song, stops
 * sounds and swaps to the "SecondChaps" menu.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class PauseScreen2 : Screen
    {
        Sprite texture = new Sprite("Misc//Pause screen");

        public PauseScreen2()
        {
            // As a popup, the covered screen stays alive underneath. SecondChapterScreen relies on
            // this by using Covering to find which screen to unload.
            IsPopup = true;
            overlapTransition = false;
        }

        public override void LoadContent()
        {
            texture.LoadContent(GameManager.content);

            base.LoadContent();
        }

        /// <summary>
        /// Runs when this popup is swapped in. The pauses here pair with the resume calls in
        /// HandleInput's A branch.
        /// </summary>
        public override void SwappedHandler()
        {
            GameManager.audio.PauseAllSounds();
            GameManager.audio.PauseSong();
            (GameManager.game as BOBGame).ChangeControls(
                    new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                    new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black));
            
            base.SwappedHandler();
        }
        public override void HandleInput()
        {
            // Input is ignored while transitioning, so a press during the fade in or out does
            // nothing.
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                GameManager.audio.ResumeAllSounds();
                // covering is the screen under the popup, still loaded, so swapping to it by name
                // returns to it as it was.
                GameManager.screens.SwapScreen(myName, covering.myName);
            }
            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.audio.PlaySong("Theme");
                GameManager.audio.StopAllSounds(false);
                // Leaves for the chapter menu instead of the covered screen.
                GameManager.screens.SwapScreen(myName, "SecondChaps");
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
            // transitionPosition scales the colour, so the picture fades in and out with the
            // screen transition.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
