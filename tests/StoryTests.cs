using System;
using System.Linq;
using System.Reflection;
using Book_of_Biblets;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The main menu book, the chapter pages and the seven stories, driven with keys from the
    /// main menu. Each test leaves the game at the main menu with the book open.
    /// </summary>
    [Collection("Game")]
    public class StoryTests
    {
        private const BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly GameFixture fixture;

        public StoryTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private static Screen Active { get { return GameManager.screens.activeScreen; } }

        private void Press(Keys key, string reaches)
        {
            fixture.Press(key);
            MenuTests.RunUntilActive(fixture, reaches, 10);
        }

        [Fact]
        public void PagesTurnBothWaysAndBLeavesTheBook()
        {
            MenuTests.ChooseOnMainMenu(fixture, 0);
            MenuTests.RunUntilActive(fixture, "FirstChaps", 10);
            Press(Keys.Right, "SecondChaps");
            Press(Keys.Right, "ThirdChaps");
            Press(Keys.B, "SecondChaps");
            Press(Keys.Left, "FirstChaps");
            Press(Keys.B, "MainMenu");
        }

        // Page, entry, story, its last caption and the time that caption peaks, and the flags its end sets.
        public static TheoryData<string, int, string, string, double, string> Stories = new TheoryData<string, int, string, string, double, string>
        {
            { "FirstChaps", 0, "LetThereBeLight", "text20", 74, "games1 story2" },
            { "FirstChaps", 3, "TheBlameGame", "adam4", 130.5, "games2 story3" },
            { "FirstChaps", 6, "WaterLogged", "text36", 129, "games3 story4" },
            { "SecondChaps", 0, "TowerOfBabel", "text8", 26, "games4 story5" },
            { "SecondChaps", 3, "AreWeThereYet", "text22", 77.7, "games5 story6" },
            { "SecondChaps", 6, "EatABirthright", "text10", 33, "games6 story7" },
            { "ThirdChaps", 0, "JacobsLadder", "text10", 45, "games7" },
        };

        [Theory]
        [MemberData(nameof(Stories))]
        public void AStoryPlaysToItsEndThenUnlocksAndSavesTheNextChapter(string page, int entry, string story, string lastCaption, double peak, string unlocks)
        {
            Guide.SimulateTrialMode = false;
            try
            {
                MenuTests.WithoutTheSaveFile(file =>
                {
                    MenuTests.ChooseOnMainMenu(fixture, 0);
                    MenuTests.RunUntilActive(fixture, "FirstChaps", 10);
                    if (page != "FirstChaps")
                        Press(Keys.Right, "SecondChaps");
                    if (page == "ThirdChaps")
                        Press(Keys.Right, "ThirdChaps");
                    ((MenuScreen)Active).selectedEntry = entry;
                    fixture.Press(Keys.A);
                    fixture.RunUntil(() => Active.myName == story && Active.currentScreenState == Screen.ScreenState.Active, 60);
                    Screen screen = Active;
                    Assert.Equal("Load", screen.fromScreen.myName);
                    GameManager.data = new SaveData();

                    // Seek to just before the last caption peaks.
                    Type type = screen.GetType();
                    FieldInfo phase = type.GetField("currPhase"), waiting = type.GetField("waitForResponse", Fields);
                    StoryBoard clock = (StoryBoard)(type.GetField("textAnimation", Fields) ?? type.GetField("text1Animation", Fields)).GetValue(screen);
                    phase.SetValue(screen, Enum.Parse(phase.FieldType, lastCaption));
                    type.GetMethod("SetAllAnimations").Invoke(screen, new object[] { TimeSpan.FromSeconds(peak - 0.5) });
                    type.GetMethod("StartAllAnimation").Invoke(screen, null);

                    // The story stops at the peak and waits for A; A lets it run on to its end.
                    fixture.RunUntil(() => (bool)waiting.GetValue(screen), 2);
                    TimeSpan held = clock.positionInTime;
                    Assert.True(held >= TimeSpan.FromSeconds(peak));
                    fixture.Frames(10);
                    Assert.Equal(held, clock.positionInTime);
                    fixture.Press(Keys.A);
                    Assert.Equal("end", phase.GetValue(screen).ToString());
                    Assert.True(clock.positionInTime > TimeSpan.FromSeconds(peak));

                    fixture.Press(Keys.A);
                    Assert.Equal(page, Active.myName);
                    SaveData saved = GameManager.devices.LoadGame("BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                    foreach (FieldInfo flag in typeof(SaveData).GetFields().Where(f => f.Name.EndsWith("Unlocked")))
                    {
                        bool expected = unlocks.Split(' ').Contains(flag.Name.Replace("Unlocked", ""));
                        Assert.True(expected == (bool)flag.GetValue(GameManager.data), flag.Name);
                        Assert.True(expected == (bool)flag.GetValue(saved), flag.Name + " saved");
                    }

                    // The page zooms back out and lets the story go.
                    FieldInfo leaving = Active.GetType().GetField("unloadScreen", Fields);
                    fixture.RunUntil(() => !(bool)leaving.GetValue(Active), 5);
                    Assert.Null(Active.fromScreen);
                });
            }
            finally
            {
                GameManager.data = new SaveData();
                Guide.SimulateTrialMode = true;
                for (int i = 0; i < 3 && Active.myName.EndsWith("Chaps"); i++)
                {
                    string at = Active.myName;
                    fixture.Press(Keys.B);
                    for (int f = 0; f < 600 && (Active.myName == at || Active.currentScreenState != Screen.ScreenState.Active); f++)
                        fixture.Frames(1);
                }
            }
        }
    }
}
