/*
 * A single-decker puzzle block at a fixed grid cell that switches between a plain sprite and a
 * glowing one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using XNALibrary;

namespace Book_of_Biblets
{
    public class YellowPuzzleBlock : PuzzleBlock
    {
        public YellowPuzzleBlock(int locX, int locY) : base(locX, locY)
        {
            image = new Sprite("EatABirthright//Game//small block");
            image2 = new Sprite("EatABirthright//Game//small block with glow");
            texture = image;
            myType = PuzzleBlock.type.singleDecker;
        }

        /// <summary>
        /// Returns true only when both x and y match the block's cell, and shows the glow image.
        /// Any other cell shows the plain image again, so each call also clears an earlier
        /// highlight.
        /// </summary>
        public override bool CheckIfSelected(int x, int y)
        {
            if (x == locX && y == locY)
            {
                texture = image2;
                return true;
            }
            else
            {
                texture = image;
                return false;
            }
        }
    }
}
