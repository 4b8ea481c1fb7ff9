/*
 * Shows a results popup with a score, a best and up to three stars for each. When swapped in, it
 * sets a Continue control, stops all sounds, pauses the song and plays the Magic Wand sound. It
 * then reads the values another screen left in DataPassed and clears that list. Draw shows the two
 * numbers, as plain counts or as minutes and seconds, with a star row under each. A returns to
 * FirstChaps and restarts the theme.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;
using Book_of_Biblets;

namespace Book_of_Biblets
{
    public class StarScreen1 : Screen
    {
        Sprite texture = new Sprite("Misc//pop up");
        Sprite starOverlay = new Sprite("Misc//stars");
        Sprite star = new Sprite("Misc//yellow star");

        /// <summary>
        /// Star thresholds, in the order of the three star slots from left to right.
        /// </summary>
        int score;
        int best;
        int firstStar;
        int secondStar;
        int thirdStar;

        bool timeBased;

        /// <summary>
        /// True when a higher value earns stars and false when a lower one does; set from the
        /// threshold order.
        /// </summary>
        bool countForward = true;

        public StarScreen1()
            : base()
        {
            IsPopup = true;
            this.overlapTransition = false;

            star.Scale = new Vector2(2);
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
            ((BOBGame)GameManager.game).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(460, 470), new Vector2(580, 470), Color.Black));

            GameManager.audio.StopAllSounds(true);
            GameManager.audio.PauseSong();
            GameManager.audio.PlaySound("Magic Wand");

            // DataPassed must hold score, best and the three thresholds as ints in that order,
            // with an optional bool sixth. When it is empty, the fields keep the values they had.
            if (DataPassed.Count != 0)
            {
                score = (int)DataPassed[0];
                best = (int)DataPassed[1];
                firstStar = (int)DataPassed[2];
                secondStar = (int)DataPassed[3];
                thirdStar = (int)DataPassed[4];

                // Without a sixth item, the numbers are shown as plain counts.
                if (DataPassed.Count == 6 && DataPassed[5] != null)
                    timeBased = (bool)DataPassed[5];
                else
                    timeBased = false;

                // set up star overlay
                if (firstStar > secondStar)
                    countForward = false;
                else
                    countForward = true;
            }

            // Clearing means a later swap with nothing passed keeps these values instead of
            // reading the same items again.
            DataPassed.Clear();
            
            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            if (this.currentScreenState != ScreenState.Active)
                return;

            // Continue leaves for FirstChaps and starts the theme in place of the song paused on
            // entry.
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A) || GameManager.input.KeyPressed(Keys.A))
            {
                GameManager.screens.SwapScreen(this.myName, "FirstChaps");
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

            if (!timeBased)
            {
                GameManager.gameText["Trivia"].Draw("Score: " + score.ToString(), new Vector2(640, 280), Color.Black * transitionPosition, 0, Text.Justification.Center);
                GameManager.gameText["Trivia"].Draw("Best: " + best.ToString(), new Vector2(640, 380), Color.Black * transitionPosition, 0, Text.Justification.Center);
            }
            else
            {
                // Time results treat the int as seconds: 75 gives 1 minute 15 seconds, drawn as
                // "Score: 1: 15", and D2 pads 65 to "1: 05".
                TimeSpan time = TimeSpan.FromSeconds(score);
                GameManager.gameText["Trivia"].Draw("Score: " + time.Minutes + ": " + string.Format("{0:D2}" , (time.Seconds)), new Vector2(640, 280), Color.Black * transitionPosition, 0, Text.Justification.Center);

                time = TimeSpan.FromSeconds(best);
                GameManager.gameText["Trivia"].Draw("Best: " + time.Minutes + ": " + string.Format("{0:D2}" , (time.Seconds)), new Vector2(640, 380), Color.Black * transitionPosition, 0, Text.Justification.Center);
            }

            DrawStars(spriteBatch);
            
            spriteBatch.End();
            base.Draw(spriteBatch, primBatch);
        }

        private void DrawStars(SpriteBatch spriteBatch)
        {
            // Forward thresholds such as 10, 20, 30 with score 25 light the first two stars.
            // Reversed ones such as 60, 45, 30 light a star where the score is at most the
            // threshold, so score 40 also lights the first two.
            if (countForward)
            {
                // Stars are tinted red and drawn before the overlay, so the overlay sits on top of
                // them in this batch.
                if (score >= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score >= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score >= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }
            else
            {
                if (score <= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score <= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score <= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }

            // The best row repeats the same test one row lower, at y 420.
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
