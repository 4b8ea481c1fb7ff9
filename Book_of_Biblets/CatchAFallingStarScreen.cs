/*
 * Runs a timed star-catching game. Once the player presses A, stars spawn along the top of the
 * safe area at random intervals, fall and spin, and add their points when the basket catches them.
 * Update runs input, the interruption checks, the win check and star handling in that order. When
 * the 30 seconds run out, a higher score is stored in GameManager.data and saved if a storage
 * device is selected and the player is signed in. The screen then swaps to "Stars1". Start, Back,
 * a disconnected pad or a lost window focus swap to "CAFSInstruct".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    public class CatchAFallingStarScreen : Screen
    {
        Sprite background = new Sprite(@"LetThereBeLight//Game//background");
        Sprite paperBack = new Sprite(@"PaperBack");
        Sprite guide = new Sprite(@"LetThereBeLight//Game//points");
        Sprite blue = new Sprite(@"LetThereBeLight//Game//blue star");
        Sprite red = new Sprite(@"LetThereBeLight//Game//red star");
        Sprite gold = new Sprite(@"LetThereBeLight//Game//gold star");

        /// <summary>
        /// Only ManageStars decrements this, so the clock stands still before A is pressed and
        /// after the game ends.
        /// </summary>
        TimeSpan timeLeft = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Starts as TimeSpan.Zero, so the first ManageStars call spawns a star at once.
        /// </summary>
        TimeSpan timeTilNextStar;

        List<Star> stars = new List<Star>();

        Basket bask = new Basket(new Vector2(640, 500));

        Random rand = new Random();

        int score = 0;
        /// <summary>
        /// Loaded from GameManager.data.starsCaught in SwappedHandler and shown as the "Best:"
        /// value.
        /// </summary>
        int best = 0;

        bool gameWon = false;
        /// <summary>
        /// Set once by the A press. Until then Update stops after the base update and the basket
        /// ignores input.
        /// </summary>
        bool gameStarted = false;

        RasterizerState scissorState;

        public CatchAFallingStarScreen()
        {
            currentScreenState = ScreenState.Hidden;

            gold.Scale = new Vector2(0.777f);
            red.Scale = new Vector2(0.777f);
            blue.Scale = new Vector2(0.777f);
            background.Scale = new Vector2(0.8f);
        }

        public override void SwappedHandler()
        {
            // Before the game starts the prompts include "Go!!!" for A. Afterwards only the pause
            // prompt is shown.
            if (!gameStarted)
            {
                ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Go!!!", new Vector2(0, 600), new Vector2(160, 600)),
                    new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions",new Vector2(0,630),new Vector2(160,630)));
            }
            else
            {
                ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));
            }

            // Returning from the instruction screen skips these steps, so the song, best and
            // DataPassed are left as they were. Arriving from any other screen restarts the music
            // and reloads best.
            if (fromScreen.myName != "CAFSInstruct")
            {
                GameManager.audio.PlaySong("Creation Music");
                best = GameManager.data.starsCaught;
                DataPassed.Clear();
            }

            base.SwappedHandler();
        }

        public override void Initialize()
        {
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // Clips drawing to x 128 to 1150 and y 72 to 647, because the width is 1022 and the
            // height is 575.
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            base.Initialize();
        }

        public override void LoadContent()
        {
            background.LoadContent(content);
            paperBack.LoadContent(content);
            bask.LoadContent(content);
            guide.LoadContent(content);
            gold.LoadContent(content);
            red.LoadContent(content);
            blue.LoadContent(content);

            base.LoadContent();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "CAFSInstruct");

            // The !gameStarted test makes A act only once. Later presses neither restart the game
            // nor swap the prompts again.
            if ((GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) &&
                !gameStarted)
            {
                gameStarted = true;
                ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));
            }

            if (!gameStarted)
                return;

            bask.HandleInput();

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            // This screen polls its own input from Update, so HandleInput runs once per frame
            // through this call.
            HandleInput();

            GameInterrupted();
            
            base.Update(gameTime);

            if (!gameStarted)
                return;

            // CheckWin runs before ManageStars. On the frame the clock drops below zero the game
            // ends and no more stars move.
            CheckWin();

            if (!gameWon)
            {
                ManageStars(gameTime);
                bask.Update(gameTime);
            }
        }

        private void GameInterrupted()
        {
            if (currentScreenState == ScreenState.Active)
            {
                if (!GamePad.GetState(GameManager.player.Index).IsConnected)
                {
                    GameManager.screens.SwapScreen(myName, "CAFSInstruct");
                }
                if (!GameManager.game.IsActive)
                {
                    GameManager.screens.SwapScreen(myName, "CAFSInstruct");
                }
            }
        }

        private void ManageStars(GameTime gameTime)
        {
            timeTilNextStar -= gameTime.ElapsedGameTime;
            // Both timers lose the same elapsed time, so spawning and the countdown share one
            // clock.
            timeLeft -= gameTime.ElapsedGameTime;

            if (timeTilNextStar <= TimeSpan.Zero)
            {
                // The next star comes after a random 0 to 1 second.
                timeTilNextStar = TimeSpan.FromSeconds(rand.NextDouble());
                int starType;

                // Holding both triggers and both shoulders forces every new star to starType 2.
                if (GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.LeftTrigger)
                    && GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.RightShoulder)
                    && GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.RightTrigger)
                    && GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.LeftShoulder))
                {
                    starType = 2;
                }
                else
                {
                    // The ranges overlap at 50 and 80; each check tests the value already
                    // rewritten, so 0 to 50 gives 0, 51 to 80 gives 1 and 81 to 99 gives 2.
                    starType = rand.Next(100);
                    if (starType >= 0 && starType <= 50)
                    {
                        starType = 0;
                    }
                    if (starType >= 50 && starType <= 80)
                    {
                        starType = 1;
                    }
                    if (starType >= 80 && starType <= 100)
                    {
                        starType = 2;
                    }
                }

                // The last argument is 100 * starType + 125, so star types 0, 1, 2 give 125,
                // 225 and 325.
                Star s = new Star(starType, new Vector2(rand.Next(GameManager.screens.safeArea.Width) + GameManager.screens.safeArea.Left, GameManager.screens.safeArea.Top), 100 * starType + 125);
                s.LoadContent(GameManager.content);

                stars.Add(s);
            }

            // Only caught stars leave the list here. The whole list is cleared when time runs out
            // in CheckWin.
            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].Drop(gameTime);
                stars[i].Rotate(gameTime);

                if (bask.Catch(stars[i]))
                {
                    score += stars[i].ReturnPoints();
                    stars.RemoveAt(i);
                }
            }
        }

        private void CheckWin()
        {
            if (gameWon)
                return;

            // The test is strictly below zero, so the game ends on the first frame after the clock
            // passes 0. Clamping to zero makes the display read 00:00.
            if (timeLeft < TimeSpan.Zero)
            {
                timeLeft = TimeSpan.Zero;
                stars.Clear();
                gameWon = true;

                // The stored best changes only on a strictly higher score. A tie keeps the old
                // record.
                if (score > best)
                {
                    GameManager.data.starsCaught = score;
                    best = score;
                }

                if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

                ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)));
                // Passes the score and best to "Stars1", followed by three fixed values.
                GameManager.screens.SwapScreen(myName, "Stars1", score, best, 0, 150, 300);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // The rasterizer state and scissor rectangle are set again on every draw, so the
            // clipping applies even if another screen changed the device state.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // The paper back is drawn in its own batch without the scissor state, so it is not
            // clipped.
            spriteBatch.Begin();
            paperBack.Draw(spriteBatch, new Vector2(640, 360), Color.White);
            spriteBatch.End();

            // Everything in this batch is clipped to the scissor rectangle.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState);

            background.Draw(spriteBatch, new Vector2(640, 360), Color.White);

            // The basket's back is drawn before the stars and its front after them, so caught
            // stars appear inside it.
            bask.DrawBack(spriteBatch);

            for (int i = 0; i < stars.Count; i++)
            {
                stars[i].Draw(spriteBatch, primBatch);
            }

            bask.DrawFront(spriteBatch);

            GameManager.gameText["Trivia"].Draw("Score:", new Vector2(989, 565), Color.White, 0.0f, Text.Justification.Right);
            GameManager.gameText["Trivia"].Draw(score.ToString(), new Vector2(1009, 565), Color.White, 0.0f, Text.Justification.Center);

            GameManager.gameText["Trivia"].Draw("Time:", new Vector2(989, 595), Color.White, 0.0f, Text.Justification.Right);
            // Shows the minutes and whole seconds of timeLeft as two digits each. For example,
            // 29.6 seconds shows as 00:29.
            GameManager.gameText["Trivia"].Draw(string.Format("{0:D2}:{1:D2}",
                                                timeLeft.Minutes, timeLeft.Seconds),
                                                new Vector2(1009, 595), Color.White, 0.0f, Text.Justification.Center);

            // A best of 0 is shown as " ---" instead of a number.
            if (best != 0)
            {
                GameManager.gameText["Trivia"].Draw("Best:", new Vector2(989, 535), Color.White, 0.0f, Text.Justification.Right);
                GameManager.gameText["Trivia"].Draw(best.ToString(), new Vector2(1009, 535), Color.White, 0.0f, Text.Justification.Center);
            }
            else
            {
                GameManager.gameText["Trivia"].Draw("Best:", new Vector2(989, 535), Color.White, 0.0f, Text.Justification.Right);
                GameManager.gameText["Trivia"].Draw(" ---", new Vector2(1009, 535), Color.White, 0.0f, Text.Justification.Center);
            }

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
