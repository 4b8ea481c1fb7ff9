/*
 * Runs one multiple-choice trivia round: questions are read from a text file, each is shown with
 * three choices picked with A, B or X, and picks are scored, with a fade between questions.
 * CreateQuestions fills the shared trivia list when the screen is swapped in. Update then runs
 * HandleInput, CheckWin and the flash sweep each frame, and steps a shared alpha value. That alpha
 * both fades the text and gates input. TriviaScreenBase holds the whole flow, while TriviaScreen7
 * swaps in its own question file, saved-score field, pause key and exit screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNALibrary;

namespace Book_of_Biblets
{
	public class TriviaScreenBase : Screen
	{
		/// <summary>
		/// Content names only; nothing is drawable until LoadContent loads each sprite from
		/// GameManager.content.
		/// </summary>
		protected Sprite background = new Sprite("Misc//Scroll"),
						 buttonA = new Sprite("Misc//ButtonAFinished"),
						 buttonB = new Sprite("Misc//ButtonBFinished"),
						 buttonX = new Sprite("Misc//ButtonXFinished"),
						 flash = new Sprite("Misc//light scroll effect"),
						 paperBack = new Sprite("PaperBack"),
						 checkMark = new Sprite("Misc//check mark"),
						 exMark = new Sprite("Misc//x mark");

		/// <summary>
		/// Filled by CreateQuestions and capped at ten entries; currQuestion indexes it, and
		/// selectedAnswer stays 0 until a pick, then holds 1, 2 or 3 for A, B or X.
		/// </summary>
		protected List<Question> trivia = new List<Question>();
		protected int currQuestion = 0, selectedAnswer = 0;
		/// <summary>
		/// True while the current question awaits a pick; false once a pick is graded and the
		/// screen waits for A to continue.
		/// </summary>
		protected bool waiting = true;

		/// <summary>
		/// The first flash sweep starts after one second; UpdateFlash then resets the wait to 15
		/// seconds after each sweep.
		/// </summary>
		private TimeSpan timeTilNext = TimeSpan.FromSeconds(1);
		private bool flashing = false;

		/// <summary>
		/// best starts at 0 here; TriviaScreen7 loads the stored value in its SwappedHandler.
		/// </summary>
		protected int score = 0, best = 0;
		protected bool gameWon = false;

		/// <summary>
		/// Text opacity from 0 to 1, moved by 0.015 per update, so a full fade takes about 67
		/// updates; answers are accepted only at exactly 1.
		/// </summary>
		private float alpha = 0;
		private bool fading = false;

		public TriviaScreenBase()
			: base()
		{
			currentScreenState = ScreenState.TransitionOn;

			// Off-screen start for the flash; UpdateFlash returns it here after every sweep.
			flash.Position = new Vector2(-400, 360);
			exMark.Scale = new Vector2(0.7f);
			checkMark.Scale = new Vector2(0.777f);
		}

		public override void SwappedHandler()
		{
			// Set up the control images at the bottom of the screen.
			(GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 570),
																				new Vector2(270, 570)),
													   new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 540),
																				new Vector2(270, 540)));
			// Runs on every swap in; the list is not cleared, but the ten-entry cap stops a second
			// load from adding more.
			CreateQuestions();

			base.SwappedHandler();
		}
		protected virtual void CreateQuestions()
		{
			// Each record is five lines: question, three choices, verse; a literal backslash-n in
			// the question becomes a line break, and the loop ends when a question line reads
			// null.
			using (System.IO.StreamReader stream = new System.IO.StreamReader("Games//The Creation"))
			{
				string quest = stream.ReadLine();
				quest = quest.Replace("\\n", "\n");
				string ch1 = stream.ReadLine();
				string ch2 = stream.ReadLine();
				string ch3 = stream.ReadLine();
				string verse = stream.ReadLine();
				// Checks run choice 1, 2, then 3, so the last marked choice wins: if ch1 and ch3
				// both contain CORRECT, correct ends as 3, and the marker is stripped from the
				// shown text.
				int correct = 0;
				while (quest != null)
				{
					if (ch1.Contains("CORRECT"))
					{
						correct = 1;
						ch1 = ch1.Replace("CORRECT", "");
					}
					if (ch2.Contains("CORRECT"))
					{
						correct = 2;
						ch2 = ch2.Replace("CORRECT", "");
					}
					if (ch3.Contains("CORRECT"))
					{
						correct = 3;
						ch3 = ch3.Replace("CORRECT", "");
					}

					Question q = new Question(quest, ch1, ch2, ch3, verse, correct);
					// Only the first ten records are kept, though the file is still read to its
					// end.
					if (trivia.Count < 10)
						trivia.Add(q);

					quest = stream.ReadLine();
					if (quest != null)
					{
						quest = quest.Replace("\\n", "\n");
						ch1 = stream.ReadLine();
						ch2 = stream.ReadLine();
						ch3 = stream.ReadLine();
						verse = stream.ReadLine();
					}
				}
			}
		}
		public override void Initialize()
		{
			base.Initialize();
		}
		public override void LoadContent()
		{
			background.LoadContent(GameManager.content);
			paperBack.LoadContent(GameManager.content);
			flash.LoadContent(GameManager.content);

			buttonA.LoadContent(GameManager.content);
			buttonA.Scale = new Vector2(0.5f);
			buttonB.LoadContent(GameManager.content);
			buttonB.Scale = new Vector2(0.5f);
			buttonX.LoadContent(GameManager.content);
			buttonX.Scale = new Vector2(0.5f);

			exMark.LoadContent(GameManager.content);
			checkMark.LoadContent(GameManager.content);

			base.LoadContent();
		}
		public virtual void MoveOn()
		{
			// Reached from HandleInput when A is pressed after the last question has been
			// answered.
			GameManager.screens.SwapScreen(myName, "FirstChaps");
		}
		public override void HandleInput()
		{
			if (currentScreenState == ScreenState.Active)
			{
				(GameManager.game as BOBGame).HoldBack();

				if (waiting)
					(GameManager.game as BOBGame).HoldBack(0);

				// If an answer has been chosen, wait for the player to continue.
				if (!waiting)
				{
					if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
					{
						// With ten questions, indices 0 to 8 start a fade, and Update advances
						// currQuestion once alpha hits 0; at index 9, A calls MoveOn instead.
						if (currQuestion < trivia.Count - 1)
							fading = true;
						else
							MoveOn();
						// Setting waiting now makes the fading text show the plain choices, and
						// the alpha guard blocks new picks until the next question has fully faded
						// in.
						waiting = true;
						// Skips base.HandleInput for this frame.
						return;
					}
				}
				else
				{
					// The alpha check keeps picks out while text is still fading in or out.
					if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && alpha >= 1)
					{
						selectedAnswer = 1;
						waiting = false;
						if (selectedAnswer == trivia[currQuestion].correct)
						{
							GameManager.audio.PlaySound("Correct Answer Bell");

							// Increment the player's score
							score++;
						}
						else
						{
							GameManager.audio.PlaySound("Wrong Answer Buzzer");
						}
					}
					// B and X grade choices 2 and 3 in the same way as A grades choice 1.
					if ((GameManager.input.KeyPressed(Keys.B) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B)) && alpha >= 1)
					{
						selectedAnswer = 2;
						waiting = false;
						if (selectedAnswer == trivia[currQuestion].correct)
						{
							GameManager.audio.PlaySound("Correct Answer Bell");

							// Increment the player's score
							score++;
						}
						else
						{
							GameManager.audio.PlaySound("Wrong Answer Buzzer");
						}
					}
					if ((GameManager.input.KeyPressed(Keys.X) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.X)) && alpha >= 1)
					{
						selectedAnswer = 3;
						waiting = false;
						if (selectedAnswer == trivia[currQuestion].correct)
						{
							GameManager.audio.PlaySound("Correct Answer Bell");

							// Increment the player's score
							score++;
						}
						else
						{
							GameManager.audio.PlaySound("Wrong Answer Buzzer");
						}
					}
				}

				base.HandleInput();
			}
		}
		public override void Update(GameTime gameTime)
		{
			// Order per frame: input, then the win check, the flash, base update and finally the
			// fade step.
			HandleInput();
			CheckWin();
			UpdateFlash(gameTime);
			base.Update(gameTime);

			// If fading between answers, decrease alpha value until it reaches 0.
			if (fading)
			{
				alpha -= 0.015f;
				if (alpha <= 0)
				{
					// The question index moves only once the old text is invisible, so Draw never
					// shows the new question at part opacity mid-fade-out.
					currQuestion++;
					fading = false;
				}
			}
			// Otherwise, increase alpha value until it reaches 1.
			else
			{
				alpha += 0.015f;
				// Clamped to exactly 1 so the alpha >= 1 test in HandleInput can pass.
				if (alpha > 1)
					alpha = 1;
			}
		}

		public virtual void CheckWin()
		{
			// If the game has been won already...
			if (gameWon)
				return;

			// True once the last question has been answered, for example currQuestion 9 of ten
			// with waiting false; gameWon makes the save run once.
			if (currQuestion >= trivia.Count - 1 && !waiting)
			{
				gameWon = true;

				if (score > best)
				{
					// The base screen records its best in trivia1.
					GameManager.data.trivia1 = score;
					best = score;
				}

				// Saves the shared data under the player's gamertag with no device or sign-in
				// check, unlike TriviaScreen7.
				GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

				(GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630),
																					new Vector2(160, 630)));
			}
		}
		/// <summary>
		/// The countdown runs only between sweeps; a sweep moves 7 pixels per update from -400 to
		/// past 1700, which is 2100 / 7 = 300 updates.
		/// </summary>
		private void UpdateFlash(GameTime gameTime)
		{
			if (!flashing)
			{
				timeTilNext -= gameTime.ElapsedGameTime;
				if (timeTilNext < TimeSpan.Zero)
				{
					flashing = true;
					timeTilNext = TimeSpan.FromSeconds(15);
				}
			}
			else
			{
				flash.Position += new Vector2(7, 0);
				if (flash.Position.X > 1700)
				{
					flash.Position = new Vector2(-400, 360);
					flashing = false;
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
		{
			// Draw background...
			spriteBatch.Begin();
			// Drawn in its own batch first so the scroll lands on top of it.
			paperBack.Draw(spriteBatch, new Vector2(640, 360), Color.White);

			spriteBatch.End();
			spriteBatch.Begin();
			background.Draw(spriteBatch, new Vector2(640, 360), Color.White);

			// Draw question...
			GameManager.gameText["Trivia"].Draw(trivia[currQuestion].question, new Vector2(640, 200), Color.White * alpha, 0,
																	Text.Justification.Center);

			// If an answer has been selected, draw the correct or wrong scenarios...
			if (!waiting)
			{
				// The check and cross marks are drawn inside this batch, under the same alpha as
				// the text.
				if (selectedAnswer == trivia[currQuestion].correct)
					DrawCorrectScenerio(spriteBatch);
				else
					DrawWrongScenerio(spriteBatch);
			}

			// If there is a new question...
			if (waiting)
			{
				GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice1, new Vector2(370, 330), Color.White * alpha, 0,
																	Text.Justification.Left);
				GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice2, new Vector2(370, 370), Color.White * alpha, 0,
																	Text.Justification.Left);
				GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice3, new Vector2(370, 410), Color.White * alpha, 0,
																	Text.Justification.Left);
			}
			else
			{
				// The picked choice is drawn yellow and the other two white.
				switch (selectedAnswer)
				{
					case 1:
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice1, new Vector2(370, 330), Color.Yellow * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice2, new Vector2(370, 370), Color.White * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice3, new Vector2(370, 410), Color.White * alpha, 0,
																	Text.Justification.Left);
						break;
					case 2:
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice1, new Vector2(370, 330), Color.White * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice2, new Vector2(370, 370), Color.Yellow * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice3, new Vector2(370, 410), Color.White * alpha, 0,
																	Text.Justification.Left);
						break;
					case 3:
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice1, new Vector2(370, 330), Color.White * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice2, new Vector2(370, 370), Color.White * alpha, 0,
																	Text.Justification.Left);
						GameManager.gameText["Trivia"].Draw(trivia[currQuestion].choice3, new Vector2(370, 410), Color.Yellow * alpha, 0,
																	Text.Justification.Left);
						break;
				}
			}

			// Button icons ignore alpha and stay fully opaque through fades.
			buttonA.Draw(spriteBatch, new Vector2(380, 330), Color.White);
			buttonB.Draw(spriteBatch, new Vector2(380, 370), Color.White);
			buttonX.Draw(spriteBatch, new Vector2(380, 410), Color.White);

			spriteBatch.End();

			// Called after End because the flash needs its own batches with stencil states.
			DrawFlashEffect(spriteBatch);

			base.Draw(spriteBatch, primBatch);
		}

		/// <summary>
		/// Marks the chosen row with a check; rows 330, 370 and 410 match the y positions of
		/// choices 1 to 3.
		/// </summary>
		private void DrawCorrectScenerio(SpriteBatch spriteBatch)
		{
			GameManager.gameText["Trivia"].Draw("Correct.   See " + trivia[currQuestion].verse, new Vector2(640, 510), Color.White * alpha,
																		0, Text.Justification.Center);
			switch (selectedAnswer)
			{
				case 1:
					checkMark.Draw(spriteBatch, new Vector2(340, 330), Color.White * alpha);
					break;
				case 2:
					checkMark.Draw(spriteBatch, new Vector2(340, 370), Color.White * alpha);
					break;
				case 3:
					checkMark.Draw(spriteBatch, new Vector2(340, 410), Color.White * alpha);
					break;
			}
		}

		/// <summary>
		/// Puts a cross on the chosen row and a check on the correct row, so the player sees both.
		/// </summary>
		private void DrawWrongScenerio(SpriteBatch spriteBatch)
		{
			GameManager.gameText["Trivia"].Draw("Wrong.   See " + trivia[currQuestion].verse, new Vector2(640, 510), Color.White * alpha, 0,
																	Text.Justification.Center);
			switch (selectedAnswer)
			{
				case 1:
					exMark.Draw(spriteBatch, new Vector2(340, 330), Color.White * alpha);
					break;
				case 2:
					exMark.Draw(spriteBatch, new Vector2(340, 370), Color.White * alpha);
					break;
				case 3:
					exMark.Draw(spriteBatch, new Vector2(340, 410), Color.White * alpha);
					break;
			}

			switch (trivia[currQuestion].correct)
			{
				case 1:
					checkMark.Draw(spriteBatch, new Vector2(340, 330), Color.White * alpha);
					break;
				case 2:
					checkMark.Draw(spriteBatch, new Vector2(340, 370), Color.White * alpha);
					break;
				case 3:
					checkMark.Draw(spriteBatch, new Vector2(340, 410), Color.White * alpha);
					break;
			}

		}

		private void DrawFlashEffect(SpriteBatch spriteBatch)
		{
			// Second pass: draws only where the stencil value equals 1.
			DepthStencilState stencilTest = new DepthStencilState()
			{
				StencilEnable = true,
				StencilFunction = CompareFunction.Equal,
				ReferenceStencil = 1,
				DepthBufferEnable = true,
			};

			// First pass: every pixel drawn writes 1 into the stencil.
			DepthStencilState stencilMark = new DepthStencilState()
			{
				StencilEnable = true,
				StencilFunction = CompareFunction.Always,
				StencilPass = StencilOperation.Replace,
				ReferenceStencil = 1,
				DepthBufferEnable = true,
			};

			BlendState noColorWrite = new BlendState();
			noColorWrite.ColorWriteChannels = ColorWriteChannels.None;

			// Draws the scroll with colour writes off, so it marks the stencil without changing
			// what is on screen.
			spriteBatch.Begin(SpriteSortMode.Immediate, noColorWrite, null, stencilMark, null);
			background.Draw(spriteBatch, new Vector2(640, 360), Color.White);
			spriteBatch.End();

			// The flash is then blended only where the scroll marked the stencil, so the light
			// stays within the scroll's area.
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, stencilTest, null);
			flash.Draw(spriteBatch);
			spriteBatch.End();
		}

		/// <summary>
		/// Plain data holder; correct keeps whatever index CreateQuestions passed in.
		/// </summary>
		public class Question
		{
			public string question;
			public string choice1, choice2, choice3;
			public string verse;
			public int correct; // 1, 2, or 3

			/// <summary>
			/// Creates a question for the trivia game!
			/// </summary>
			/// <param name="quest">What the question is</param>
			/// <param name="ch1">Choice 1</param>
			/// <param name="ch2">Choice 2</param>
			/// <param name="ch3">Choice 3</param>
			/// <param name="verse">Where the answer can be found</param>
			/// <param name="answer">Which choice is correct</param>
			public Question(string quest, string ch1, string ch2, string ch3, string verse, int answer)
			{
				question = quest;
				correct = answer;
				choice1 = ch1;
				choice2 = ch2;
				choice3 = ch3;
				this.verse = verse;
			}
		}
	}

	public class TriviaScreen7 : TriviaScreenBase
	{
		public TriviaScreen7()
			: base()
		{
			currentScreenState = ScreenState.TransitionOn;
		}

		public override void SwappedHandler()
		{
			base.SwappedHandler();

			// Read after base.SwappedHandler, so the questions are already loaded; this replaces
			// the initial 0 so CheckWin saves only a higher score.
			best = GameManager.data.trivia7;
		}
		public override void HandleInput()
		{
			if (currentScreenState == ScreenState.Active)
			{

				// Back (Start on a pad) opens the pause screen, then base input still runs in the
				// same frame.
				if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
					GameManager.screens.SwapScreen(myName, "Pause3");

				// Base input still needs the Active state, which it checks again itself.
				base.HandleInput();
			}
		}

		protected override void CreateQuestions()
		{
			// Same five-line record format and ten-question cap as the base loader, read from a
			// different file.
			using (System.IO.StreamReader stream = new System.IO.StreamReader("Games//Jacobs ladder.txt"))
			{
				string quest = stream.ReadLine();
				quest = quest.Replace("\\n", "\n");
				string ch1 = stream.ReadLine();
				string ch2 = stream.ReadLine();
				string ch3 = stream.ReadLine();
				string verse = stream.ReadLine();
				int correct = 0;
				while (quest != null)
				{
					if (ch1.Contains("CORRECT"))
					{
						correct = 1;
						ch1 = ch1.Replace("CORRECT", "");
					}
					if (ch2.Contains("CORRECT"))
					{
						correct = 2;
						ch2 = ch2.Replace("CORRECT", "");
					}
					if (ch3.Contains("CORRECT"))
					{
						correct = 3;
						ch3 = ch3.Replace("CORRECT", "");
					}

					Question q = new Question(quest, ch1, ch2, ch3, verse, correct);
					if (trivia.Count < 10)
						trivia.Add(q);

					quest = stream.ReadLine();
					if (quest != null)
					{
						quest = quest.Replace("\\n", "\n");
						ch1 = stream.ReadLine();
						ch2 = stream.ReadLine();
						ch3 = stream.ReadLine();
						verse = stream.ReadLine();
					}
				}
			}
		}
		public override void MoveOn()
		{
			// Passes the round's score and best, plus three fixed numbers, to the next screen.
			GameManager.screens.SwapScreen(myName, "Stars3", score, best, 1, 5, 8);
		}

		public override void CheckWin()
		{
			// If the game has been won already...
			if (gameWon)
				return;

			if (currQuestion >= trivia.Count - 1 && !waiting)
			{
				gameWon = true;

				if (score > best)
				{
					// This round keeps its best in trivia7 instead of trivia1.
					GameManager.data.trivia7 = score;
					best = score;
				}

				// Saves only when a storage device is selected and the player is signed in.
				if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
					GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

				(GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 570),
																					new Vector2(270, 570)));
			}
		}
	}
}
