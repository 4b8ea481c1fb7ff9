using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// This screen implements the actual game logic. 
    /// </summary>
    public class EsauGameScreen : Screen
    {
        private SliderPuzzleGame puzzle;

        private RasterizerState scissorState;

        // The single sprite for the screen background
        private Sprite background = new Sprite("EatABirthRight//Game//background");

        // The grid sprite
        private Sprite grid = new Sprite("EatABirthright//Game//grid");

        // Background paper texture
        private Sprite paperBack = new Sprite("PaperBack");

        private bool selected = false;

        private bool gameWon = false;

        /// <summary>
        /// 10000 means no best score yet; Draw shows "---" for any value at or above it.
        /// </summary>
        private int best = 10000;

        private int numMoves = 0;

        private int selectedIndex = 0;

        /// <summary>
        /// Constructor for the main game screen
        /// </summary>
        public EsauGameScreen() : base()
        {
            // start out transitioning on
            currentScreenState = ScreenState.TransitionOn;

            puzzle = new SliderPuzzleGame();

            background.Scale = new Vector2(.8f);

            grid.Scale = new Vector2(.8f);

            puzzle.scale = new Vector2(.8f);
        }

        /// <summary>
        /// Initialize received objects
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void SwappedHandler()
        {
            // change the controls
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[]
            {
	                new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions",
                    new Vector2(0,630), new Vector2(160, 630))
            });

            // Coming back from the instructions popup must not restart the song or reload best,
            // because the paused song is resumed and the run's state stays as it was.
            if (fromScreen.myName != "EsauInstruct")
            {
                GameManager.audio.PlaySong("WaitForDawn");

                best = GameManager.data.EsauMoves;
                // A saved value of 0 is treated as no record and becomes the 10000 sentinel, since
                // it can never be beaten by a move count of 0 or more.
                if (best == 0)
                {
                    best = 10000;
                }
            }

            base.SwappedHandler();
        }

        /// <summary>
        /// Load our content for the game
        /// </summary>
        public override void LoadContent()
        {
            // the background art
            background.LoadContent(content);

            paperBack.LoadContent(content);

            grid.LoadContent(content);

            puzzle.LoadContent(content);

            base.LoadContent();
        }

        /// <summary>
        /// Handle keyboard input and perform required action
        /// </summary>
        public override void HandleInput()
        {
            // process the choices
            if (currentScreenState != ScreenState.Active)
                return;

            // check for the Instruction screen
            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "EsauInstruct");

            // This is ignored until the puzzle is won; it passes the move count and best to the
            // results screen.
            if ((GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) &&
                gameWon)
                GameManager.screens.SwapScreen(myName, "Stars2", numMoves, best, 9999, 99, 74);


            // Moves are counted only when the puzzle reports that its input changed the board.
            if (puzzle.HandleInput())
                numMoves++;

            base.HandleInput();
        }

        /// <summary>
        /// Allow audio manager to work and handle player input
        /// </summary>
        /// <param name="gameTime">The time since the last update</param>
        public override void Update(GameTime gameTime)
        {
            HandleInput();

            // After a win CheckWin is skipped, so the record and the autosave happen only once.
            if (!gameWon)
                CheckWin();

            base.Update(gameTime);
        }

        /// <summary>
        /// Checks to see if were done
        /// </summary>
        private void CheckWin()
        {
            if (puzzle.PuzzleWon())
            {
                // A lower move count is better; the record is written only when it is strictly
                // beaten.
                if(numMoves < best)
                {
                    GameManager.data.EsauMoves = numMoves;

                    best = numMoves;
                }

                gameWon = true;

                // autosave their game
                if (GameManager.devices.HasSelectedStorageDevice() && 
                    GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation",
                        GameManager.player.Gamertag(GameManager.player.Index));

                (GameManager.game as BOBGame).ChangeControls(new SlideInControl[]
                    {
	                    new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                        new Vector2(0,630), new Vector2(160, 630))
                    });
            }
        }

        /// <summary>
        /// Draw the various components of the game screen
        /// </summary>
        /// <param name="spriteBatch">The object used to render textures</param>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            scissorState = new RasterizerState();

            scissorState.ScissorTestEnable = true;

            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;

            // The scissor test keeps the drawing in the batch given scissorState inside the
            // 1022×575 area that starts at (128, 72).
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // draw the background first
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null);

            // Draw the paper background
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth,
                GameManager.screens.screenHeight), Color.White);

            spriteBatch.End();

            // Draw the text
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, scissorState);

            background.Draw(spriteBatch, new Vector2(640,360), Color.White);

            grid.Draw(spriteBatch, new Vector2(634, 345), Color.White);

            puzzle.Draw(spriteBatch, new Vector2(543, 183));
            
            GameManager.gameText["Trivia"].Draw("Moves: " + numMoves, new Vector2(1010, 600), Color.White, 0.0f, Text.Justification.Right);

            if (best >= 10000)
            {
                GameManager.gameText["Trivia"].Draw("Best: ---", new Vector2(1010, 630), Color.White, 0.0f, Text.Justification.Right);
            }
            else
            {
                GameManager.gameText["Trivia"].Draw("Best: " + best, new Vector2(1010, 630), Color.White, 0.0f, Text.Justification.Right);
            }

            // Flush all batched sprites to the screen
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
