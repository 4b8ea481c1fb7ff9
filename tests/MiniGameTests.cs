using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The puzzle and catching mini-games played from their chapter page entry to the Stars popup
    /// and back (in the full version, Peace by Piece in the trial it is open in), and the rules
    /// they rest on. Each test leaves the game at the main menu, in the trial, with fresh data.
    /// </summary>
    [Collection("Game")]
    public class MiniGameTests : IDisposable
    {
        /// <summary>
        /// The fewest moves that trade the apples and oranges (84, by a breadth-first search): where
        /// the empty cell goes each time, Up and Down along the grid's first index.
        /// </summary>
        const string TradeMoves = "RULDDRUUULDDDDRUUURDDDLUUUURDDDLUUURDDLULDDLULDDRUUULDDDRUUUULDDDRUUURDDDDLUUURDDLUR";

        /// <summary>
        /// The shortest way through Abram's maze (334 moves) by the red, green and blue switches;
        /// a number repeats the move before it.
        /// </summary>
        const string AbramsWay = "RU18R2D2R2U2R12D2R2U2D2L2U2L12D2L2U2L2D18R8U8R4D4L2D4R8U12L2U2L2U2L2D2L2U2L4D2L4D4R2U2R2D2R2U2R2D2R2U2R2D2R2"
            + "D2L2D6R2U4D4L2U6R2U2L2U2L2D2L2U2L2D2L2D2L4D4R2U2R2D4L4R4U4L2D2L2U4R4U4L2D2L2U4R4U2R4D2R2U2R2D2R2D2R2D2R";

        /// <summary>
        /// Keys that win Keep Your Fire Burning in 75 moves: the shortest odd-length solution (63),
        /// its first move (a yellow block down) taken back and made again six times; A picks a
        /// block up and puts it down.
        /// </summary>
        const string FireKeys = "DDDRADUDUDUDUDUDUDAUUADAUUADADDADAUUADAUUADAULARADLAUUADDDAUUADRALAURADAULARRALDDDAUAULAUADDAUADRALAURADDAULA"
            + "RAULARALUADDDAURALADRAUADDAUAULAUADDAUADDAUAUUAUADDAUADDAUADRALAURADDDALUARAULADARDADAULARADLAUUUADDRALADRAUALAUADRA"
            + "LAURADDAULARADLAUARAUADDAUADDDAUULAURADDAULARADAD";

        /// <summary>
        /// Slider moves (the block's top cell, then the way) that bring an orange block down into
        /// the bottom two cells.
        /// </summary>
        const string OrangeDown = "16D13D12R6D19D16D15R9D7L13U10U7R16U13U12R10U13U19U16L15U22U19U16L10D13D16D";

        readonly GameFixture fixture;
        readonly PlayerIndex player = GameManager.player.Index;

        public MiniGameTests(GameFixture fixture)
        {
            this.fixture = fixture;
            fixture.RunUntil(() => Active("MainMenu"), 15);
            GameManager.data = new SaveData();
            // Hovering over an entry on page 1 selects it.
            Mouse.SetPosition(0, 0);
        }

        public void Dispose()
        {
            Guide.SimulateTrialMode = true;
            BOBGame.trial = true;
            GameManager.player.Index = player;
            GameManager.data = new SaveData();
            if (GameManager.screens.activeScreen.myName != "MainMenu")
            {
                GameManager.screens.SwapScreen(GameManager.screens.activeScreen.myName, "MainMenu");
                fixture.Frames(30);
            }
        }

        static bool Active(string name)
        {
            return GameManager.screens.activeScreen.myName == name && GameManager.screens.activeScreen.currentScreenState == Screen.ScreenState.Active;
        }

        static FieldInfo Field(object screen, string name)
        {
            return screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static Camera2D Camera(Screen page)
        {
            return ((dynamic)page).picZoom;
        }

        /// <summary>
        /// Holds the keys down for the given frames (none: lets go), one update of 1/60 s each and
        /// without drawing, so that a held key moves things a known way.
        /// </summary>
        void Hold(int frames, params Keys[] keys)
        {
            fixture.Hold(keys);
            fixture.Step(frames);
        }

        /// <summary>
        /// Presses U, D, L, R (the arrows) and A in turn.
        /// </summary>
        void Type(string keys)
        {
            foreach (char key in keys)
            {
                Hold(1, new[] { Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.A }["UDLRA".IndexOf(key)]);
                Hold(1);
            }
        }

        /// <summary>
        /// Turns to the chapter page (the full version unlocked by a purchase, or the trial), walks
        /// down to the entry and opens it with A, through the "LoadGame" screen.
        /// </summary>
        Screen Open(string page, int entry, string game, bool full = true)
        {
            GameManager.screens.SwapScreen("MainMenu", page);
            MenuScreen menu = (MenuScreen)GameManager.screens.activeScreen;
            fixture.RunUntil(() => Active(page), 5);
            if (full)
            {
                Guide.SimulateTrialMode = false;
                BOBGame.trial = true;
                GameManager.data = new SaveData();
                fixture.Frames(1);
            }
            while (menu.selectedEntry != entry)
                fixture.Press(Keys.Down);
            fixture.Press(Keys.A);
            fixture.RunUntil(() => Active(game), 10);
            Assert.IsType<BOBLoadingScreen2>(GameManager.screens.activeScreen.fromScreen);
            return GameManager.screens.activeScreen;
        }

        /// <summary>
        /// Counts the stars at the given points of the row at y: they are drawn red over the grey
        /// popup or the paper page.
        /// </summary>
        static int Count(int y, params int[] xs)
        {
            Color[] pixels = GameFixture.Screenshot();
            return xs.Count(x => pixels[y * 1280 + x].R > pixels[y * 1280 + x].G + 30);
        }

        void Page(string page)
        {
            GameManager.screens.SwapScreen(GameManager.screens.activeScreen.myName, page);
            fixture.RunUntil(() => Active(page), 5);
            fixture.Frames(25);
        }

        static int[] PopupStars()
        {
            return new[] { Count(320, 590, 640, 690), Count(420, 590, 640, 690) };
        }

        static int PageStars(int entry)
        {
            ((MenuScreen)GameManager.screens.activeScreen).selectedEntry = entry;
            return Count(431, 437, 462, 487);
        }

        /// <summary>
        /// Waits for the chapter page to be back and zoomed out, which unloads the game, and goes
        /// on past the trial's popup.
        /// </summary>
        void Back(string page)
        {
            fixture.RunUntil(() => Active(page) && Camera(GameManager.screens.activeScreen).currState == Camera2D.ZoomStates.normal || Active("Trial"), 10);
            if (Active("Trial"))
            {
                fixture.Press(Keys.A);
                fixture.RunUntil(() => Active(page), 5);
            }
        }

        /// <summary>
        /// Waits for the Stars popup and checks the stars it gives this run and the best, then
        /// goes back to the chapter page with A and checks the entry's.
        /// </summary>
        void Stars(string popup, int run, int best, string page, int entry)
        {
            fixture.RunUntil(() => Active(popup), 10);
            Assert.Equal(new[] { run, best }, PopupStars());
            fixture.Press(Keys.A);
            Back(page);
            Assert.Equal(best, PageStars(entry));
        }

        [Fact]
        public void ApplesToOrangesIsWonWhenThePiecesHaveTradedPlaces()
        {
            Open("FirstChaps", 5, "ApplesToOranges");
            // To the piece beside the empty middle cell; then for each move pick it up, slide it
            // into the empty cell, put it down and step round to the next one.
            string keys = "DDRR";
            for (int i = 0; i < TradeMoves.Length; i++)
                keys += (i == 0 ? "" : "A" + TradeMoves[i - 1]) + TradeMoves[i] + "A" + "DURL"["UDLR".IndexOf(TradeMoves[i])];
            Type(keys);
            Stars("Stars1", 3, 3, "FirstChaps", 5);
            Assert.Equal(84, GameManager.data.applesMoves);
        }

        [Fact]
        public void PeaceByPieceIsWonInTheTrialOnceEveryPieceIsInPlace()
        {
            Screen game = Open("FirstChaps", 8, "PeacebyPiece", false);
            // Eleven pieces are put in place as a drop there would; the last is carried with the
            // arrows, 400 a second, from its place in the pile (900, 390) to the board (600, 410).
            List<JigSawPuzzlePiece> pieces = (List<JigSawPuzzlePiece>)Field(game, "pieces").GetValue(game);
            for (int i = 0; i < 11; i++)
            {
                pieces[i].FollowCursor(new Vector2(300 + i % 4 * 100, 210 + i / 4 * 100));
                pieces[i].UnSelect();
            }
            Hold(39, Keys.Right);
            Hold(4, Keys.Down);
            Type("A");
            Hold(45, Keys.Left);
            Hold(3, Keys.Down);
            Type("A");
            Stars("Stars1", 3, 3, "FirstChaps", 8);
            Assert.InRange(GameManager.data.jigsawTime, 1, 10);
        }

        [Fact]
        public void CatchAFallingStarScoresTheStarsTheBasketCatches()
        {
            using (new VirtualPad())
            {
                // The pad's player, as if its A had opened the book.
                GameManager.player.Index = PlayerIndex.One;
                Screen game = Open("FirstChaps", 2, "CatchAFallingStar");
                // A red star just above the basket, and the round cut to a second, before any
                // star from the top can reach the basket; then A starts it.
                Star star = new Star(1, new Vector2(640, 440), 125);
                star.LoadContent(GameManager.content);
                ((List<Star>)Field(game, "stars").GetValue(game)).Add(star);
                Field(game, "timeLeft").SetValue(game, TimeSpan.FromSeconds(1));
                fixture.Press(Keys.A);
                Stars("Stars1", 1, 1, "FirstChaps", 2);
                Assert.Equal(10, GameManager.data.starsCaught);
            }
        }

        [Fact]
        public void AbramReachesTheGoalOnceTheSwitchesHaveOpenedTheBars()
        {
            Open("SecondChaps", 5, "Abrams");
            Type(Regex.Replace(AbramsWay, @"(\w)(\d+)", m => new string(m.Groups[1].Value[0], int.Parse(m.Groups[2].Value))));
            Stars("Stars2", 3, 3, "SecondChaps", 5);
            Assert.Equal(334, GameManager.data.AbramsMoves);
        }

        [Fact]
        public void KeepYourFireBurningIsWonWhenTheFireReachesItsPlace()
        {
            Open("SecondChaps", 8, "Esau");
            // The board is drawn inside the frame; the paper shows around it.
            Color[] shot = GameFixture.Screenshot();
            Assert.NotEqual(shot[100 * 1280 + 640], shot[360 * 1280 + 60]);
            // 75 moves, then A to go on: two stars, as the page gives fewer than 100 and not fewer
            // than 75.
            Type(FireKeys + "A");
            Stars("Stars2", 2, 2, "SecondChaps", 8);
            Assert.Equal(75, GameManager.data.EsauMoves);
        }

        [Theory]
        [InlineData("SecondChaps", 5, "Abrams", "TOOWInstruct")]
        [InlineData("ThirdChaps", 2, "Jacobs", "JLInstruct")]
        [InlineData("ThirdChaps", 1, "Trivia7", "Pause3")]
        public void APauseOpensAndExitsWithStartAsItsPromptSays(string page, int entry, string game, string pause)
        {
            using (VirtualPad pad = new VirtualPad())
            {
                GameManager.player.Index = PlayerIndex.One;
                Open(page, entry, game);
                pad.Press(fixture, VirtualPad.Start);
                fixture.RunUntil(() => Active(pause), 5);
                pad.Press(fixture, VirtualPad.Start);
                Back(page);
            }
        }

        [Fact]
        public void StarsCountUpWhenMoreIsBetterAndDownWhenFewerIs()
        {
            // Keep Your Fire Burning's moves on page 2 and its popup; stars caught on page 1 and its.
            Page("SecondChaps");
            Assert.Equal(new[] { 2, 3 }, new[] { 75, 74 }.Select(moves => { GameManager.data.EsauMoves = moves; return PageStars(8); }));
            GameManager.screens.SwapScreen("SecondChaps", "Stars2", 75, 74, 9999, 99, 74);
            fixture.RunUntil(() => Active("Stars2"), 5);
            Assert.Equal(new[] { 2, 3 }, PopupStars());

            Page("FirstChaps");
            Assert.Equal(new[] { 1, 2 }, new[] { 149, 150 }.Select(caught => { GameManager.data.starsCaught = caught; return PageStars(2); }));
            GameManager.screens.SwapScreen("FirstChaps", "Stars1", 149, 150, 0, 150, 300);
            fixture.RunUntil(() => Active("Stars1"), 5);
            Assert.Equal(new[] { 1, 2 }, PopupStars());
        }

        [Fact]
        public void SliderBlocksMoveOnlyIntoOpenFloor()
        {
            SliderPuzzleGame game = new SliderPuzzleGame();

            Assert.Equal(0, game.MovePiece(0, SliderPuzzleGame.Direction.Down)); // fire: orange below
            Assert.Equal(7, game.MovePiece(7, SliderPuzzleGame.Direction.Right)); // orange: wall beside its lower half
            Assert.Equal(7, game.MovePiece(7, SliderPuzzleGame.Direction.Down)); // orange: yellow below
            foreach (Match move in Regex.Matches(OrangeDown, @"(\d+)(\w)"))
            {
                int from = int.Parse(move.Groups[1].Value);
                Assert.NotEqual(from, game.MovePiece(from, (SliderPuzzleGame.Direction)"UDLR".IndexOf(move.Groups[2].Value)));
            }
            Assert.False(game.IsEmpty(1, 7));
            Assert.True(game.IsEmpty(1, 5));
            Assert.False(game.PuzzleWon());
            // The cursor stepping down onto the block's lower half, on the last row, goes to its top.
            Assert.Equal(19, game.AccountForDD(22, SliderPuzzleGame.Direction.Down));
        }

        [Fact]
        public void AbramMovesOnlyIntoOpenCellsAndSwitchesOpenTheirBars()
        {
            int[,] grid = new int[21, 21];
            grid[1, 19] = 1;
            AbramsMaze maze = new AbramsMaze(grid);
            Func<string, bool> walk = moves => moves.All(move => maze.MoveAbram((AbramsMaze.Direction)"UDLR".IndexOf(move)));

            Assert.False(maze.MoveAbram(AbramsMaze.Direction.Left)); // the edge
            Assert.False(maze.MoveAbram(AbramsMaze.Direction.Right)); // a wall
            Assert.True(walk("UUUUUURRRRR"));
            Assert.False(maze.MoveAbram(AbramsMaze.Direction.Right)); // the green bar at (6, 13)
            Assert.Equal(2, grid[20, 9]);
            Assert.True(walk("DDDDLL")); // onto the red switch at (3, 17)
            maze.Update(new GameTime());
            Assert.Equal(new[] { 0, 2 }, new[] { grid[20, 9], grid[6, 13] });

            // The light switch stays pressed once Abram has stood on it, and the shade is gone.
            AbramsMazePiece abram = new AbramsMazePiece(11, 14);
            LightButton light = new LightButton(abram, 11, 13);
            light.Update(null);
            Assert.False(light.pressed);
            abram.locY = 13;
            light.Update(null);
            abram.locY = 14;
            light.Update(null);
            Assert.True(light.pressed);
        }

        [Fact]
        public void TheBasketCatchesAStarInsideItsBoxForItsPoints()
        {
            Basket basket = new Basket(new Vector2(640, 500));
            basket.Update(new GameTime());
            Func<float, float, bool> catches = (x, y) => basket.Catch(new Star(0, new Vector2(x, y), 125));

            // The box is 85 by 20 from (596, 493).
            Assert.True(catches(596, 493) && catches(680, 512));
            Assert.False(catches(595, 500) || catches(681, 500) || catches(640, 492) || catches(640, 513));
            Assert.Equal(new[] { 5, 10, 25 }, new[] { 0, 1, 2 }.Select(type => new Star(type, Vector2.Zero, 0).ReturnPoints()));

            // A star's outline falls with it: after a second at 125 px a second it meets what is
            // where it is drawn, and no longer what is at the top left.
            Star star = new Star(0, new Vector2(640, 100), 125);
            star.LoadContent(GameManager.content);
            star.Drop(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1)));
            Assert.True(star.CheckForCollision(new Polygon2D(new Vector2(630, 215), new Vector2(650, 235))));
            Assert.False(star.CheckForCollision(new Polygon2D(Vector2.Zero, new Vector2(50, 50))));
        }

        [Fact]
        public void MisMatchPiecesSlideUntilTheyTradePlaces()
        {
            int[,] start = { { 2, 3 }, { 1, 1 } };
            MisMatchPuzzle puzzle = new MisMatchPuzzle((int[,])start.Clone());

            Assert.Equal(1, puzzle.MovePiece(1, MisMatchPuzzle.Direction.Right)); // edge: blocked
            Assert.Equal(2, puzzle.MovePiece(0, MisMatchPuzzle.Direction.Down));
            Assert.False(ApplesToOranges.Traded(start, puzzle.Grid));
            Assert.Equal(0, puzzle.MovePiece(1, MisMatchPuzzle.Direction.Left));
            Assert.Equal(3, puzzle.MovePiece(2, MisMatchPuzzle.Direction.Right));
            Assert.Equal(1, puzzle.MovePiece(3, MisMatchPuzzle.Direction.Up));

            Assert.Equal(new int[,] { { 3, 2 }, { 1, 1 } }, puzzle.Grid);
            Assert.True(ApplesToOranges.Traded(start, puzzle.Grid));
        }

        [Fact]
        public void JigSawPieceSnapsOnlyWhenDroppedNearItsPlace()
        {
            JigSawPuzzlePiece piece = new JigSawPuzzlePiece("Water-Logged//Game//piece 1", new Vector2(900, 150), new Vector2(300, 210));

            piece.FollowCursor(new Vector2(400, 300));
            piece.UnSelect();
            Assert.True(piece.Enabled);

            piece.FollowCursor(new Vector2(330, 240));
            piece.UnSelect();
            Assert.False(piece.Enabled);
        }
    }
}
