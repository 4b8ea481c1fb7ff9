/*
 * Runs the fourth trivia round on the shared trivia screen base. CreateQuestions reads five-line
 * records from Games//Tower.txt and keeps the first 10 as questions. After the last question,
 * CheckWin records a new best in GameManager.data.trivia4 and saves it. MoveOn then passes score
 * and best to the "Stars2" screen. Escape or Start swaps to "Pause2".
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class TriviaScreen4 : TriviaScreenBase
    {
        public TriviaScreen4()
        {
            currentScreenState = ScreenState.Hidden;
        }

        public override void SwappedHandler()
        {
            base.SwappedHandler();
            // Called after the base handler, so best holds the stored trivia4 score each time the
            // screen is shown.
            best = GameManager.data.trivia4;
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.Escape) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(this.myName, "Pause2");

            base.HandleInput();
        }

        protected override void CreateQuestions()
        {
            using (System.IO.StreamReader sr = new System.IO.StreamReader(@"Games//Tower.txt"))
            {
                string question = sr.ReadLine();
                // Turns the two-character sequence backslash-n in the file into a real line break.
                question = question.Replace("\\n", "\n");
                string answer1 = sr.ReadLine();
                string answer2 = sr.ReadLine();
                string answer3 = sr.ReadLine();
                string verse = sr.ReadLine();
                // correctAnswer carries over between records when a record has no CORRECT marker,
                // and an empty file throws on the first Replace.
                int correctAnswer = 0;
                while (question != null)
                {
                    // A record is a question, three answers and a verse. The answer containing
                    // CORRECT sets correctAnswer and loses the marker. A trailing record shorter
                    // than five lines leaves answers null, and Contains throws.
                    if (answer1.Contains("CORRECT"))
                    {
                        correctAnswer = 1;
                        answer1 = answer1.Replace("CORRECT", "");
                    }
                    if (answer2.Contains("CORRECT"))
                    {
                        correctAnswer = 2;
                        answer2 = answer2.Replace("CORRECT", "");
                    }
                    if (answer3.Contains("CORRECT"))
                    {
                        correctAnswer = 3;
                        answer3 = answer3.Replace("CORRECT", "");
                    }
                    Question nq = new Question(question, answer1, answer2, answer3, verse, correctAnswer);
                    // The whole file is read, but only the first 10 records are kept.
                    if (trivia.Count < 10)
                        trivia.Add(nq);
                    question = sr.ReadLine();
                    if (question != null)
                    {
                        question = question.Replace("\\n", "\n");
                        answer1 = sr.ReadLine();
                        answer2 = sr.ReadLine();
                        answer3 = sr.ReadLine();
                        verse = sr.ReadLine();
                    }
                }
            }
        }

        public override void MoveOn()
        {
            GameManager.screens.SwapScreen(this.myName, "Stars2", score, best, 1, 5, 8);
        }

        public override void CheckWin()
        {
            // This guard makes the best-score update and the save run once per round.
            if (gameWon)
                return;

            // With 10 questions the round ends once currQuestion reaches 9 and waiting is false.
            if (currQuestion >= trivia.Count - 1 && waiting == false)
            {
                gameWon = true;

                // A tie does not rewrite the stored best.
                if (score > best)
                {
                    GameManager.data.trivia4 = score;
                    best = score;
                }

                // Saving needs a chosen storage device and a signed-in player; otherwise the new
                // best stays only in memory.
                if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                    new Vector2(0, 570), new Vector2(270, 570)));
            }
        }
    }
}
