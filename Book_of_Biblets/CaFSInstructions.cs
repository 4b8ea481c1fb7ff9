/*
 * Pauses play behind a popup instruction picture. When swapped in, it sets the Resume and Exit
 * controls and pauses the song. Each Update reads input: A resumes the song and returns to the
 * screen this popup covers, while Back or Start leaves for the FirstChaps screen and plays the
 * theme.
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
using Book_of_Biblets;

namespace Book_of_Biblets
{
    public class CaFSInstructions : Screen
    {
        Sprite texture = new Sprite("LetThereBeLight//Game//instruct");

        public CaFSInstructions()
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
            ((BOBGame)GameManager.game).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Resume Game", new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game", new Vector2(460, 490), new Vector2(550, 490), Color.Black));

            GameManager.audio.PauseSong();

            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            // Input is read only once the screen is fully active, so a press during the fade in or
            // out does nothing.
            if (this.currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                // The song paused in SwappedHandler is resumed before swapping back to whichever
                // screen this popup was shown over.
                GameManager.screens.SwapScreen(this.myName, this.covering.myName);
            }

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                // Exiting starts the theme rather than resuming the paused song.
                GameManager.screens.SwapScreen(this.myName, "FirstChaps");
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

            // Drawn at the screen centre with white scaled by the transition position, so the
            // picture fades in and out with the screen.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * this.transitionPosition);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
