/*
 * A popup screen for pausing and showing instructions. When swapped in, it shows "Resume Game" and
 * "Exit Game" controls and pauses the song. A resumes the song and swaps back to the screen
 * underneath. Back or Start plays "Theme" and swaps to "SecondChaps". The instructions image is
 * drawn at screen centre, faded by the transition.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNALibrary;

namespace Book_of_Biblets
{
    public class TOOWInstructions : Screen
    {
        #region Variables
        Sprite texture = new Sprite("AreWeThereYet//Game//instructions");
        #endregion
        #region Constructor
        public TOOWInstructions()
            : base()
        {
            // Marked as a popup, with overlapTransition set to false.
            base.IsPopup = true;
            overlapTransition = false;
            
        }
        #endregion
        #region Methods
        public override void LoadContent()
        {
            texture.LoadContent(GameManager.content);
            base.LoadContent();
        }

        public override void SwappedHandler()
        {
            ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", 
                new Vector2(460f, 460f), new Vector2(550f, 460f), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460f, 490f), new Vector2(550f, 490f), Color.Black));
            GameManager.audio.PauseSong();
            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            // Input is ignored until the transition-in has finished.
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                // covering is the screen this popup was opened over, so A returns to whichever
                // screen paused.
                GameManager.screens.SwapScreen(myName, covering.myName);
            }
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                // The paused song is not resumed; the "Theme" song is played before leaving.
                GameManager.audio.PlaySong("Theme");
                GameManager.screens.SwapScreen(myName, "SecondChaps");
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // Input is polled from Update before the base update.
            HandleInput();
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, XNALibrary.PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();
            // Multiplying Color.White by transitionPosition scales every channel, so at 0.5 the
            // image is drawn at half strength.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            spriteBatch.End();
            base.Draw(spriteBatch, primBatch);
        }
        #endregion
    }
}
