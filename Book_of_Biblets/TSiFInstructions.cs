using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// This is a popup screen that shows the player how to play and what the controls are
    /// </summary>
    public class TSiFInstructions : Screen
    {
        // the instruction texture
        Sprite texture = new Sprite("TowerOfBabel//Game//instructions");

        /// <summary>
        /// Constructor for the TSiFInstructions Class
        /// </summary>
        public TSiFInstructions()
        {
            // this is a popup style screen
            IsPopup = true;

            // wait for the outgoing screen to finish its transition first
            overlapTransition = false;
        }

        /// <summary>
        /// Load graphics content for the screen
        /// </summary>
        public override void LoadContent()
        {
            texture.LoadContent(GameManager.content);

            base.LoadContent();
        }

        public override void SwappedHandler()
        {
            // change the controls
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[]
            {
					new SlideInControl(SlideInControl.ButtonType.a, "Resume Game",
                    new Vector2(460,460), new Vector2(550, 460), Color.Black), 
	                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game",
                    new Vector2(460,490), new Vector2(550, 490), Color.Black)
            });

            // The song stays paused while this popup is shown, and only the Resume path resumes
            // it.
            GameManager.audio.PauseSong();

            base.SwappedHandler();
        }

        /// <summary>
        /// Controls the behaviour of the screen
        /// </summary>
        public override void HandleInput()
        {
            // process the choices
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                // The song is resumed before the swap back, so the covered game screen continues
                // the same song.
                GameManager.audio.ResumeSong();

                // go back to the previous screen
                GameManager.screens.SwapScreen(myName, covering.myName);
            }

            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                // Exit plays the theme instead of resuming, because the paused game song is being
                // abandoned.
                GameManager.screens.SwapScreen(myName, "SecondChaps");

                GameManager.audio.PlaySong("Theme");
            }

            base.HandleInput();
        }

        /// <summary>
        /// Perform any needed updates to the popup screen
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // if we are the current screen, check for input
            HandleInput();

            base.Update(gameTime);
        }

        // draw the screen
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // draw screen moving in and out
            spriteBatch.Begin();

            // Scaling the colour by transitionPosition fades the texture in and out while the
            // popup transitions.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter,
                Color.White * transitionPosition);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
