/*
 * Runs a sliding-block puzzle on an 8-row by 3-column grid, where the cursor cell is stored as one
 * index, row times 3 plus column. HandleInput either moves the cursor, with MoveSelection refusing
 * walls and AccountForDD keeping it off the lower half of doubleDecker pieces, or, once A picks up
 * the piece under the cursor, pushes that piece with MovePiece, which tests target cells through
 * IsEmpty. Pieces live in the blocks list as the column and row of their top cell. PuzzleWon and
 * Draw read those same positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Book_of_Biblets
{
    public class SliderPuzzleGame
    {
        public enum Direction { Up, Down, Left, Right };

        /// <summary>
        /// Copied onto the sprites in LoadContent, so it must be set before that call; afterwards
        /// HandleInput reapplies it only to each block's image2.
        /// </summary>
        public Vector2 scale;

        /// <summary>
        /// Indexed as grid[row, column], so a cell index n converts to column n % 3 and row n / 3.
        /// </summary>
        int[,] grid;
        List<PuzzleBlock> blocks = new List<PuzzleBlock>();

        /// <summary>
        /// True while A holds the piece under the cursor; directions then push that piece instead
        /// of moving the cursor.
        /// </summary>
        bool selected = false;
        /// <summary>
        /// Cursor cell as row * 3 + column; 0 is the top-left cell, where the fire piece starts.
        /// </summary>
        int selectedIndex = 0;

        public Sprite highlight = new Sprite("EatABirthright//Game//highlight for white space");

        public SliderPuzzleGame()
        {
            // Grid codes: 9 is a wall, 0 is open floor, and 1, 2 and 3 mark the top cell of a fire,
            // orange or yellow piece, one piece for each such cell: fire and orange pieces are two
            // rows tall, over a 0, and yellow pieces take one cell. The grid is never updated
            // after pieces move, and only the walls (9) are read from it later.
            grid = new int[8, 3]
            {
                { 1, 9, 9 },
                { 0, 9, 9 },
                { 2, 2, 0 },
                { 0, 0, 9 },
                { 3, 3, 9 },
                { 3, 3, 9 },
                { 9, 0, 9 },
                { 9, 0, 9 }
            };

            // Row-major scan, so blocks holds the fire piece first, then the two orange pieces
            // left to right, then the four yellow ones: seven pieces from this layout.
            for (int y = 0; y < grid.GetLength(0); y++)
                for (int x = 0; x < grid.GetLength(1); x++)
                {
                    PuzzleBlock block;

                    /*Get each piece on the grid and 
                     * add it to the blocks list*/
                    if (grid[y, x] == 1)
                    {
                        // Constructors take column then row, the reverse of the grid's [row,
                        // column] order.
                        block = new FirePuzzleBlock(x, y);
                        blocks.Add(block);
                    }
                    if (grid[y, x] == 2)
                    {
                        block = new OrangePuzzleBlock(x, y);
                        blocks.Add(block);
                    }
                    if (grid[y, x] == 3)
                    {
                        block = new YellowPuzzleBlock(x, y);
                        blocks.Add(block);
                    }
                }
        }

        public void LoadContent(ContentManager content)
        {
            highlight.LoadContent(content);
            highlight.Scale = scale;

            for (int i = 0; i < blocks.Count; i++)
            {
                blocks[i].LoadContent(content);
                blocks[i].image.Scale = scale;
                blocks[i].image2.Scale = scale;
            }
        }

        /// <summary>
        /// False for a wall or for a cell covered by any piece, where a doubleDecker covers its top
        /// cell and the one below, e.g. (0, 3) is taken by the orange piece whose top is at (0, 2).
        /// The wall test sits inside the loop, so it runs only when blocks has entries. Coordinates
        /// off the grid throw IndexOutOfRangeException, which the catch in MovePiece absorbs.
        /// </summary>
        public bool IsEmpty(int x, int y)
        {
            for (int i = 0; i < blocks.Count; i++)
            {
                /*Loop through list of blocks and check for each position*/
                if (blocks[i].myType == PuzzleBlock.type.singleDecker)
                {
                    if (grid[y, x] == 9)
                        return false;

                    if (blocks[i].locX == x && blocks[i].locY == y)
                    {
                        return false;
                    }
                }

                if (blocks[i].myType == PuzzleBlock.type.doubleDecker)
                {
                    if (grid[y, x] == 9)
                        return false;

                    if (blocks[i].locX == x && (blocks[i].locY == y || blocks[i].locY+1 == y))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public int MovePiece(int selection, Direction dir)
        {
            // Selection 7 decodes to column 1, row 2; the loop keeps the last block whose top cell
            // is there.
            int index = 0;
            // A target off the grid throws from IsEmpty into the empty catch. Every check runs
            // before the location changes, so in that case the piece stays put and the old
            // selection is returned.
            try
            {
                for (int i = 0; i < blocks.Count(); i++)
                {
                    int x = selection % grid.GetLength(1);
                    int y = selection / grid.GetLength(1);

                    if (blocks[i].locX == x && blocks[i].locY == y)
                        index = i;
                }

                int targetX, targetY;

                // A successful move returns the selection shifted with the piece, by 1 for a
                // column or 3 for a row, so the cursor stays on the moved piece's top cell.
                if (blocks[index].myType == PuzzleBlock.type.singleDecker)
                {
                    if (dir == Direction.Right)
                    {
                        targetX = blocks[index].locX + 1;
                        targetY = blocks[index].locY;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locX++;
                            return selection + 1;
                        }
                    }

                    if (dir == Direction.Left)
                    {
                        targetX = blocks[index].locX - 1;
                        targetY = blocks[index].locY;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locX--;
                            return selection - 1;
                        }
                    }

                    if (dir == Direction.Down)
                    {
                        targetX = blocks[index].locX;
                        targetY = blocks[index].locY + 1;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locY++;
                            return selection + grid.GetLength(1);
                        }
                    }

                    if (dir == Direction.Up)
                    {
                        targetX = blocks[index].locX;
                        targetY = blocks[index].locY - 1;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locY--;
                            return selection - grid.GetLength(1);
                        }
                    }
                }

                if (blocks[index].myType == PuzzleBlock.type.doubleDecker)
                {
                    if (dir == Direction.Right)
                    {
                        targetX = blocks[index].locX + 1;
                        targetY = blocks[index].locY;

                        // Sideways moves of a two-row piece need both cells in the target column
                        // free.
                        if (IsEmpty(targetX, targetY) && IsEmpty(targetX, targetY + 1))
                        {
                            blocks[index].locX++;
                            return selection + 1;
                        }
                    }

                    if (dir == Direction.Left)
                    {
                        targetX = blocks[index].locX - 1;
                        targetY = blocks[index].locY;

                        if (IsEmpty(targetX, targetY) && IsEmpty(targetX, targetY + 1))
                        {
                            blocks[index].locX--;
                            return selection - 1;
                        }
                    }

                    if (dir == Direction.Down)
                    {
                        targetX = blocks[index].locX;
                        // Down tests the cell under the bottom half, two rows below the top, e.g.
                        // the orange piece at column 0, row 2 tests row 4, which a yellow piece
                        // fills at the start, so it cannot move.
                        targetY = blocks[index].locY + 2;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locY++;
                            return selection + grid.GetLength(1);
                        }
                    }

                    if (dir == Direction.Up)
                    {
                        targetX = blocks[index].locX;
                        // Up needs only the cell above the top half.
                        targetY = blocks[index].locY - 1;

                        if (IsEmpty(targetX, targetY))
                        {
                            blocks[index].locY--;
                            return selection - grid.GetLength(1);
                        }
                    }
                }
            }
            catch { }

            return selection;
        }

        /// <summary>
        /// Run after MoveSelection. If the cursor has landed on the lower half of a doubleDecker,
        /// meaning a block whose top is one row above in the same column, the cursor is moved off
        /// that half.
        /// </summary>
        public int AccountForDD(int selection, Direction dir)
        {
            if (dir == Direction.Down)
            {
                for (int i = 0; i < blocks.Count(); i++)
                {
                    int x = selection % grid.GetLength(1);
                    int y = selection / grid.GetLength(1);

                    // Going down from the top half skips past the piece: from 6, MoveSelection
                    // gives 9 and this returns 12. If the cell below is past the last row or is a
                    // wall, the cursor falls back to the top half at selection - 3.
                    if (blocks[i].locX == x && blocks[i].locY == y - 1 &&
                        blocks[i].myType == PuzzleBlock.type.doubleDecker)
                    {
                        int cellBelow = selection + grid.GetLength(1);
                        int belowX = cellBelow % grid.GetLength(1);
                        int belowY = cellBelow / grid.GetLength(1);

                        // The belowY test comes first, so grid is never indexed at row 8, one past
                        // the last row.
                        if (belowY == grid.GetLength(0) || grid[belowY, belowX] == 9)
                            return selection - grid.GetLength(1);
                        return selection + grid.GetLength(1);
                    }
                }
            }
            // Up, Left and Right onto a lower half snap to that piece's top cell, e.g. Up from 12
            // reaches 9 and then returns 6.
            if (dir == Direction.Up)
            {
                for (int i = 0; i < blocks.Count(); i++)
                {
                    int x = selection % grid.GetLength(1);
                    int y = selection / grid.GetLength(1);

                    if (blocks[i].locX == x && blocks[i].locY == y - 1 &&
                        blocks[i].myType == PuzzleBlock.type.doubleDecker)
                    {
                        return selection - grid.GetLength(1);
                    }
                }
            }
            if (dir == Direction.Left)
            {
                for (int i = 0; i < blocks.Count(); i++)
                {
                    int x = selection % grid.GetLength(1);
                    int y = selection / grid.GetLength(1);

                    if (blocks[i].locX == x && blocks[i].locY == y - 1 &&
                        blocks[i].myType == PuzzleBlock.type.doubleDecker)
                    {
                        return selection - grid.GetLength(1);
                    }
                }
            }
            if (dir == Direction.Right)
            {
                for (int i = 0; i < blocks.Count(); i++)
                {
                    int x = selection % grid.GetLength(1);
                    int y = selection / grid.GetLength(1);

                    if (blocks[i].locX == x && blocks[i].locY == y - 1 &&
                        blocks[i].myType == PuzzleBlock.type.doubleDecker)
                    {
                        return selection - grid.GetLength(1);
                    }
                }
            }

            return selection;
        }

        /// <summary>
        /// Steps the cursor one cell unless the target's grid code is 9. Cells holding pieces are
        /// not walls, so the cursor passes over them. A step off the grid throws
        /// IndexOutOfRangeException into the empty catch and leaves the selection unchanged.
        /// </summary>
        public int MoveSelection(int selection, Direction dir)
        {
            try
            {
                int x = selection % grid.GetLength(1);
                int y = selection / grid.GetLength(1);

                if (dir == Direction.Right)
                    if (grid[y, x + 1] != 9)
                        return selection + 1;
                if (dir == Direction.Left)
                    if (grid[y, x - 1] != 9)
                        return selection - 1;
                if (dir == Direction.Up)
                    if (grid[y - 1, x] != 9)
                        return selection - grid.GetLength(1);
                if (dir == Direction.Down)
                    if (grid[y + 1, x] != 9)
                        return selection + grid.GetLength(1);
            }
            catch { }

            return selection;
        }

        /// <summary>
        /// Returns true only on a call where a held piece actually moved; every other path returns
        /// false.
        /// </summary>
        public bool HandleInput()
        {
            int x = selectedIndex % grid.GetLength(1);
            int y = selectedIndex / grid.GetLength(1);

            // Each call resets every block's image2 scale: 1 for the held block that
            // CheckIfSelected matches at the cursor, the configured scale for all others.
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i].CheckIfSelected(x, y) && selected)
                    blocks[i].image2.Scale = new Vector2(1f);
                else
                    blocks[i].image2.Scale = scale;
            }

            // While holding, the else-if chain handles one direction per call and returns at once,
            // so the A toggle below is skipped that frame. An unchanged index means MovePiece
            // found no room, so no sound plays.
            if (selected)
            {
                if (GameManager.input.KeyPressed(Keys.Down) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadDown) || 
                    GameManager.input.ThumbStickTimedDown(GameManager.player.Index, false))
                {
                    int previousIndex = selectedIndex;
                    selectedIndex = MovePiece(selectedIndex,Direction.Down);

                    if (previousIndex == selectedIndex)
                        return false;
                    else
                    {
                        GameManager.audio.PlaySound("Move Block");
                        return true;
                    }
                }
                else if (GameManager.input.KeyPressed(Keys.Up) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadUp) || 
                    GameManager.input.ThumbStickTimedUp(GameManager.player.Index, false))
                {
                    int previousIndex = selectedIndex;
                    selectedIndex = MovePiece(selectedIndex,Direction.Up);

                    if (previousIndex == selectedIndex)
                        return false;
                    else
                    {
                        GameManager.audio.PlaySound("Move Block");
                        return true;
                    }
                }
                else if (GameManager.input.KeyPressed(Keys.Right) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadRight) || 
                    GameManager.input.ThumbStickTimedRight(GameManager.player.Index, false))
                {
                    int previousIndex = selectedIndex;
                    selectedIndex = MovePiece(selectedIndex,Direction.Right);

                    if (previousIndex == selectedIndex)
                        return false;
                    else
                    {
                        GameManager.audio.PlaySound("Move Block");
                        return true;
                    }
                }
                else if (GameManager.input.KeyPressed(Keys.Left) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft) || 
                    GameManager.input.ThumbStickTimedLeft(GameManager.player.Index, false))
                {
                    int previousIndex = selectedIndex;
                    selectedIndex = MovePiece(selectedIndex,Direction.Left);

                    if (previousIndex == selectedIndex)
                        return false;
                    else
                    {
                        GameManager.audio.PlaySound("Move Block");
                        return true;
                    }
                }
            }
            else
            {
                // With the cursor free, these ifs are independent. Several directions pressed
                // together therefore apply in the order Down, Up, Right, Left, each one followed
                // by AccountForDD.
                if (GameManager.input.KeyPressed(Keys.Down) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadDown) || 
                    GameManager.input.ThumbStickTimedDown(GameManager.player.Index, false))
                {
                    selectedIndex = MoveSelection(selectedIndex, Direction.Down);
                    selectedIndex = AccountForDD(selectedIndex, Direction.Down);
                }
                if (GameManager.input.KeyPressed(Keys.Up) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadUp) || 
                    GameManager.input.ThumbStickTimedUp(GameManager.player.Index, false))
                {
                    selectedIndex = MoveSelection(selectedIndex, Direction.Up);
                    selectedIndex = AccountForDD(selectedIndex, Direction.Up);
                }
                if (GameManager.input.KeyPressed(Keys.Right) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadRight) || 
                    GameManager.input.ThumbStickTimedRight(GameManager.player.Index, false))
                {
                    selectedIndex = MoveSelection(selectedIndex, Direction.Right);
                    selectedIndex = AccountForDD(selectedIndex, Direction.Right);
                }
                if (GameManager.input.KeyPressed(Keys.Left) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft) || 
                    GameManager.input.ThumbStickTimedLeft(GameManager.player.Index, false))
                {
                    selectedIndex = MoveSelection(selectedIndex, Direction.Left);
                    selectedIndex = AccountForDD(selectedIndex, Direction.Left);
                }
            }
            
            if (GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
            {
                // The toggle and its sound come before the emptiness check, so A on a cell with no
                // piece plays Select Block and then drops the hold at once.
                selected = !selected;

                if (selected)
                    GameManager.audio.PlaySound("Select Block");
                else
                    GameManager.audio.PlaySound("Place Block");

                x = selectedIndex % grid.GetLength(1);
                y = selectedIndex / grid.GetLength(1);

                if (IsEmpty(x, y))
                    selected = false;
            }

            return false;
        }

        /// <summary>
        /// Won once the FirePuzzleBlock's top reaches column 1, row 6, the upper of the two open
        /// cells in the bottom column-1 channel.
        /// </summary>
        public bool PuzzleWon()
        {
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i] is FirePuzzleBlock && blocks[i].locX == 1 && blocks[i].locY == 6)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Cells map to pixels as column * 114 * scale.X and row * 59 * scale.Y, plus offset, e.g.
        /// cell 7 at scale 1 draws at (114, 118) + offset.
        /// </summary>
        public void Draw(SpriteBatch batch, Vector2 offset)
        {
            int x = selectedIndex % grid.GetLength(1);
            int y = selectedIndex / grid.GetLength(1);

            // The highlight marks the cursor only on a cell no piece covers.
            if (IsEmpty(x, y))
                highlight.Draw(batch, new Vector2(x * 114 * scale.X, y * 59f * scale.Y) + offset, Color.White);

            for (int i = 0; i < blocks.Count; i++)
            {
                blocks[i].Draw(batch, new Vector2(blocks[i].locX * 114 * scale.X, blocks[i].locY * 59f * scale.Y) + offset, Color.White);
            }

            // This second pass redraws any block CheckIfSelected matches at the cursor, so it
            // appears over the pieces drawn before it.
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i].CheckIfSelected(x, y))
                {
                    blocks[i].Draw(batch, new Vector2(blocks[i].locX * 114 * scale.X, blocks[i].locY * 59f * scale.Y) + offset, Color.White);
                }
            }
        }
    }
}
