/*
 * Tracks one piece by its integer grid cell and eases its sprite toward that cell's pixel spot,
 * which is 61 pixels per cell from an origin of (432, 32).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    public class AbramsMazePiece
    {
        public int locX, locY;
        public Sprite image = new Sprite("AreWeThereYet//Game//piece");

        public AbramsMazePiece(int locX, int locY)
        {
            this.locX = locX;
            this.locY = locY;

            // The sprite is placed directly on its cell at construction; for example, cell (2, 1)
            // sits at (554, 93).
            image.Position = new Vector2(432 + this.locX * 61, 32 + this.locY * 61);
        }

        public void LoadContent(ContentManager content)
        {
            image.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            Vector2 target = new Vector2(432 + locX * 61, 32 + locY * 61);

            // SmoothStep at 0.15 gives a fraction of about 0.061, so each call closes roughly 6%
            // of the remaining gap. Changing locX or locY makes the piece glide to its new cell.
            image.Position = new Vector2(MathHelper.SmoothStep(image.Position.X, target.X, .15f), MathHelper.SmoothStep(image.Position.Y, target.Y, .15f));
        }

        public void Draw(SpriteBatch spriteBatch, Color color) { image.Draw(spriteBatch, color); }
    }
}
