/*
 * Marks one cell of a shared grid as occupied and draws a coloured sprite while it stays engaged.
 * The constructor writes 2 into grid[locX, locY]. Retract clears that cell to 0 and stops drawing,
 * so the grid and the picture change together.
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
    public class Bar
    {
        public Sprite image = new Sprite(@"AreWeThereYet//Game//bar");

        public int locX, locY;
        public int[,] grid;
        private bool engaged = true;

        private Color myColor;

        public Bar(int[,] grid, int locX, int locY, Color col)
        {
            this.grid = grid;
            this.locX = locX;
            this.locY = locY;
            // The array is held by reference, so the caller's grid sees this mark. Indices outside
            // the grid throw.
            this.grid[locX, locY] = 2;
            myColor = col;
        }

        public void LoadContent(ContentManager content)
        {
            image.LoadContent(content);
        }

        public void Retract()
        {
            engaged = false;
            grid[locX, locY] = 0;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            if(engaged)
                image.Draw(spriteBatch, position, myColor);
        }
    }
}
