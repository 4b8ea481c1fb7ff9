/*
 * Defines a puzzle block that shows a plain large block and swaps to a glowing version while the
 * given selection coordinates match its cell.
 */
using Microsoft.Xna.Framework;
using XNALibrary;
using Microsoft.Xna.Framework.Graphics;

namespace Book_of_Biblets {
	public class OrangePuzzleBlock : PuzzleBlock {

		public OrangePuzzleBlock(int locX, int locY)
			: base(locX, locY) {
			image = new Sprite("EatABirthright//Game//large block");
			image2 = new Sprite("EatABirthright//Game//large block with glow");
			texture = image;
			myType = type.doubleDecker;
		}

		/// <summary>
		/// A non-matching call resets the plain image, so calling this every frame clears the glow
		/// when the selection moves away.
		/// </summary>
		public override bool CheckIfSelected(int x, int y) {
			if (x == locX && y == locY) {
				texture = image2;
				return true;
			}
			else {
				texture = image;
				return false;
			}
		}
	}
}
