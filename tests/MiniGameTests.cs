using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The rules of three puzzle mini-games, driven without graphics or content.
    /// </summary>
    public class MiniGameTests
    {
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

            // The snap sound needs the game's audio banks; the snap itself comes before it.
            piece.FollowCursor(new Vector2(330, 240));
            Record.Exception(() => piece.UnSelect());
            Assert.False(piece.Enabled);
        }

        [Fact]
        public void SliderBlockMovesOnlyIntoOpenFloor()
        {
            SliderPuzzleGame game = new SliderPuzzleGame();

            Assert.Equal(0, game.MovePiece(0, SliderPuzzleGame.Direction.Down)); // fire: orange below
            Assert.Equal(19, game.MovePiece(16, SliderPuzzleGame.Direction.Down)); // yellow (1, 5) to (1, 6)
            Assert.True(game.IsEmpty(1, 5));
            Assert.False(game.IsEmpty(1, 6));
            Assert.False(game.PuzzleWon());
        }
    }
}
