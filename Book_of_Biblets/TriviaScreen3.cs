/*
 * A trivia round built on TriviaScreenBase. It reads its questions from "Games//Noah.txt" and
 * keeps its best score in GameManager.data.trivia3. CreateQuestions fills the inherited trivia
 * list. CheckWin ends the round when the last question is reached with no answer pending, saves a
 * new best and shows a Continue prompt. MoveOn swaps to "Stars1" with the score and best.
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
using System.IO;
using XNALibrary;

namespace Book_of_Biblets
{
    public class TriviaScreen3 : TriviaScreenBase
    {
        public TriviaScreen3()
        {
            currentScreenState = ScreenState.Hidden;
        }

        public override void SwappedHandler()
        {
            base.SwappedHandler();
            // This is assigned after base.SwappedHandler, so it replaces any value the base
            // handler gave best.
            best = GameManager.data.trivia3;
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            // Start or Back opens "Pause1".
            if (GameManager.input.KeyPressed(Keys.Back) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause1");

            base.HandleInput();
        }

        /// <summary>
        /// Each question takes five lines: the question text, whose literal \n sequences become
        /// line breaks, then four answers. The answer containing "CORRECT" is the right one, and
        /// the marker is removed from its text.
        /// </summary>
        protected override void CreateQuestions()
        {
            using (StreamReader reader = new StreamReader("Games//Noah.txt"))
            {
                string questionString = reader.ReadLine();
                questionString = questionString.Replace("\\n", "\n");
                string answer1 = reader.ReadLine();
                string answer2 = reader.ReadLine();
                string answer3 = reader.ReadLine();
                string answer4 = reader.ReadLine();
                int correctAnswer = 0;

                while (questionString != null)
                {
                    // Reset for each question. It stays 0 if no answer is marked. If several are
                    // marked, the last wins, so marks on answers 2 and 4 give 4.
                    correctAnswer = 0;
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
                    // Only answer4 is null-checked, so a file ending after the third answer still
                    // builds a final question.
                    if (answer4 != null && answer4.Contains("CORRECT"))
                    {
                        correctAnswer = 4;
                        answer4 = answer4.Replace("CORRECT", "");
                    }
                    Question q = new Question(questionString, answer1, answer2, answer3, answer4, correctAnswer);

                    // Only the first 10 questions are kept, but the loop still reads to the end of
                    // the file.
                    if (trivia.Count < 10)
                        trivia.Add(q);
                    questionString = reader.ReadLine();

                    // Reading stops at the first missing question line, which ends the while loop.
                    if (questionString != null)
                    {
                        questionString = questionString.Replace("\\n", "\n");
                        answer1 = reader.ReadLine();
                        answer2 = reader.ReadLine();
                        answer3 = reader.ReadLine();
                        answer4 = reader.ReadLine();
                    }
                }
            }
        }

        public override void MoveOn()
        {
            // Passes the score and best to "Stars1", followed by three fixed values.
            GameManager.screens.SwapScreen(myName, "Stars1", score, best, 1, 5, 8);
        }

        public override void CheckWin()
        {
            if (gameWon)
                return;

            // Waits until currQuestion reaches the last index and no answer is pending. With 10
            // questions, that means currQuestion is 9 and waiting is false.
            if (currQuestion < trivia.Count - 1 || waiting)
                return;

            gameWon = true;

            // Only a strictly higher score replaces the stored trivia3 value.
            if (score > best)
            {
                GameManager.data.trivia3 = score;
                best = score;
            }

            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

            ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 570), new Vector2(270, 570)));
        }
    }
}
