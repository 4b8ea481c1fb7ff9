/*
 * Puzzle block that shows a fire image and swaps to a glowing version while the checked grid cell
 * is its own; it is given the doubleDecker type.
 */
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Book_of_Biblets
{
    public class FirePuzzleBlock : PuzzleBlock
    {

        public FirePuzzleBlock(int locX, int locY)
            : base(locX, locY)
        {
            image = new Sprite("EatABirthright//Game//fire");
            image2 = new Sprite("EatABirthright//Game//fire square with glow");
            texture = image;
            myType = type.doubleDecker;
        }

        /// <summary>
        /// Sets the texture on every call, so the block goes back to the plain image as soon as the
        /// selection moves elsewhere.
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
