/*
 * Shows a results popup with the score, the best score and up to three stars for each, using
 * values handed over in DataPassed when the screen is swapped in. SwappedHandler silences sounds,
 * pauses the song, plays the Magic Wand sound and reads the data. Draw then fades the panel, text
 * and stars with transitionPosition. Pressing A while the screen is Active returns to the
 * ThirdChaps screen and starts the Theme song.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class StarScreen3 : Screen
    {
        int score;
        int best;

        /// <summary>
        /// Star thresholds, in ascending order when higher results are better and in descending
        /// order when lower ones are; countForward records which.
        /// </summary>
        int firstStar;
        int secondStar;
        int thirdStar;

        bool timeBased;

        Sprite texture = new Sprite("Misc//pop up");
        Sprite starOverlay = new Sprite("Misc//stars");
        Sprite star = new Sprite("Misc//yellow star");

        /// <summary>
        /// True means a value earns a star by reaching a threshold (&gt;=); false means by staying
        /// at or under it (&lt;=).
        /// </summary>
        bool countForward = true;

        public StarScreen3()
            : base()
        {
            IsPopup = true;
            overlapTransition = false;

            star.Scale = new Vector2(2f);
        }

        public override void LoadContent()
        {
            texture.LoadContent(GameManager.content);
            starOverlay.LoadContent(GameManager.content);
            star.LoadContent(GameManager.content);
            
            base.LoadContent();
        }

        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(460, 470), new Vector2(580, 470), Color.Black));
            GameManager.audio.StopAllSounds(true);
            GameManager.audio.PauseSong();
            GameManager.audio.PlaySound("Magic Wand");
 	        // Expected layout: score at 0, best at 1, thresholds at 2 to 4, all boxed ints, since
 	        // the casts unbox them and throw InvalidCastException on any other boxed type, plus an
 	        // optional bool at 5.
 	        if (DataPassed.Count != 0)
            {
                score = (int)DataPassed[0];
                best = (int)DataPassed[1];

                firstStar = (int)DataPassed[2];
                secondStar = (int)DataPassed[3];
                thirdStar = (int)DataPassed[4];

                if (DataPassed.Count == 6 && DataPassed[5] != null)
                    timeBased = (bool)DataPassed[5];

                // Direction comes from the first two thresholds only: 60, 45, 30 sets countForward
                // false, while 100, 200, 300 leaves it true.
                if (firstStar > secondStar)
                    countForward = false;
                else
                    countForward = true;
            }

            // Cleared after reading; a later swap without data keeps the values read here.
            DataPassed.Clear();
            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A) || GameManager.input.KeyPressed(Keys.A))
            {
                GameManager.screens.SwapScreen(myName, "ThirdChaps");
                GameManager.audio.PlaySong("Theme");
            }

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {
            HandleInput();

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin();

            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);
            // Each text line sits above its own star row: the score at 280 over stars at 320, the
            // best at 380 over stars at 420.
            GameManager.gameText["Trivia"].Draw("Score: " + score, new Vector2(640, 280), Color.Black * transitionPosition, 0f, Text.Justification.Center);
            GameManager.gameText["Trivia"].Draw("Best: " + best, new Vector2(640, 380), Color.Black * transitionPosition, 0f, Text.Justification.Center);

            DrawStars(spriteBatch);


            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        /// <summary>
        /// Each star in a row is tested on its own. With thresholds 100, 200, 300, a score of 250
        /// lights the first two. With 60, 45, 30, a score of 40 also lights two, since 40 &lt;= 60
        /// and 40 &lt;= 45 but not 40 &lt;= 30.
        /// </summary>
        private void DrawStars(SpriteBatch spriteBatch)
        {
            if (countForward)
            {
                if (score >= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score >= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score >= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                // The overlay is drawn after the stars so it lies on top of them, one pixel above
                // their row.
                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }
            else
            {
                if (score <= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score <= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score <= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }

            // The same test for best, one row lower at y 420.
            if (countForward)
            {
                if (best >= firstStar) star.Draw(spriteBatch, new Vector2(590, 420), Color.Red * transitionPosition);
                if (best >= secondStar) star.Draw(spriteBatch, new Vector2(640, 420), Color.Red * transitionPosition);
                if (best >= thirdStar) star.Draw(spriteBatch, new Vector2(690, 420), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 419), Color.White * transitionPosition);
            }
            else
            {
                if (best <= firstStar) star.Draw(spriteBatch, new Vector2(590, 420), Color.Red * transitionPosition);
                if (best <= secondStar) star.Draw(spriteBatch, new Vector2(640, 420), Color.Red * transitionPosition);
                if (best <= thirdStar) star.Draw(spriteBatch, new Vector2(690, 420), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 419), Color.White * transitionPosition);
            }
        }
    }
}
