/*
 * Shows the instructions image as a popup over the screen stored in covering, with the music
 * paused while it is up. When it is swapped in, it replaces the on-screen control hints with A to
 * resume and Start to exit. Update reads input every frame, but HandleInput acts only while the
 * screen is Active. A resumes the song and swaps back to the covered screen. Back or Start swaps
 * to the ThirdChaps screen and starts the Theme song instead.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class JLInstructions : Screen
    {
        Sprite texture = new Sprite("JacobsLadder//Game//instructions");

        public JLInstructions()
            : base()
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
            (GameManager.game as BOBGame).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black));

            // Only the A branch of HandleInput resumes this song; the exit branch starts the Theme
            // song in its place.
            GameManager.audio.PauseSong();
 	        base.SwappedHandler();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                // Returning by the covered screen's own name lets this popup serve whichever
                // screen it was opened over.
                GameManager.screens.SwapScreen(myName, covering.myName);  
            }

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.screens.SwapScreen(myName, "ThirdChaps");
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

            // Scaling the colour by transitionPosition fades the image in and out with the
            // screen's transition.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
