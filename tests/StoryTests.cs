using System;
using System.Linq;
using System.Reflection;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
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

        /// <summary>
        /// Opens the story from its chapter page entry in the full version, with the player's save
        /// file put back afterwards, and seeks it to the caption, the given seconds before its peak;
        /// ends on the main menu.
        /// </summary>
        private void PlayStory(string page, int entry, string story, string caption, double seconds, Action<Screen, StoryBoard> play)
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

                    Type type = screen.GetType();
                    FieldInfo phase = type.GetField("currPhase");
                    phase.SetValue(screen, Enum.Parse(phase.FieldType, caption));
                    type.GetMethod("SetAllAnimations").Invoke(screen, new object[] { TimeSpan.FromSeconds(seconds) });
                    type.GetMethod("StartAllAnimation").Invoke(screen, null);
                    play(screen, (StoryBoard)(type.GetField("textAnimation", Fields) ?? type.GetField("text1Animation", Fields)).GetValue(screen));
                });
            }
            finally
            {
                GameManager.data = new SaveData();
                Guide.SimulateTrialMode = true;
                if (Active.myName == story)
                {
                    GameManager.screens.SwapScreen(story, page);
                    fixture.RunUntil(() => Active.currentScreenState == Screen.ScreenState.Active
                        && ((dynamic)Active).picZoom.currState == Camera2D.ZoomStates.normal, 5);
                }
                for (int i = 0; i < 3 && Active.myName.EndsWith("Chaps"); i++)
                {
                    string at = Active.myName;
                    fixture.Press(Keys.B);
                    for (int f = 0; f < 600 && (Active.myName == at || Active.currentScreenState != Screen.ScreenState.Active); f++)
                        fixture.Frames(1);
                }
            }
        }

        [Theory]
        [MemberData(nameof(Stories))]
        public void AStoryPlaysToItsEndThenUnlocksAndSavesTheNextChapter(string page, int entry, string story, string lastCaption, double peak, string unlocks)
        {
            // From just before the last caption peaks.
            PlayStory(page, entry, story, lastCaption, peak - 0.5, (screen, clock) =>
            {
                FieldInfo phase = screen.GetType().GetField("currPhase"), waiting = screen.GetType().GetField("waitForResponse", Fields);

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

        /// <summary>
        /// The Biblets' chatter in The Tower of Babel starts at 18 s and runs on, into the sixth
        /// caption.
        /// </summary>
        [Fact]
        public void TheTowerOfBabelsBibletsChatterFromEighteenSeconds()
        {
            PlayStory("SecondChaps", 0, "TowerOfBabel", "text6", 17.5, (screen, clock) =>
            {
                while (clock.positionInTime < TimeSpan.FromSeconds(18.1))
                    fixture.Step();
                Assert.True(GameManager.audio.IsSoundPlaying("Bablet Biblets"));
            });
        }

        /// <summary>
        /// A Biblet raises and lowers its hand with no one listening for it, and what it is given
        /// to hold stays where its hand is.
        /// </summary>
        [Fact]
        public void ABibletsHandRaisesLowersAndCarriesWhatItHolds()
        {
            Biblet biblet = new Biblet("EatABirthright//Esau", "Misc//green eye", new Vector2(640, 400));
            biblet.LoadContent(GameManager.content);
            GameTime frame = new GameTime(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1 / 60.0));
            biblet.RaiseHand(false);
            for (int i = 0; i < 12; i++)
                biblet.Update(frame);
            biblet.LowerHand(false);
            for (int i = 0; i < 12; i++)
                biblet.Update(frame);
            Assert.Equal(Biblet.Activities.nothing, biblet.currActivity);

            biblet.SetObjectInHand("EatABirthright//stew", new Vector2(10, 0), Vector2.One, SpriteEffects.None, true);
            GameManager.spriteBatch.Begin();
            biblet.Draw(GameManager.spriteBatch);
            GameManager.spriteBatch.End();
            biblet.Update(frame);
            Biblet.ObjectInHand held = (Biblet.ObjectInHand)typeof(Biblet).GetField("objInLeftHand", Fields).GetValue(biblet);
            Vector2 expected = biblet.LeftHandPosition + Vector2.Transform(new Vector2(10, 0), Matrix.CreateRotationZ(biblet.LeftHandRotation));
            Assert.Equal(expected.X, held.obj.Position.X, 3);
            Assert.Equal(expected.Y, held.obj.Position.Y, 3);
        }
    }
}
