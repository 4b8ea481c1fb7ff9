/*
 * Runs a trivia round whose questions come from a text file, keeping the first ten. When swapped
 * in, it loads the saved best score. CheckWin runs after the last question and records a new best.
 * It saves to storage when possible and offers a Continue control; MoveOn then hands score and
 * best to the "Stars1" screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using XNALibrary;
namespace Book_of_Biblets
{
    public class TriviaScreen1 : TriviaScreenBase
    {
        public TriviaScreen1()
        {
            // Starts as Hidden so that HandleInput ignores input until the screen becomes
            // Active.
            currentScreenState = ScreenState.Hidden;
        }

        public override void SwappedHandler()
        {
            base.SwappedHandler();

            // This runs after base.SwappedHandler, so best comes from the saved trivia1 value.
            best = GameManager.data.trivia1;
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause1");

            base.HandleInput();
        }

        protected override void CreateQuestions()
        {
            // Each record is five lines: the question, three answers and a verse. Literal \n pairs
            // in the question become real newlines, and the word CORRECT marks the right answer.
            // For example, a second answer line "LightCORRECT" gives the answer "Light" and
            // correctAnswer 2.
            using (StreamReader text = new StreamReader("Games//The Creation.txt"))
            {
                string question = text.ReadLine();
                question = question.Replace("\\n", "\n");

                string a1 = text.ReadLine(),
                       a2 = text.ReadLine(),
                       a3 = text.ReadLine(),
                       verse = text.ReadLine();

                // correctAnswer is declared outside the loop, so it carries over between records.
                // When several answers are tagged, the later check wins; for example, tags on
                // answers 1 and 3 give 3.
                int correctAnswer = 0;

                while (question != null)
                {
                    if (a1.Contains("CORRECT"))
                    {
                        correctAnswer = 1;
                        a1 = a1.Replace("CORRECT", "");
                    }
                    if (a2.Contains("CORRECT"))
                    {
                        correctAnswer = 2;
                        a2 = a2.Replace("CORRECT", "");
                    }
                    if (a3.Contains("CORRECT"))
                    {
                        correctAnswer = 3;
                        a3 = a3.Replace("CORRECT", "");
                    }

                    Question temp = new Question(question, a1, a2, a3, verse, correctAnswer);

                    // Records after the tenth are still read but not stored.
                    if (trivia.Count < 10)
                        trivia.Add(temp);

                    question = text.ReadLine();

                    // A null question line ends the loop; otherwise the next record's other four
                    // lines are read here.
                    if (question != null)
                    {
                        question = question.Replace("\\n", "\n");
                        a1 = text.ReadLine();
                        a2 = text.ReadLine();
                        a3 = text.ReadLine();
                        verse = text.ReadLine();
                    }
                }
            }
        }

        public override void MoveOn()
        {
            // Passes score and best along with three fixed numbers to the stars screen.
            GameManager.screens.SwapScreen(myName, "Stars1", new object[] { score, best, 1, 5, 8 });
        }

        public override void CheckWin()
        {
            if (gameWon)
                return;

            // Nothing happens until the last question index is reached and no answer is pending.
            if (currQuestion < trivia.Count - 1 || waiting)
                return;

            // gameWon is set first, so later calls return at once and the save runs at most once.
            gameWon = true;

            if (score > best)
            {
                GameManager.data.trivia1 = score;
                best = score;
            }

            // Saves only when a storage device is selected and the player is signed in, filed
            // under "BOBCreation" and the player's gamertag.
            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

            (GameManager.game as BOBGame).ChangeControls(new SlideInControl[] { new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                                                                                                   new Vector2(0, 570), new Vector2(270, 570)) });
        }
    }
}
