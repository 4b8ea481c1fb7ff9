/*
 * Runs a grid maze screen. CreateMaze fills a 21 by 21 integer grid and hands it to AbramsMaze,
 * which does the moving and drawing. This screen turns direction input into MoveAbram calls,
 * counts the moves that succeed, and keeps a Camera2D on AbramPos. Each Update checks for the win
 * cell first, then reads input, then updates the camera, sprites and maze. On reaching grid cell
 * (20, 9) the count is compared with the saved best and saved when storage allows, and the screen
 * swaps to "Stars2". After 15 seconds without a direction press, the camera is asked to zoom to a
 * fixed point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using XNALibrary;

namespace Book_of_Biblets
{
    public class AbramsJourneyScreen : Screen
    {
        /// <summary>
        /// Built once by CreateMaze in the constructor; the screen reaches it through MoveAbram,
        /// AbramPos, AbramGridLoc, Update and the draw calls.
        /// </summary>
        AbramsMaze maze;
        RasterizerState scissorState;
        Biblet abram = new Biblet("AreWeThereYet//Abram", "AreWeThereYet//Abram back", null, "Misc//blue eye", new Vector2(775, 460));
        Sprite background = new Sprite("AreWeThereYet//Game//background");
        Sprite grid = new Sprite("AreWeThereYet//Game//grid");
        Sprite paperBack = new Sprite("PaperBack");
        /// <summary>
        /// Starts at (640, 300) with zoom 1.5; while the screen is active, HandleInput moves it to
        /// AbramPos every frame.
        /// </summary>
        Camera2D cam = new Camera2D(new Vector2(640, 300), 1.5f, 0f);

        /// <summary>
        /// best starts at 100000, and SwappedHandler replaces it with the saved record, or with
        /// 10000 when none is saved. Draw prints "Best: ---" for any value of 10000 or more, so
        /// both sentinels show as no record. numMoves only ever grows, counting every successful
        /// move since this screen object was built.
        /// </summary>
        int numMoves = 0, best = 100000;
        /// <summary>
        /// Idle countdown: every direction press resets it to 15 seconds, and Update subtracts
        /// elapsed time from it.
        /// </summary>
        TimeSpan timeTilTitle = TimeSpan.FromSeconds(15);
        /// <summary>
        /// Latched true by CheckWin, so the win is recorded and the swap requested only once.
        /// </summary>
        bool gameWon = false;

        public AbramsJourneyScreen()
        {
            // HandleInput ignores everything until the base Screen makes the state Active.
            currentScreenState = ScreenState.TransitionOn;

            abram.Scale = new Vector2(.5f, .2f);

            // The maze must exist before LoadContent, which calls maze.LoadContent.
            CreateMaze();
        }

        public override void SwappedHandler()
        {
            (XNALibrary.GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { 
                new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630))});

            // Coming back from the "TOOWInstruct" pause screen keeps the song and the in-memory
            // best; any other source restarts the song and reloads best from saved data.
            if (fromScreen.myName != "TOOWInstruct")
            {
                GameManager.audio.PlaySong("Night Cave");
                best = GameManager.data.AbramsMoves;

                // A stored 0 means no record yet. Using 10000 makes a first finish in fewer moves
                // count as a new best, and it keeps Draw showing "---".
                if (best == 0)
                {
                    best = 10000;
                }
            }
            base.SwappedHandler();
        }

        private void CreateMaze()
        {
            // Indexed as data[a, b] with both indices from 0 to 20, and cells not assigned below
            // stay 0. The pair (20, 9), which CheckWin tests as AbramGridLoc X and Y, is the only
            // cell on the a = 20 edge left at 0.
            int[,] data = new int[21, 21];

            data[0, 0] = 1; data[1, 0] = 1; data[2, 0] = 1; data[3, 0] = 1; data[4, 0] = 1; data[5, 0] = 1; data[6, 0] = 1; data[7, 0] = 1; data[8, 0] = 1;
            data[9, 0] = 1; data[10, 0] = 1; data[11, 0] = 1; data[12, 0] = 1; data[13, 0] = 1; data[14, 0] = 1; data[15, 0] = 1; data[16, 0] = 1; data[17, 0] = 1;
            data[18, 0] = 1; data[19, 0] = 1; data[20, 0] = 1; data[0, 1] = 1; data[4, 1] = 1; data[18, 1] = 1; data[20, 1] = 1; data[0, 2] = 1; data[2, 2] = 1;
            data[4, 2] = 1; data[6, 2] = 1; data[7, 2] = 1; data[8, 2] = 1; data[9, 2] = 1; data[10, 2] = 1; data[11, 2] = 1; data[12, 2] = 1; data[13, 2] = 1;
            data[14, 2] = 1; data[15, 2] = 1; data[16, 2] = 1; data[18, 2] = 1; data[20, 2] = 1; data[0, 3] = 1; data[2, 3] = 1; data[6, 3] = 1; data[12, 3] = 1;
            data[16, 3] = 1; data[20, 3] = 1; data[0, 4] = 1; data[2, 4] = 1; data[3, 4] = 1; data[4, 4] = 1; data[5, 4] = 1; data[6, 4] = 1; data[8, 4] = 1;
            data[9, 4] = 1; data[10, 4] = 1; data[12, 4] = 1; data[14, 4] = 1; data[16, 4] = 1; data[17, 4] = 1; data[18, 4] = 1; data[19, 4] = 1; data[20, 4] = 1;
            data[0, 5] = 1; data[2, 5] = 1; data[8, 5] = 1; data[10, 5] = 1; data[14, 5] = 1; data[20, 5] = 1; data[0, 6] = 1; data[2, 6] = 1; data[4, 6] = 1;
            data[5, 6] = 1; data[6, 6] = 1; data[7, 6] = 1; data[8, 6] = 1; data[10, 6] = 1; data[11, 6] = 1; data[12, 6] = 1; data[13, 6] = 1; data[14, 6] = 1;
            data[15, 6] = 1; data[16, 6] = 1; data[18, 6] = 1; data[19, 6] = 1; data[20, 6] = 1; data[0, 7] = 1; data[2, 7] = 1; data[4, 7] = 1; data[8, 7] = 1;
            data[12, 7] = 1; data[16, 7] = 1; data[20, 7] = 1; data[0, 8] = 1; data[2, 8] = 1; data[4, 8] = 1; data[6, 8] = 1; data[8, 8] = 1; data[10, 8] = 1;
            data[12, 8] = 1; data[14, 8] = 1; data[16, 8] = 1; data[17, 8] = 1; data[18, 8] = 1; data[20, 8] = 1; data[0, 9] = 1; data[2, 9] = 1; data[6, 9] = 1;
            data[10, 9] = 1; data[14, 9] = 1; data[18, 9] = 1; data[0, 10] = 1; data[2, 10] = 1; data[3, 10] = 1; data[4, 10] = 1; data[5, 10] = 1; data[6, 10] = 1;
            data[8, 10] = 1; data[9, 10] = 1; data[10, 10] = 1; data[11, 10] = 1; data[12, 10] = 1; data[13, 10] = 1; data[14, 10] = 1; data[15, 10] = 1; data[16, 10] = 1;
            data[18, 10] = 1; data[20, 10] = 1; data[0, 11] = 1; data[2, 11] = 1; data[8, 11] = 1; data[14, 11] = 1; data[18, 11] = 1; data[20, 11] = 1;
            data[0, 12] = 1; data[2, 12] = 1; data[4, 12] = 1; data[5, 12] = 1; data[6, 12] = 1; data[7, 12] = 1; data[8, 12] = 1; data[10, 12] = 1; data[11, 12] = 1;
            data[12, 12] = 1; data[14, 12] = 1; data[16, 12] = 1; data[17, 12] = 1; data[18, 12] = 1; data[20, 12] = 1; data[0, 13] = 1; data[2, 13] = 1; data[4, 13] = 1;
            data[8, 13] = 1; data[10, 13] = 1; data[12, 13] = 1; data[14, 13] = 1; data[16, 13] = 1; data[18, 13] = 1; data[20, 13] = 1; data[0, 14] = 1; data[2, 14] = 1;
            data[4, 14] = 1; data[6, 14] = 1; data[8, 14] = 1; data[10, 14] = 1; data[12, 14] = 1; data[14, 14] = 1; data[16, 14] = 1; data[18, 14] = 1; data[20, 14] = 1;
            data[0, 15] = 1; data[2, 15] = 1; data[6, 15] = 1; data[8, 15] = 1; data[10, 15] = 1; data[14, 15] = 1; data[16, 15] = 1; data[18, 15] = 1; data[20, 15] = 1;
            data[0, 16] = 1; data[2, 16] = 1; data[3, 16] = 1; data[4, 16] = 1; data[5, 16] = 1; data[6, 16] = 1; data[8, 16] = 1; data[10, 16] = 1; data[12, 16] = 1;
            data[13, 16] = 1; data[14, 16] = 1; data[16, 16] = 1; data[18, 16] = 1; data[20, 16] = 1; data[0, 17] = 1; data[2, 17] = 1; data[8, 17] = 1; data[10, 17] = 1;
            data[12, 17] = 1; data[18, 17] = 1; data[20, 17] = 1; data[0, 18] = 1; data[2, 18] = 1; data[3, 18] = 1; data[4, 18] = 1; data[5, 18] = 1; data[6, 18] = 1;
            data[7, 18] = 1; data[8, 18] = 1; data[10, 18] = 1; data[12, 18] = 1; data[13, 18] = 1; data[14, 18] = 1; data[15, 18] = 1; data[16, 18] = 1; data[17, 18] = 1;
            data[18, 18] = 1; data[20, 18] = 1; data[10, 19] = 1; data[20, 19] = 1; data[0, 20] = 1; data[1, 20] = 1; data[2, 20] = 1; data[3, 20] = 1; data[4, 20] = 1;
            data[5, 20] = 1; data[6, 20] = 1; data[7, 20] = 1; data[8, 20] = 1; data[9, 20] = 1; data[10, 20] = 1; data[11, 20] = 1; data[13, 20] = 1; data[14, 20] = 1;
            data[15, 20] = 1; data[16, 20] = 1; data[17, 20] = 1; data[18, 20] = 1; data[19, 20] = 1; data[20, 20] = 1;

            maze = new AbramsMaze(data);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            abram.LoadContent(content);
            paperBack.LoadContent(content);

            maze.LoadContent(content);

            background.LoadContent(content);
            grid.LoadContent(content);

            base.LoadContent();
        }

        public void HandleInput(GameTime gameTime)
        {
            // Input is ignored while the screen transitions, so keys pressed during a swap neither
            // move Abram nor open the pause screen.
            if (currentScreenState != ScreenState.Active) return;

            // Back or Start requests the instructions screen, but the direction checks below still
            // run in this same frame.
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "TOOWInstruct");

            // Each direction is tested separately, so several can fire in one frame. Any press
            // resets the idle countdown and returns the camera to normal zoom. numMoves grows only
            // when MoveAbram returns true, so a blocked step costs nothing.
            if (GameManager.input.KeyPressed(Keys.Up) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadUp) || GameManager.input.ThumbStickTimedUp(GameManager.player.Index, false))
            {
                timeTilTitle = TimeSpan.FromSeconds(15);
                cam.currState = XNALibrary.Camera2D.ZoomStates.normal;
                if (maze.MoveAbram(AbramsMaze.Direction.Up))
                    numMoves++;
            }

            if (GameManager.input.KeyPressed(Keys.Left) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft) || GameManager.input.ThumbStickTimedLeft(GameManager.player.Index, false))
            {
                timeTilTitle = TimeSpan.FromSeconds(15);
                cam.currState = XNALibrary.Camera2D.ZoomStates.normal;
                if (maze.MoveAbram(AbramsMaze.Direction.Left))
                    numMoves++;
            }

            if (GameManager.input.KeyPressed(Keys.Down) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadDown) || GameManager.input.ThumbStickTimedDown(GameManager.player.Index, false))
            {
                timeTilTitle = TimeSpan.FromSeconds(15);
                cam.currState = XNALibrary.Camera2D.ZoomStates.normal;
                if (maze.MoveAbram(AbramsMaze.Direction.Down))
                    numMoves++;
            }

            if (GameManager.input.KeyPressed(Keys.Right) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadRight) || GameManager.input.ThumbStickTimedRight(GameManager.player.Index, false))
            {
                timeTilTitle = TimeSpan.FromSeconds(15);                
                cam.currState = XNALibrary.Camera2D.ZoomStates.normal;
                if (maze.MoveAbram(AbramsMaze.Direction.Right))
                    numMoves++;
            }

            // The camera's position is set to AbramPos after the moves, and UpdateCamera runs
            // again from Update after this returns.
            cam.UpdateCamera(gameTime);
            cam.position = maze.AbramPos;
            
            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // The countdown keeps dropping below zero, so once the player is idle the ZoomInto
            // request repeats every frame until the next press.
            timeTilTitle -= gameTime.ElapsedGameTime;
            if (timeTilTitle < TimeSpan.Zero)
            {
                cam.ZoomInto(new Vector2(200, 577), 1.5f, TimeSpan.FromSeconds(3));
            }

            // Runs before input, so a move onto the win cell is detected on the following Update.
            if (!gameWon) CheckWin();
            HandleInput(gameTime);
            cam.UpdateCamera(gameTime);

            abram.Update(gameTime);
            maze.Update(gameTime);

            base.Update(gameTime);
        }

        private void CheckWin()
        {
            // Example: with best at 10000 and a finish in 37 moves, 37 is stored in
            // GameManager.data.AbramsMoves and in best; a later finish in 40 leaves both at 37.
            if (maze.AbramGridLoc.X == 20 && maze.AbramGridLoc.Y == 9)
            {
                gameWon = true;
                if (numMoves < best)
                {
                    GameManager.data.AbramsMoves = numMoves;
                    best = numMoves;
                }

                // Saving needs both a selected storage device and a signed-in player; otherwise
                // the new record stays in memory only.
                if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

                (XNALibrary.GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { 
                new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630))});

                // Passes the move count and the best to the results screen, along with three
                // further fixed arguments.
                GameManager.screens.SwapScreen(myName, "Stars2", numMoves, best, 9999, 499, 399);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // The scissor rectangle starts at (128, 72) with size 1022 by 575, and it clips only
            // the batch that is given scissorState.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // With null states, SpriteBatch uses its defaults, so the paper backing covers the
            // whole screen with no scissor and no camera.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null);
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();

            // The camera view and the scissor apply to background, maze and grid. Immediate mode
            // draws them in call order, so the grid lands on top of the maze.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, scissorState, null, cam.view);
            background.Draw(spriteBatch, new Vector2(1000f, 640), Color.White);
            
            maze.Draw(spriteBatch, Color.White);

            grid.Draw(spriteBatch, new Vector2(1035, 640), Color.White);

            spriteBatch.End();

            // The shade and the text use a plain Begin, so they sit in screen space and ignore
            // both the camera and the scissor.
            spriteBatch.Begin();
            maze.DrawShade(spriteBatch);
            spriteBatch.End();

            spriteBatch.Begin();
            GameManager.gameText["Trivia"].Draw("Moves: " + numMoves, new Vector2(1000, 600), Color.White, 0, Text.Justification.Left);

            if (best >= 10000)
            {
                GameManager.gameText["Trivia"].Draw("Best: ---", new Vector2(1000, 630), Color.White, 0, Text.Justification.Left);
            }
            else
            {
                GameManager.gameText["Trivia"].Draw("Best: " + best, new Vector2(1000, 630), Color.White, 0, Text.Justification.Left);
            }
            spriteBatch.End();
                        
            base.Draw(spriteBatch, primBatch);
        }
    }
}
