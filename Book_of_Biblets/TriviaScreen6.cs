/*
 * Runs one trivia round whose questions come from a text file, and keeps its best score in
 * GameManager.data.trivia6. SwappedHandler loads that best score when the screen is swapped in,
 * and CreateQuestions fills trivia. Once the last question is done, CheckWin records a new best,
 * saves when it can and slides in a Continue prompt. MoveOn then passes score and best on to the
 * Stars2 screen.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    public class TriviaScreen6 : TriviaScreenBase
    {
        #region GAMEPLAY
        /// <summary>
        /// The screen starts hidden until the screen manager swaps it in.
        /// </summary>
        public TriviaScreen6() : base()
        {
            currentScreenState = Screen.ScreenState.Hidden;
        }

        public override void SwappedHandler()
        {
            base.SwappedHandler();
            // This is reloaded on every swap, so a best set in an earlier round is the bar for
            // this one.
            best = GameManager.data.trivia6;
        }

        public override void HandleInput()
        {
            // Input is ignored in every state other than Active.
            if (currentScreenState != Screen.ScreenState.Active)
                return;
            // The Back key or the Start button opens Pause2, and base input handling still runs
            // afterwards in the same call.
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause2");
            base.HandleInput();
        }
        #endregion

        #region LOGIC
        protected override void CreateQuestions()
        {
            using (StreamReader sr = new StreamReader("Games//Jacob and Esau.txt"))
            {

                // The file is read in blocks of five lines: question, three answers and answer1
                // reference. A literal \n in the question text becomes answer1 real line break.
                string q = sr.ReadLine();
                q = q.Replace(@"\n", "\n");
                string answer1 = sr.ReadLine();
                string answer2 = sr.ReadLine();
                string answer3 = sr.ReadLine();
                string reference = sr.ReadLine();
                // correct is not reset for each block, so answer1 question with no CORRECT marker keeps
                // the previous question's answer index. If several answers are marked, the last
                // one wins.
                int correct = 0;
                while (q != null)
                {
                    if (answer1.Contains("CORRECT"))
                    {
                        correct = 1;
                        answer1 = answer1.Replace("CORRECT", "");
                    }
                    if (answer2.Contains("CORRECT"))
                    {
                        correct = 2;
                        answer2 = answer2.Replace("CORRECT", "");
                    }
                    if (answer3.Contains("CORRECT"))
                    {
                        correct = 3;
                        answer3 = answer3.Replace("CORRECT", "");
                    }
                    Question question = new Question(q, answer1, answer2, answer3, reference, correct);
                    // The whole file is parsed, but only the first ten blocks are kept.
                    if (trivia.Count < 10)
                        trivia.Add(question);
                    q = sr.ReadLine();
                    if (q != null)
                    {
                        q = q.Replace(@"\n", "\n");
                        answer1 = sr.ReadLine();
                        answer2 = sr.ReadLine();
                        answer3 = sr.ReadLine();
                        reference = sr.ReadLine();
                    }
                }
            }
        }

        public override void MoveOn()
        {
            // Score and best go first; the three numbers after them are passed to Stars2
            // unchanged.
            GameManager.screens.SwapScreen(myName, "Stars2", new object[] { score, best, 1 , 5, 8});
        }

        public override void CheckWin()
        {
            // gameWon makes the save and the control change happen once; any later call returns
            // here.
            if (gameWon) return;
            // Finishing needs the last index and no pending wait; with ten questions, that means
            // currQuestion is 9.
            if (currQuestion < trivia.Count - 1 || waiting) return;
            gameWon = true;
            if (score > best)
            {
                GameManager.data.trivia6 = score;
                best = score;
            }
            // Saving needs a selected storage device and a signed-in player, whose gamertag names
            // the save; otherwise the new best stays only in GameManager.data. Either way, a
            // Continue prompt then slides from x 0 to x 270 at y 570.
            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
            ( GameManager.game as BOBGame).ChangeControls(
            new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Microsoft.Xna.Framework.Vector2(0f, 570f), new Microsoft.Xna.Framework.Vector2(270, 570)));
        }
        #endregion
    }
}
