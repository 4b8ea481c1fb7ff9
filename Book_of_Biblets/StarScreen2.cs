/*
 * Shows a results popup like StarScreen1, but score and best are always plain numbers, and A
 * returns to SecondChaps with the theme. On swap in, it sets the Continue control, stops sounds,
 * pauses the song, plays the Magic Wand sound and copies score, best and three star thresholds
 * from DataPassed. Draw shows both numbers with a row of up to three stars under each.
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
    public class StarScreen2 : Screen
    {
        Sprite texture = new Sprite("Misc//pop up");
        Sprite starOverlay = new Sprite("Misc//stars");
        Sprite star = new Sprite("Misc//yellow star");

        /// <summary>
        /// Results and thresholds read from DataPassed, kept until the next swap that passes data.
        /// </summary>
        int score;
        int best;
        int firstStar;
        int secondStar;
        int thirdStar;

        bool timeBased; // not used for Star Screen 2

        /// <summary>
        /// Chooses whether stars come from reaching a threshold or from staying at or under it.
        /// </summary>
        bool countForward = true;

        public StarScreen2()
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
            // Sounds are stopped and the song paused before the Magic Wand sound is played.
            GameManager.audio.PlaySound("Magic Wand");

            // The first five items must be ints in the order score, best, first, second and third
            // threshold. With no items, the previous values stay. A first threshold above the
            // second sets countForward false, so lower is better.
            if (DataPassed.Count != 0)
            {
                score = (int)DataPassed[0];
                best = (int)DataPassed[1];
                firstStar = (int)DataPassed[2];
                secondStar = (int)DataPassed[3];
                thirdStar = (int)DataPassed[4];

                if (DataPassed.Count == 6 && DataPassed[5] != null)
                    timeBased = (bool)DataPassed[5];

                // set up star overlay
                if (firstStar > secondStar)
                    countForward = false;
                else
                    countForward = true;
            }

            base.SwappedHandler();
        }

        public override void HandleInput()
        {
            if (this.currentScreenState != ScreenState.Active)
                return;

            // This runs only when active; Continue swaps to SecondChaps and starts the theme in
            // place of the song paused on entry.
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A) || GameManager.input.KeyPressed(Keys.A))
            {
                GameManager.screens.SwapScreen(this.myName, "SecondChaps");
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

            // Everything, including the text and stars, is multiplied by transitionPosition, so
            // the popup fades as one.
            texture.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * transitionPosition);

            GameManager.gameText["Trivia"].Draw("Score: " + score.ToString(), new Vector2(640, 280), Color.Black * transitionPosition, 0, Text.Justification.Center);
            GameManager.gameText["Trivia"].Draw("Best: " + best.ToString(), new Vector2(640, 380), Color.Black * transitionPosition, 0, Text.Justification.Center);

            DrawStars(spriteBatch);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        private void DrawStars(SpriteBatch spriteBatch)
        {
            // With thresholds 5, 10, 15 and score 12, the first two stars light. With 30, 20, 10
            // and score 20, countForward is false and the score must be at or under each, which
            // lights the first two again.
            if (countForward)
            {
                if (score >= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score >= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score >= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                // The overlay is drawn after the stars and one pixel higher, so it lies over them.
                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }
            else
            {
                if (score <= firstStar) star.Draw(spriteBatch, new Vector2(590, 320), Color.Red * transitionPosition);
                if (score <= secondStar) star.Draw(spriteBatch, new Vector2(640, 320), Color.Red * transitionPosition);
                if (score <= thirdStar) star.Draw(spriteBatch, new Vector2(690, 320), Color.Red * transitionPosition);

                starOverlay.Draw(spriteBatch, new Vector2(640, 319), Color.White * transitionPosition);
            }

            // Same test for best, one row lower at y 420.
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
