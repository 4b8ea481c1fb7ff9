/*
 * Shows an animated loading sprite as a popup over the other screens. Update advances the
 * animation, and DrawThreaded repaints the whole screen stack, overlays the sprite faded in by the
 * transition position, and presents the frame itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    public class BOBLoadingScreen2 : LoadingScreen
    {
        public Sprite paperBack = new Sprite("PaperBack"),
                      loading = new Sprite("game load", 1, 6, 450, 300, 6, 4.0f);

        public BOBLoadingScreen2()
        {
            IsPopup = true;

            // The loading sprite is enlarged 15% on both axes.
            loading.Scale = 1.15f * Vector2.One;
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
            // Any exception from this block is caught and discarded, so base.Draw below still
            // runs.
            try
            {
                GameManager.graphics.GraphicsDevice.Clear(Color.Black);

                GameManager.screens.Draw(spriteBatch, primBatch, gameTime);

                spriteBatch.Begin();
                loading.Draw(spriteBatch, new Vector2(640, 360), Color.White * transitionPosition);
                spriteBatch.End();

                // Present pushes the back buffer to the display right away, so the frame shows
                // from within this method.
                GameManager.graphics.GraphicsDevice.Present();
            }
            catch
            {
            }

            base.Draw(spriteBatch, primBatch);
        }
    }
}
