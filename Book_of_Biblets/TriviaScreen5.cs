/*
 * Runs the fifth trivia round on the shared trivia screen base. Questions come from
 * Games//Abram.txt as five-line records, of which the first 10 are kept. When the last question is
 * done, CheckWin stores a higher score in GameManager.data.trivia5 and saves it. MoveOn then hands
 * score and best to "Stars2". Escape or Start pauses through "Pause2".
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class TriviaScreen5 : TriviaScreenBase
    {
        public TriviaScreen5()
        {
            currentScreenState = ScreenState.Hidden;
        }

        public override void SwappedHandler()
        {
            base.SwappedHandler();
            // Loaded after the base handler runs, so each visit starts from the saved trivia5
            // best.
            best = GameManager.data.trivia5;
        }

        protected override void CreateQuestions()
        {
            using (System.IO.StreamReader sr = new System.IO.StreamReader(@"Games//Abram.txt"))
            {
                string question = sr.ReadLine();
                // Replaces the literal backslash-n pair in the text with a newline.
                question = question.Replace("\\n", "\n");
                string answer1 = sr.ReadLine();
                string answer2 = sr.ReadLine();
                string answer3 = sr.ReadLine();
                string verse = sr.ReadLine();
                // correctAnswer is not reset between records, so a record with no CORRECT marker
                // inherits the previous answer number.
                int correctAnswer = 0;
                while (question != null)
                {
                    // Each record is a question, three answers and a verse. The answer marked
                    // CORRECT sets correctAnswer, and the marker is stripped. A final record
                    // missing lines leaves answers null, so Contains throws.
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
                    // Reading continues to the end of the file, but records after the tenth are
                    // dropped.
                    if (trivia.Count < 10 )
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

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.Escape) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(this.myName, "Pause2");

            base.HandleInput();
        }

        public override void MoveOn()
        {
            GameManager.screens.SwapScreen(this.myName, "Stars2", score, best, 1, 5, 8);
        }

        public override void CheckWin()
        {
            // Stops a second best update and save once the round is won.
            if (gameWon)
                return;

            // For 10 questions this fires when currQuestion reaches 9 with waiting false.
            if (currQuestion >= trivia.Count - 1 && waiting == false)
            {
                gameWon = true;

                // Only a strictly higher score replaces the best.
                if (score > best)
                {
                    GameManager.data.trivia5 = score;
                    best = score;
                }

                // Without a storage device or a signed-in player, the best is kept in memory only.
                if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                    GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                    new Vector2(0, 570), new Vector2(270, 570)));
            }
        }
    }

}
