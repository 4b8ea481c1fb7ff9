/*
 * Holds a grid puzzle of red and blue pieces and moves them. Cells hold 1 for empty floor, 2 for a
 * red piece and 3 for a blue piece, and cells of 0 or less block the cursor. The constructor keeps
 * the caller's array rather than a copy and creates one piece per 2 or 3 cell. Selections are flat
 * indices: row times column count plus column. MoveSelection walks the cursor over cells above 0,
 * and MovePiece slides the selected piece into an adjacent empty cell and returns the selection
 * that follows it. Draw and SelectedLocation turn cells into screen positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNALibrary;

namespace Book_of_Biblets
{
    public class MisMatchPuzzle
    {
        public enum Direction
        {
            Up, Down, Left, Right
        }

        private int[,] grid;
        public int[,] Grid { get { return grid; } }

        private List<MisMatchPiece> pieces = new List<MisMatchPiece>();

        /// <summary>
        /// Pixel spacing between neighbouring cells on both axes.
        /// </summary>
        public Vector2 distance = new Vector2(83, 83);
        public Vector2 position = new Vector2(388, 273);
        // The first number handles the distance from the left
        // The second number handles the distance from the top

        public MisMatchPuzzle(int[,] grid)
        {
            this.grid = grid;
            for (int c = 0; c < this.grid.GetLength(0); c++)
                for (int r = 0; r < this.grid.GetLength(1); r++)
                {
                    MisMatchPiece p;
                    if (grid[c, r] == 2)
                    {
                        // Pieces store locX as the column and locY as the row, the reverse of the
                        // grid's index order.
                        p = new MisMatchPiece(true, r, c);
                        pieces.Add(p);
                    }
                    if (grid[c, r] == 3)
                    {
                        p = new MisMatchPiece(false, r, c);
                        pieces.Add(p);
                    }
                }
        }

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager content, string red, string blue)
        {
            foreach (MisMatchPiece p in pieces)
                if (p.isRed)
                    p.image.LoadContent(content, red);
                else
                    p.image.LoadContent(content, blue);
        }

        public int MovePiece(int selection, Direction dir)
        {
            // With no piece at the selection, index stays 0 and the first piece is the one moved.
            int index = 0;
            try
            {
                for (int i = 0; i < pieces.Count(); i++)
                {
                    // Here c is the row and r the column: with 5 columns, selection 12 gives row
                    // 2, column 2.
                    int r = selection % grid.GetLength(1);
                    int c = selection / grid.GetLength(1);
                    if (pieces[i].locX == r && pieces[i].locY == c)
                        index = i;
                }

                if (dir == Direction.Right)
                {
                    // Only an empty cell (1) accepts a piece. The piece's value moves with it, and
                    // its old cell becomes 1.
                    if (grid[pieces[index].locY, pieces[index].locX + 1] == 1)
                    {
                        grid[pieces[index].locY, pieces[index].locX + 1] = grid[pieces[index].locY, pieces[index].locX];
                        grid[pieces[index].locY, pieces[index].locX] = 1;
                        pieces[index].locX += 1;
                        // The returned selection follows the piece, so 12 becomes 13.
                        return selection + 1;
                    }
                }

                if (dir == Direction.Left)
                {
                    if (grid[pieces[index].locY, pieces[index].locX - 1] == 1)
                    {
                        grid[pieces[index].locY, pieces[index].locX - 1] = grid[pieces[index].locY, pieces[index].locX];
                        grid[pieces[index].locY, pieces[index].locX] = 1;
                        pieces[index].locX -= 1;
                        return selection - 1;
                    }
                }

                if (dir == Direction.Up)
                {
                    if (grid[pieces[index].locY - 1, pieces[index].locX] == 1)
                    {
                        grid[pieces[index].locY - 1, pieces[index].locX] = grid[pieces[index].locY, pieces[index].locX];
                        grid[pieces[index].locY, pieces[index].locX] = 1;
                        pieces[index].locY -= 1;
                        // Moving up one row subtracts the column count, so 12 becomes 7 with 5
                        // columns.
                        return selection - grid.GetLength(1);
                    }
                }

                if (dir == Direction.Down)
                {
                    if (grid[pieces[index].locY + 1, pieces[index].locX] == 1)
                    {
                        grid[pieces[index].locY + 1, pieces[index].locX] = grid[pieces[index].locY, pieces[index].locX];
                        grid[pieces[index].locY, pieces[index].locX] = 1;
                        pieces[index].locY += 1;
                        return selection + grid.GetLength(1);
                    }
                }
            }
            catch { }
            // Reached when the target is not empty or lies off the grid, whose
            // IndexOutOfRangeException is caught; the selection stays as it was.
            return selection;
        }

        public int MoveSelection(int selection, Direction dir)
        {
            try
            {
                int r = selection % grid.GetLength(1);
                int c = selection / grid.GetLength(1);

                if (dir == Direction.Right)
                {
                    // Any cell above 0, whether empty or holding a piece, can take the cursor.
                    if (grid[c, r + 1] > 0)
                        return selection + 1;
                }
                if (dir == Direction.Left)
                {
                    if (grid[c, r - 1] > 0)
                        return selection - 1;
                }
                if (dir == Direction.Up)
                {
                    if (grid[c - 1, r] > 0)
                        return selection - grid.GetLength(1);
                }
                if (dir == Direction.Down)
                {
                    if (grid[c + 1, r] > 0)
                        return selection + grid.GetLength(1);
                }
            }
            catch { }
            return selection;
        }

        public Vector2 SelectedLocation(int selectedPiece)
        {
            int r = selectedPiece % grid.GetLength(1);
            int c = selectedPiece / grid.GetLength(1);

            // With 5 columns, selection 12 maps to (2*83+388, 2*83+273) = (554, 439).
            return new Vector2((r) * distance.X, (c) * distance.Y) + position;
        }

        public bool IsPieceHere(int selection)
        {
            for(int i = 0; i < pieces.Count(); i++)
            {
                int r = selection % grid.GetLength(1);
                int c = selection / grid.GetLength(1);

                if (pieces[i].locX == r && pieces[i].locY == c)
                    return true;
            }
            return false;
        }

        public Sprite SelectedImage(int selection)
        {
            int index = 0;
            for (int i = 0; i < pieces.Count(); i++)
            {
                int r = selection % grid.GetLength(1);
                int c = selection / grid.GetLength(1);
                if (pieces[i].locX == r && pieces[i].locY == c)
                    index = i;
            }
            // Like MovePiece, falls back to the first piece when no piece sits at the selection.
            return (pieces[index].image);
        }

        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            foreach (MisMatchPiece p in pieces)
            {
                // Uses the same cell-to-screen mapping as SelectedLocation, so the cursor lines up
                // with the pieces.
                p.Draw(spriteBatch, new Vector2((p.locX) * distance.X, (p.locY) * distance.Y) + position, color);
            }
        }
    }
}
