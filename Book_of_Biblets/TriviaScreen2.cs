/*
 * Runs a trivia round whose questions come from "Games//The Garden.txt". It keeps the first ten
 * questions and records the best score in GameManager.data.trivia2. When the last question is
 * done, the round saves progress if storage and a signed-in player are available and shows a
 * Continue control. MoveOn then hands the score and best to "Stars1". Pressing Back or Start while
 * the round is active opens "Pause1".
 */
using System;
using System.Linq;
using XNALibrary;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Book_of_Biblets {
	public class TriviaScreen2 : TriviaScreenBase {
		public TriviaScreen2()
			: base() {
			currentScreenState = ScreenState.Hidden;
		}

		public override void SwappedHandler() {
			base.SwappedHandler();
			// best is read after the base handler so that the stored record is current for this
			// session.
			best = GameManager.data.trivia2;
		}

		protected override void CreateQuestions() {
			// Each question takes five lines: the question, three answers and a hint. Literal "\n"
			// in a question becomes a line break.
			using (StreamReader input = new StreamReader("Games//The Garden.txt")) {
				string question = input.ReadLine();
				question = question.Replace("\\n", "\n");
				string answer1 = input.ReadLine();
				string answer2 = input.ReadLine();
				string answer3 = input.ReadLine();
				string hint = input.ReadLine();

				// The correct answer is marked by "CORRECT" inside its text, which is removed, so
				// "Eden CORRECT" becomes "Eden ". If several answers are marked, the last one
				// wins; if none is, correct keeps the previous question's value.
				int correct = 0;
				while (question != null) {
					if (answer1.Contains("CORRECT")) {
						correct = 1;
						answer1 = answer1.Replace("CORRECT", "");
					}
					if (answer2.Contains("CORRECT")) {
						correct = 2;
						answer2 = answer2.Replace("CORRECT", "");
					}
					if (answer3.Contains("CORRECT")) {
						correct = 3;
						answer3 = answer3.Replace("CORRECT", "");
					}
					Question temp = new Question(question, answer1, answer2, answer3, hint, correct);
					// Blocks past the tenth are still read but discarded.
					if(trivia.Count < 10)
						trivia.Add(temp);

					question = input.ReadLine();
					if (question != null) {
						question = question.Replace("\\n", "\n");
						answer1 = input.ReadLine();
						answer2 = input.ReadLine();
						answer3 = input.ReadLine();
						hint = input.ReadLine();
					}
				}
			}
		}

		public override void HandleInput() {
			if (currentScreenState != ScreenState.Active)
				return;

			if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Microsoft.Xna.Framework.Input.Buttons.Start))
				GameManager.screens.SwapScreen(myName, "Pause1");

			base.HandleInput();
		}

		public override void MoveOn() {
			GameManager.screens.SwapScreen(myName, "Stars1", new object[] { score, best, 1, 5, 8 });
		}

		public override void CheckWin() {
			if (gameWon)
				return;

			// With ten questions, the round is won once currQuestion reaches 9 and no answer is
			// pending.
			if (currQuestion >= trivia.Count - 1 && !waiting) {
				gameWon = true;
				if (score > best) {
					GameManager.data.trivia2 = score;
					best = score;
				}
				// Saving runs only with a selected storage device and a signed-in player.
				if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
					GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
				(GameManager.game as BOBGame).ChangeControls(new SlideInControl[]{
							new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 570), new Vector2(270, 570))});
			}
		}
	}
}
