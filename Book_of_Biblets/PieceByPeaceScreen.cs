using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Peace by Piece: a jigsaw of twelve pieces. The cursor carries one piece at a time to the
    /// board, and the round is timed; the best time in seconds is kept in the save data.
    /// </summary>
    public class PieceByPeaceScreen : Screen
    {
        List<JigSawPuzzlePiece> pieces = new List<JigSawPuzzlePiece>();
        JigSawPuzzlePiece held;
        Vector2 cursorPos = new Vector2(640, 360);

        RasterizerState scissorState = new RasterizerState() { ScissorTestEnable = true };
        Sprite background = new Sprite("Water-Logged//Game//background");
        Sprite board = new Sprite("Water-Logged//Game//board");
        Sprite cursor = new Sprite("Water-Logged//Game//cursor");
        Sprite paperBack = new Sprite("PaperBack");

        TimeSpan time = TimeSpan.Zero;
        /// <summary>
        /// Seconds; 0 means no best yet.
        /// </summary>
        int best = 0;
        bool gameWon = false;

        public PieceByPeaceScreen()
        {
            currentScreenState = ScreenState.TransitionOn;

            background.Scale = new Vector2(0.8f);
            board.Scale = new Vector2(0.8f);

            // A 4 by 3 picture with its pieces 100 apart on the board at the left; piece i starts
            // in slot 5i mod 12 of a 3 by 4 pile at the right, so neighbours start apart.
            for (int i = 0; i < 12; i++)
            {
                int slot = 5 * i % 12;
                pieces.Add(new JigSawPuzzlePiece("Water-Logged//Game//piece " + (i + 1),
                    new Vector2(780 + slot % 3 * 120, 150 + slot / 3 * 120),
                    new Vector2(300 + i % 4 * 100, 210 + i / 4 * 100)));
            }
        }

        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start,
                "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));

            // Back from the instructions popup is a pause: the song and the best time are kept.
            if (fromScreen.myName != "PbPInstruct")
            {
                GameManager.audio.PlaySong("BookOfTheMonkey");
                best = GameManager.data.jigsawTime;
            }

            base.SwappedHandler();
        }

        public override void LoadContent()
        {
            background.LoadContent(content);
            board.LoadContent(content);
            cursor.LoadContent(content);
            paperBack.LoadContent(content);
            foreach (JigSawPuzzlePiece piece in pieces)
                piece.LoadContent(content);

            base.LoadContent();
        }

        /// <summary>
        /// The arrows, D-pad or left stick move the cursor; A picks up the topmost loose piece
        /// under it, or drops the held one, which snaps if it lands near its place.
        /// </summary>
        public void HandleInput(GameTime gameTime)
        {
            if (currentScreenState != ScreenState.Active)
                return;

            PlayerIndex p = GameManager.player.Index;

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(p, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "PbPInstruct");

            Vector2 move = new Vector2(GameManager.input.ThumbStickPositionX(p, false), GameManager.input.ThumbStickPositionY(p, false));
            if (GameManager.input.IsHoldingKey(Keys.Left) || GameManager.input.IsButtonDown(p, Buttons.DPadLeft)) move.X = -1;
            if (GameManager.input.IsHoldingKey(Keys.Right) || GameManager.input.IsButtonDown(p, Buttons.DPadRight)) move.X = 1;
            if (GameManager.input.IsHoldingKey(Keys.Up) || GameManager.input.IsButtonDown(p, Buttons.DPadUp)) move.Y = -1;
            if (GameManager.input.IsHoldingKey(Keys.Down) || GameManager.input.IsButtonDown(p, Buttons.DPadDown)) move.Y = 1;

            // 400 units a second, kept inside the framed area.
            cursorPos = Vector2.Clamp(cursorPos + move * 400 * (float)gameTime.ElapsedGameTime.TotalSeconds,
                new Vector2(128, 72), new Vector2(1150, 647));

            if (held != null)
                held.FollowCursor(cursorPos);

            if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(p, Buttons.A))
            {
                if (held != null)
                {
                    GameManager.audio.PlaySound("Place Block");
                    held.UnSelect();
                    held = null;
                }
                else
                {
                    for (int i = pieces.Count - 1; i >= 0 && held == null; i--)
                        if (pieces[i].TestHit(cursorPos))
                            held = pieces[i];

                    if (held != null)
                        GameManager.audio.PlaySound("Select Block");
                }
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            HandleInput(gameTime);

            foreach (JigSawPuzzlePiece piece in pieces)
                piece.Update(gameTime);

            // The clock runs only while the round is played, not under the pause popup.
            if (currentScreenState == ScreenState.Active && !gameWon)
            {
                time += gameTime.ElapsedGameTime;
                CheckWin();
            }

            base.Update(gameTime);
        }

        private void CheckWin()
        {
            if (!pieces.TrueForAll(piece => !piece.Enabled))
                return;

            gameWon = true;
            int seconds = (int)time.TotalSeconds;

            // Fewer seconds is better, and only a strictly lower time replaces the record.
            if (best == 0 || seconds < best)
            {
                GameManager.data.jigsawTime = seconds;
                best = seconds;
            }

            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)));

            // StarScreen1 counts down when the first threshold is the largest: a star for any
            // time, under 140 and under 120 seconds, shown as times.
            GameManager.screens.SwapScreen(myName, "Stars1", seconds, best, int.MaxValue, 139, 119, true);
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
            board.Draw(spriteBatch, new Vector2(450, 310), Color.White);

            // Placed pieces lie under loose ones, and the held piece is on top.
            foreach (JigSawPuzzlePiece piece in pieces)
                if (!piece.Enabled)
                    piece.Draw(spriteBatch);
            foreach (JigSawPuzzlePiece piece in pieces)
                if (piece.Enabled && piece != held)
                    piece.Draw(spriteBatch);
            if (held != null)
                held.Draw(spriteBatch);

            cursor.Draw(spriteBatch, cursorPos, Color.White);

            GameManager.gameText["Trivia"].Draw(string.Format("Time: {0}:{1:D2}", time.Minutes, time.Seconds), new Vector2(1010, 600), Color.White, 0, Text.Justification.Right);
            GameManager.gameText["Trivia"].Draw(best == 0 ? "Best: ---" : string.Format("Best: {0}:{1:D2}", best / 60, best % 60), new Vector2(1010, 630), Color.White, 0, Text.Justification.Right);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
    }
}
