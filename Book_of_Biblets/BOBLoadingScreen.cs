/*
 * Shows a popup loading overlay. The constructor enlarges the loading sprite, LoadContent loads
 * both sprites from the shared content manager, and Update advances the loading sprite each frame.
 * DrawThreaded redraws the whole screen stack, lays the sprite over it faded by the transition,
 * and presents the frame itself.
 */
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
    public class BOBLoadingScreen : LoadingScreen
    {
        public Sprite paperBack = new Sprite("PaperBack");
        public Sprite loading = new Sprite("story load", 2, 6, 450, 300, 11, 7.0f);

        public BOBLoadingScreen()
        {
            IsPopup = true;
            loading.Scale = new Vector2(1.15f);
        }

        public override void Update(GameTime gameTime)
        {
            loading.Update(gameTime);
            base.Update(gameTime);
        }

        public override void LoadContent()
        {
            paperBack.LoadContent(GameManager.content);
            loading.LoadContent(GameManager.content);
            base.LoadContent();
        }

        public override void DrawThreaded(SpriteBatch spriteBatch, PrimitiveBatch primBatch, GameTime gameTime)
        {
            // Any exception from the drawing below is caught and dropped, so base.Draw still runs
            // after a failed frame.
            try
            {
                GameManager.graphics.GraphicsDevice.Clear(Color.Black);
                GameManager.screens.Draw(spriteBatch, primBatch, gameTime);

                spriteBatch.Begin();

                // Draw the loading icon.
                loading.Draw(spriteBatch, new Vector2(640, 360), Color.White * transitionPosition);

                spriteBatch.End();
                // Shows the finished frame from inside this method, without waiting for another
                // present.
                GameManager.graphics.GraphicsDevice.Present();
            }
            catch
            {
            }
            base.Draw(spriteBatch, primBatch);
        }
    }
}
