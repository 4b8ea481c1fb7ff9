using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Apples to Oranges: slide the red and blue pieces through the empty cell until they have
    /// traded places, in as few moves as possible; the best count is kept in the save data.
    /// </summary>
    public class ApplesToOranges : Screen
    {
        MisMatchPuzzle puzzle;
        /// <summary>
        /// The grid as it began, for the win test.
        /// </summary>
        int[,] start;

        RasterizerState scissorState = new RasterizerState() { ScissorTestEnable = true };
        Sprite background = new Sprite("TheBlameGame//Game//background");
        Sprite highlight = new Sprite("TheBlameGame//Game//highlight");
        Sprite paperBack = new Sprite("PaperBack");

        /// <summary>
        /// 10000 means no best yet and is drawn as "---".
        /// </summary>
        int numMoves = 0, best = 10000;
        int selection = 0;
        bool selected = false;
        bool gameWon = false;

        public ApplesToOranges()
        {
            currentScreenState = ScreenState.TransitionOn;

            // Five by five, [column, row] as MisMatchPuzzle reads it: red above, blue below and
            // the empty cell in the middle. The fewest moves that trade them is 84 (found by a
            // breadth-first search), under the 120 and 150 of the star thresholds.
            puzzle = new MisMatchPuzzle(new int[,]
            {
                { 2, 2, 2, 2, 2 },
                { 2, 2, 2, 2, 2 },
                { 2, 2, 1, 3, 3 },
                { 3, 3, 3, 3, 3 },
                { 3, 3, 3, 3, 3 }
            });
            start = (int[,])puzzle.Grid.Clone();

            background.Scale = new Vector2(0.8f);
        }

        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start,
                "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));

            // Back from the instructions popup is a pause: the song and the best count are kept.
            if (fromScreen.myName != "AtOInstruct")
            {
                GameManager.audio.PlaySong("Chee Zee Beach");
                best = GameManager.data.applesMoves;
                if (best == 0)
                    best = 10000;
            }

            base.SwappedHandler();
        }

        public override void LoadContent()
        {
            background.LoadContent(content);
            highlight.LoadContent(content);
            paperBack.LoadContent(content);
            puzzle.LoadContent(content, "TheBlameGame//Game//red piece", "TheBlameGame//Game//blue piece");

            base.LoadContent();
        }

        /// <summary>
        /// A picks up the piece under the cursor or puts it down. While a piece is held the
        /// arrows slide it, and the cursor follows; otherwise they move the cursor.
        /// </summary>
        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            PlayerIndex p = GameManager.player.Index;

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(p, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "AtOInstruct");

            MisMatchPuzzle.Direction? dir = null;
            if (GameManager.input.KeyPressed(Keys.Up) || GameManager.input.ButtonPressed(p, Buttons.DPadUp) || GameManager.input.ThumbStickTimedUp(p, false))
                dir = MisMatchPuzzle.Direction.Up;
            else if (GameManager.input.KeyPressed(Keys.Down) || GameManager.input.ButtonPressed(p, Buttons.DPadDown) || GameManager.input.ThumbStickTimedDown(p, false))
                dir = MisMatchPuzzle.Direction.Down;
            else if (GameManager.input.KeyPressed(Keys.Left) || GameManager.input.ButtonPressed(p, Buttons.DPadLeft) || GameManager.input.ThumbStickTimedLeft(p, false))
                dir = MisMatchPuzzle.Direction.Left;
            else if (GameManager.input.KeyPressed(Keys.Right) || GameManager.input.ButtonPressed(p, Buttons.DPadRight) || GameManager.input.ThumbStickTimedRight(p, false))
                dir = MisMatchPuzzle.Direction.Right;

            if (dir != null && selected)
            {
                int moved = puzzle.MovePiece(selection, dir.Value);
                if (moved != selection)
                {
                    selection = moved;
                    numMoves++;
                    GameManager.audio.PlaySound("Move Block");
                }
            }
            else if (dir != null)
                selection = puzzle.MoveSelection(selection, dir.Value);

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(p, Buttons.A))
            {
                selected = !selected && puzzle.IsPieceHere(selection);
                GameManager.audio.PlaySound(selected ? "Select Block" : "Place Block");
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            HandleInput();

            // Once won, the record and the save are not made again.
            if (!gameWon)
                CheckWin();

            base.Update(gameTime);
        }

        /// <summary>
        /// True when every cell that began red holds blue and every cell that began blue holds red.
        /// </summary>
        public static bool Traded(int[,] start, int[,] grid)
        {
            for (int c = 0; c < start.GetLength(0); c++)
                for (int r = 0; r < start.GetLength(1); r++)
                    if ((start[c, r] == 2 && grid[c, r] != 3) || (start[c, r] == 3 && grid[c, r] != 2))
                        return false;
            return true;
        }

        private void CheckWin()
        {
            if (!Traded(start, puzzle.Grid))
                return;

            gameWon = true;

            // Fewer moves is better, and only a strictly lower count replaces the record.
            if (numMoves < best)
            {
                GameManager.data.applesMoves = numMoves;
                best = numMoves;
            }

            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)));

            // The first threshold is the largest, so StarScreen1 gives a star for each threshold
            // the count is at or under: any count, under 150, under 120, as the chapter page does.
            GameManager.screens.SwapScreen(myName, "Stars1", numMoves, best, int.MaxValue, 149, 119);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            spriteBatch.Begin();
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();

            // Everything else is clipped to the framed area.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, scissorState);

            background.Draw(spriteBatch, new Vector2(640, 360), Color.White);
            puzzle.Draw(spriteBatch, Color.White);
            // The cursor turns gold while it holds a piece.
            highlight.Draw(spriteBatch, puzzle.SelectedLocation(selection), selected ? Color.Gold : Color.White);

            GameManager.gameText["Trivia"].Draw("Moves: " + numMoves, new Vector2(1010, 600), Color.White, 0, Text.Justification.Right);
            GameManager.gameText["Trivia"].Draw("Best: " + (best >= 10000 ? "---" : best.ToString()), new Vector2(1010, 630), Color.White, 0, Text.Justification.Right);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
