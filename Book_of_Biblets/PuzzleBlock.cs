using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// One piece of the slider puzzle at grid cell (locX, locY), its top cell. A single decker
    /// fills that cell; a double decker also fills the cell below. Subclasses name image (plain)
    /// and image2 (glowing) and choose which of them texture, the drawn sprite, holds.
    /// </summary>
    public class PuzzleBlock
    {
        public enum type { singleDecker, doubleDecker }

        public int locX;
        public int locY;
        public Sprite image;
        public Sprite image2;
        public Sprite texture;
        public type myType = type.singleDecker;

        public PuzzleBlock(int locX, int locY)
        {
            this.locX = locX;
            this.locY = locY;
        }

        /// <summary>
        /// True when (x, y) is this block's top cell.
        /// </summary>
        public virtual bool CheckIfSelected(int x, int y)
        {
            return x == locX && y == locY;
        }

        /// <summary>
        /// A double decker's images are two cells tall; their origin is put at the centre of the
        /// top cell, so both kinds are drawn at the position of their top cell.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            image.LoadContent(content);
            image2.LoadContent(content);

            if (myType == type.doubleDecker)
            {
                image.Origin = new Vector2(image.Width / 2f, image.Height / 4f);
                image2.Origin = new Vector2(image2.Width / 2f, image2.Height / 4f);
            }
        }

        public void Draw(SpriteBatch batch, Vector2 position, Color color)
        {
            texture.Draw(batch, position, color);
        }
    }
}
