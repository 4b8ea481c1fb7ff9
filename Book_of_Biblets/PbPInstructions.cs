/*
 * Shows a popup instruction image over a game screen and acts as its pause menu. When swapped in,
 * it shows Resume and Exit controls and pauses the music. A resumes the music and swaps back to
 * the covered screen; Back or Start goes to the "FirstChaps" screen and plays "Theme".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class PbPInstructions : Screen
    {
        Sprite texture = new Sprite("Water-Logged//Game//instructions");

        public PbPInstructions()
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
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[] {
                new SlideInControl(SlideInControl.ButtonType.a, "Resume Game",
                                   new Vector2(460, 460), new Vector2(550, 460), Color.Black),
                new SlideInControl(SlideInControl.ButtonType.start, "Exit Game",
                                   new Vector2(460, 490), new Vector2(550, 490), Color.Black)
            });

            GameManager.audio.PauseSong();

            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            // Input is ignored unless the screen is Active, for example while it is still
            // transitioning in.
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                GameManager.audio.ResumeSong();
                // covering is the screen beneath this popup, so resuming returns to the exact game
                // that was paused.
                GameManager.screens.SwapScreen(myName, covering.myName);
            }

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.screens.SwapScreen(myName, "FirstChaps");
                GameManager.audio.PlaySong("Theme");
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // Update polls input itself, once per frame.
            HandleInput();

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();
            // The image is centred and fades with transitionPosition.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
