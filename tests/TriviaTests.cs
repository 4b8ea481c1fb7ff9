/*
 * Plays the trivia rounds through the running game and checks what they draw, score and save.
 * Private fields of TriviaScreenBase are read and set by reflection, so the test can skip fades,
 * read each question's right answer and read the score. Menu navigation and waiting come from
 * MenuTests, and pixels are read from GameFixture screenshots as a row-major array 1280 wide. The
 * round test restores trial mode, the save data and the main menu in its finally block, so later
 * tests in the "Game" collection start from the menu.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The seven trivia rounds, their questions and their Stars popups.
    /// </summary>
    [Collection("Game")]
    public class TriviaTests
    {
        /// <summary>
        /// Each handle below reaches a private instance field of TriviaScreenBase; a renamed field
        /// makes GetField return null and the tests fail with a null reference.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly FieldInfo Alpha = typeof(TriviaScreenBase).GetField("alpha", Hidden);
        private static readonly FieldInfo Questions = typeof(TriviaScreenBase).GetField("trivia", Hidden);
        private static readonly FieldInfo Score = typeof(TriviaScreenBase).GetField("score", Hidden);
        private static readonly FieldInfo Flash = typeof(TriviaScreenBase).GetField("flash", Hidden);

        /// <summary>
        /// Indexed by round - 1, so round 1 is TriviaScreen1.
        /// </summary>
        private static readonly Type[] Rounds = { typeof(TriviaScreen1), typeof(TriviaScreen2), typeof(TriviaScreen3),
            typeof(TriviaScreen4), typeof(TriviaScreen5), typeof(TriviaScreen6), typeof(TriviaScreen7) };

        private readonly GameFixture fixture;

        public TriviaTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static Screen Active { get { return GameManager.screens.activeScreen; } }

        /// <summary>
        /// Indexed by page - 1: page 2 is "SecondChaps".
        /// </summary>
        private static readonly string[] Pages = { "FirstChaps", "SecondChaps", "ThirdChaps" };

        /// <summary>
        /// Reads the SaveData field named "trivia" plus the round, such as trivia3, which holds
        /// that round's best.
        /// </summary>
        private static int Best(SaveData data, int round)
        {
            return (int)typeof(SaveData).GetField("trivia" + round).GetValue(data);
        }

        /// <summary>
        /// Round 3 is played as the trial has it; the others need the full version. The best is set to
        /// 5 before a round scored round + 1, so rounds 1-4 keep it and 5-7 beat it.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        public void ARoundPlayedFromTheMenuEndsInItsStarsPopupAndKeepsTheBest(int round)
        {
            // Three rounds to a page: rounds 1-3 give page 1, 4-6 page 2 and 7 page 3.
            int page = (round + 2) / 3;
            // Kept so the finally block can put the game's trial flag back.
            bool wasTrial = BOBGame.trial;
            // Only round 3 runs in simulated trial mode.
            Guide.SimulateTrialMode = round == 3;
            // The keyboard's player, as if Space had opened the book; a pad test may have bound another.
            GameManager.player.Index = PlayerIndex.One;
            try
            {
                MenuTests.WithoutTheSaveFile(file =>
                {
                    MenuTests.ChooseOnMainMenu(fixture, 0);
                    MenuTests.RunUntilActive(fixture, "FirstChaps", 10);
                    // From page 1, Right is pressed once per later page, so round 7 presses it
                    // twice.
                    for (int p = 2; p <= page; p++)
                    {
                        fixture.Press(Keys.Right);
                        MenuTests.RunUntilActive(fixture, Pages[p - 1], 10);
                    }

                    // The best is seeded only after the chapters page is reached, and the round's
                    // result is compared against it later.
                    typeof(SaveData).GetField("trivia" + round).SetValue(GameManager.data, 5);
                    MenuScreen chapters = (MenuScreen)Active;
                    // Three entries to a round on a page, starting at entry 1: round 2 needs entry
                    // 4 and round 7 needs entry 1.
                    while (chapters.selectedEntry != (round - 1) % 3 * 3 + 1)
                        fixture.Press(Keys.Down);
                    fixture.Press(Keys.A);
                    // Waits for the screen type of this round, and for that screen to be fully
                    // active rather than fading in.
                    fixture.RunUntil(() => Rounds[round - 1].IsInstanceOfType(Active) && Active.currentScreenState == Screen.ScreenState.Active, 20);
                    TriviaScreenBase trivia = (TriviaScreenBase)Active;

                    // The light sweep shows on the scroll, and not on the paper beside it.
                    Sprite flash = (Sprite)Flash.GetValue(trivia);
                    flash.Position = new Vector2(-400, 360);
                    Color[] before = GameFixture.Screenshot();
                    flash.Position = new Vector2(200, 360);
                    Color[] during = GameFixture.Screenshot();
                    flash.Position = new Vector2(-400, 360);
                    // Pixels are indexed as row * 1280 + column, so this one is row 360, column
                    // 60.
                    Assert.Equal(before[360 * 1280 + 60], during[360 * 1280 + 60]);
                    Assert.NotEqual(before[620 * 1280 + 300], during[620 * 1280 + 300]);

                    // The round's own pause key opens its page's pause popup, and A resumes.
                    fixture.Press(round == 4 || round == 5 ? Keys.Escape : Keys.Back);
                    MenuTests.RunUntilActive(fixture, "Pause" + page, 5);
                    fixture.Press(Keys.A);
                    fixture.RunUntil(() => Active == trivia && Active.currentScreenState == Screen.ScreenState.Active, 5);

                    // Right answers to the first round + 1 questions, wrong ones after. The fades
                    // between questions are skipped by setting alpha.
                    List<TriviaScreenBase.Question> questions = (List<TriviaScreenBase.Question>)Questions.GetValue(trivia);
                    for (int q = 0; q < 10; q++)
                    {
                        // Questions 0 through round are answered right, so round 2 gets three
                        // right. A wrong answer maps 1 to 2, 2 to 3 and 3 to 1, so it never
                        // matches the right one.
                        int answer = q <= round ? questions[q].correct : questions[q].correct % 3 + 1;
                        Alpha.SetValue(trivia, 1f);
                        // Answers 1, 2 and 3 map to A, B and X.
                        fixture.Press(new[] { Keys.A, Keys.B, Keys.X }[answer - 1]);
                        // The score counts right answers so far: in round 2, q = 0, 1, 2, 3 give
                        // 1, 2, 3, 3.
                        Assert.Equal(Math.Min(q, round) + 1, (int)Score.GetValue(trivia));
                        // A moves on from the answered question.
                        fixture.Press(Keys.A);
                        if (q < 9)
                        {
                            // Alpha goes back to 0 and one frame runs before the next pass forces
                            // it to 1 again.
                            Alpha.SetValue(trivia, 0f);
                            fixture.Frames(1);
                        }
                    }

                    MenuTests.RunUntilActive(fixture, "Stars" + page, 5);
                    // The final score is round + 1 against a seeded 5: round 4 scores 5 and keeps
                    // 5, round 6 scores 7 and raises it to 7.
                    Assert.Equal(Math.Max(5, round + 1), Best(GameManager.data, round));
                    // The best must also reach the stored game loaded for the current player's
                    // gamertag, not only the in-memory SaveData.
                    Assert.Equal(Math.Max(5, round + 1), Best(GameManager.devices.LoadGame("BOBCreation",
                        GameManager.player.Gamertag(GameManager.player.Index)), round));

                    fixture.Press(Keys.A);
                    if (round == 3)
                    {
                        // Back on page 1 in the trial, its popup offers a purchase that unlocks nothing.
                        MenuTests.RunUntilActive(fixture, "Trial", 10);
                        fixture.Press(Keys.X);
                        fixture.Frames(5);
                        // None of these three unlock flags may be set after X is pressed on the
                        // trial popup.
                        Assert.False(GameManager.data.story1Unlocked || GameManager.data.games1Unlocked || GameManager.data.story4Unlocked);
                        fixture.Press(Keys.A);
                    }
                    MenuTests.RunUntilActive(fixture, Pages[page - 1], 10);
                    // The chapters screen type is not named here, so its picZoom field is reached
                    // through dynamic.
                    fixture.RunUntil(() => ((dynamic)Active).picZoom.currState == Camera2D.ZoomStates.normal, 5);
                });
            }
            finally
            {
                // Trial simulation is switched back on whatever its value was before the test.
                Guide.SimulateTrialMode = true;
                BOBGame.trial = wasTrial;
                // A fresh SaveData drops the seeded best and the score this test set.
                GameManager.data = new SaveData();
                GameManager.screens.SwapScreen(Active.myName, "MainMenu");
                fixture.Frames(30);
            }
        }

        [Fact]
        public void EveryRoundReadsTenQuestionsWithARightAnswerFromItsFile()
        {
            // CreateQuestions is called directly on a screen built by Activator, without the menu
            // or the screen's loading.
            MethodInfo create = typeof(TriviaScreenBase).GetMethod("CreateQuestions", Hidden);
            foreach (Type round in Rounds)
            {
                TriviaScreenBase screen = (TriviaScreenBase)Activator.CreateInstance(round);
                create.Invoke(screen, null);
                List<TriviaScreenBase.Question> questions = (List<TriviaScreenBase.Question>)Questions.GetValue(screen);
                Assert.Equal(10, questions.Count);
                foreach (TriviaScreenBase.Question q in questions)
                {
                    Assert.InRange(q.correct, 1, 3);
                    // Neither the "CORRECT" text nor any choice may leak into what the player
                    // sees.
                    Assert.DoesNotContain("CORRECT", q.choice1 + q.choice2 + q.choice3);
                    Assert.StartsWith("Genesis", q.verse);
                }
            }
        }

        /// <summary>
        /// Draws Stars1 as trivia leaves it, with the star outlines left out so the red stars show, and
        /// counts the stars in the row for this run and the row for the best.
        /// </summary>
        [Fact]
        public void TheStarsPopupRatesTriviaScoresAtOneFiveAndEight()
        {
            MenuTests.RunUntilActive(fixture, "MainMenu", 10);
            Sprite overlay = null;
            try
            {
                // Each pair is this run's score and the best, for rows 0 and 1.
                foreach (int[] run in new[] { new[] { 0, 1 }, new[] { 4, 5 }, new[] { 7, 8 } })
                {
                    // The last three arguments are the thresholds the popup rates against, as in
                    // the test's name.
                    GameManager.screens.SwapScreen("MainMenu", "Stars1", run[0], run[1], 1, 5, 8);
                    MenuTests.RunUntilActive(fixture, "Stars1", 5);
                    Screen stars = Active;
                    overlay = (Sprite)stars.GetType().GetField("starOverlay", Hidden).GetValue(stars);
                    // The outline sprite is swapped for a blank texture, so only the filled red
                    // stars show in the screenshot.
                    overlay.LoadContent(GameManager.content, "Misc//Blank");

                    Color[] pixels = GameFixture.Screenshot();

                    for (int row = 0; row < 2; row++)
                    {
                        int count = 0;
                        foreach (int x in new[] { 590, 640, 690 })
                        {
                            // Row 0 is sampled at y = 320 and row 1 at y = 420, at three x
                            // positions, one per star.
                            Color c = pixels[(320 + 100 * row) * 1280 + x];
                            if (c.R > 100 && c.G < 50)
                                count++;
                        }
                        // With thresholds 1, 5 and 8, the pair {4, 5} expects 1 star in row 0 and
                        // 2 stars in row 1, and the pair {7, 8} expects 2 and 3.
                        Assert.Equal(run[row] >= 8 ? 3 : run[row] >= 5 ? 2 : run[row] >= 1 ? 1 : 0, count);
                    }
                }
            }
            finally
            {
                // Only the last Stars1 screen's overlay is restored, and only if the test got far
                // enough to swap it.
                if (overlay != null)
                    overlay.LoadContent(GameManager.content, "Misc//stars");
                GameManager.screens.SwapScreen(Active.myName, "MainMenu");
                MenuTests.RunUntilActive(fixture, "MainMenu", 5);
            }
        }
    }
}
