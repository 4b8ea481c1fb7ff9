/*
 * Runs a grid maze in which the player's piece moves only into cells whose grid value is 0,
 * alongside three coloured bars, their three matching buttons and a light button, all placed at
 * fixed grid cells. The grid array passed to the constructor is shared with every bar. Each button
 * holds references to the piece and to the bar of its colour. Update advances the buttons, the
 * light button and the piece in that order, and DrawShade covers the scene with a shadow until the
 * light button is pressed.
 */
using System.Collections.Generic;
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Book_of_Biblets {
	public class AbramsMaze {
		Vector2 abramsLoc;
		LightButton lightButton;
		/// <summary>
		/// The piece starts at grid cell (0, 19); the first index is X and the second is Y.
		/// </summary>
		AbramsMazePiece abram = new AbramsMazePiece(0, 19);
		List<Bar> bars = new List<Bar>();
		List<Button> buttons = new List<Button>();
		int[,] grid;
		public int[,] Grid {
			get { return grid; }
		}
		Sprite shadow = new Sprite("AreWeThereYet//Game//Shade");

		public Vector2 distance = new Vector2(83, 83);
		public Vector2 position = new Vector2(388, 273);
		public Vector2 AbramPos {
			get { return abram.image.Position; }
		}
		public Vector2 AbramGridLoc {
			get { return new Vector2(abram.locX, abram.locY); }
		}

		public AbramsMaze(int[,] grid) {
			// The caller's array is stored as is, so the caller and every bar share the same grid.
			this.grid = grid;
			bars.Add(new Bar(grid, 20, 9, Color.Red));
			bars.Add(new Bar(grid, 6, 13, Color.Green));
			bars.Add(new Bar(grid, 4, 9, Color.Blue));

			// Buttons pair with bars by index and colour: red (3,17) with bars[0], green (17,13)
			// with bars[1], blue (19,1) with bars[2].
			buttons.Add(new Button(abram, bars[0], 3, 17, Color.Red));
			buttons.Add(new Button(abram, bars[1], 17, 13, Color.Green));
			buttons.Add(new Button(abram, bars[2], 19, 1, Color.Blue));

			lightButton = new LightButton(abram, 11, 13);
		}

		public void LoadContent(ContentManager content) {
			abram.LoadContent(content);
			lightButton.LoadContent(content);
			shadow.LoadContent(content);
			for (int i = 0; i < bars.Count; i++) {
				bars[i].LoadContent(content);
			}
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].LoadContent(content);
			}
		}

		public enum Direction {
			Up, Down, Left, Right
		}

		/// <summary>
		/// A move succeeds only when the target cell is 0; the piece still turns to face the
		/// direction when blocked. A move off the grid throws IndexOutOfRangeException, which is
		/// caught as false. For example, moving Left from (0,19) reads grid[-1,19] and throws
		/// before the rotation is set, so the piece keeps its old facing.
		/// </summary>
		public bool MoveAbram(Direction dir) {
			bool wasSuccessful = false;
			try {
				int tempX = abram.locX;
				int tempY = abram.locY;
				if (dir == Direction.Right) {
					if (grid[tempX + 1, tempY] == 0) {
						abram.locX++;
						wasSuccessful = true;
					}
					abram.image.Rotation = MathHelper.ToRadians(0);
				}
				if (dir == Direction.Left) {
					if (grid[tempX - 1, tempY] == 0) {
						abram.locX--;
						wasSuccessful = true;
					}
					abram.image.Rotation = MathHelper.ToRadians(180);
				}
				if (dir == Direction.Up) {
					if (grid[tempX, tempY - 1] == 0) {
						abram.locY--;
						wasSuccessful = true;
					}
					abram.image.Rotation = MathHelper.ToRadians(270);
				}
				if (dir == Direction.Down) {
					if (grid[tempX, tempY + 1] == 0) {
						abram.locY++;
						wasSuccessful = true;
					}
					abram.image.Rotation = MathHelper.ToRadians(90);
				}
			}
			catch {
				return false;
			}
			return wasSuccessful;
		}

		public void Update(GameTime gameTime) {
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].Update(gameTime);
			}
			lightButton.Update(gameTime);
			abram.Update(gameTime);
		}

		public void Draw(SpriteBatch spriteBatch, Color color) {
			for (int i = 0; i < bars.Count; i++) {
				// Cells are 61 pixels wide, offset by (432, 32); the red bar at (20,9) is drawn at
				// (432 + 1220, 32 + 549) = (1652, 581).
				bars[i].Draw(spriteBatch, new Vector2(432 + (bars[i].locX * 61), 32 + (bars[i].locY * 61)));
			}
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].Draw(spriteBatch, new Vector2(432 + (buttons[i].locX * 61), 32 + (buttons[i].locY * 61)));
			}
			abram.Draw(spriteBatch, Color.White);
			lightButton.Draw(spriteBatch, new Vector2(432 + (lightButton.locX * 61), 32 + (lightButton.locY * 61)));
		}

		public void DrawShade(SpriteBatch batch) {
			// The shade is drawn centred at (640, 360) only while the light button is unpressed.
			if(!lightButton.pressed)
				shadow.Draw(batch, new Vector2(640, 360), Color.White);
		}
	}
}
