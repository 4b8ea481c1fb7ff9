/*
 * Tests the main menu's entries by pressing keys in the running game, then checks screens,
 * settings, audio volumes and the save file. ChooseOnMainMenu walks from the main menu to an
 * entry, and RunUntilActive waits for a screen to finish coming in. WithoutTheSaveFile moves the
 * player's save aside so a test can see a new one written. Each test ends back on the main menu.
 */
using System;
using System.IO;
using System.Reflection;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The main menu's own jobs: options, credits, other games, the popups and quitting.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        private readonly GameFixture fixture;

        public MenuTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        internal static Screen Active { get { return GameManager.screens.activeScreen; } }

        /// <summary>
        /// Runs frames until the named screen is active and done transitioning, failing after the
        /// given seconds.
        /// </summary>
        internal static void RunUntilActive(GameFixture fixture, string name, double seconds)
        {
            fixture.RunUntil(() => Active.myName == name && Active.currentScreenState == Screen.ScreenState.Active, seconds);
        }

        /// <summary>
        /// From the main menu with the book open, moves to the entry with the arrow keys and selects it.
        /// </summary>
        internal static MainMenuScreen ChooseOnMainMenu(GameFixture fixture, int entry)
        {
            // The pointer selects entries it hovers over, so it is moved off them.
            Mouse.SetPosition(0, 0);
            // Entries count from 0; the tests use 1 for Options, 2 Credits, 3 Other Games and 4
            // Exit Game.
            RunUntilActive(fixture, "MainMenu", 10);
            MainMenuScreen menu = (MainMenuScreen)Active;
            if (!menu.scene.BookIsOpen())
                fixture.Press(Keys.Space);
            // Keys are pressed only once the book is open and its text fully faded in.
            fixture.RunUntil(() => menu.scene.BookIsOpen() && menu.textAlpha >= 1, 5);
            while (menu.selectedEntry != entry)
                fixture.Press(Keys.Up);
            fixture.Press(Keys.Space);
            return menu;
        }

        /// <summary>
        /// Runs a part that saves, with this player's save file taken away first and put back after.
        /// </summary>
        internal static void WithoutTheSaveFile(Action<string> body)
        {
            // The save lives under the user's application data folder, created if absent, in a
            // folder named for the player's gamertag, or "none" when there is none.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                Environment.SpecialFolderOption.Create), "BookOfBiblets",
                GameManager.player.Gamertag(GameManager.player.Index) ?? "none", "BOBCreation");
            // A null here means no save existed, so the finally block removes any file the body
            // writes instead of restoring one.
            byte[] old = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                // Deleting first means a file present afterwards proves the body wrote it.
                if (old != null)
                    File.Delete(file);
                body(file);
            }
            finally
            {
                if (old != null)
                    File.WriteAllBytes(file, old);
                else if (File.Exists(file))
                    File.Delete(file);
            }
        }

        private static float Volume(string category)
        {
            // Reads the volume last set on the category from private fields of AudioManager and
            // AudioCategory; the first entry of _volume holds it.
            AudioEngine engine = (AudioEngine)typeof(AudioManager).GetField("engine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameManager.audio);
            return ((float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine.GetCategory(category)))[0];
        }

        [Fact]
        public void OptionsToggleEachTheirOwnSettingAndBSavesAndGoesBack()
        {
            ChooseOnMainMenu(fixture, 1);
            RunUntilActive(fixture, "Options", 10);
            OptionsScreen options = (OptionsScreen)Active;
            while (options.selectedEntry != 0)
                fixture.Press(Keys.Up);

            Func<bool[]> settings = () => new[] { GameManager.data.music, GameManager.data.sound, GameManager.data.narration };
            string[] labels = { "Music: ", "Sound: ", "Narration: " };
            bool[] before = settings();
            // For setting i, press 1 expects only that setting flipped, and press 2 expects all
            // back at their start. For example, with i = 1, Sound flips and flips back while Music
            // and Narration stay.
            for (int i = 0; i < 3; i++)
            {
                // Each press flips only the selected setting; a second press flips it back.
                for (int press = 1; press <= 2; press++)
                {
                    fixture.Press(Keys.A);
                    bool[] now = settings();
                    for (int j = 0; j < 3; j++)
                        Assert.Equal(before[j] ^ (j == i && press == 1), now[j]);
                    Assert.Equal(labels[i] + (now[i] ? "On" : "Off"), options.menuEntries[i].EntryText);
                    // Music and sound are checked against their categories, Music and Default.
                    // Each is at full volume when on and silent when off.
                    if (i < 2)
                        Assert.Equal(now[i] ? 1f : 0f, Volume(i == 0 ? "Music" : "Default"));
                }
                fixture.Press(Keys.Down);
            }

            WithoutTheSaveFile(file =>
            {
                // B saves before going back, so the deleted save file is written again.
                fixture.Press(Keys.B);
                RunUntilActive(fixture, "MainMenu", 10);
                Assert.True(File.Exists(file));
            });
        }

        [Fact]
        public void CreditsScrollAndBGoesBack()
        {
            ChooseOnMainMenu(fixture, 2);
            RunUntilActive(fixture, "Credits", 10);
            CreditsScreen credits = (CreditsScreen)Active;
            // The credits move up the screen: Y shrinks within 10 frames.
            float top = credits.credits.Position.Y;
            fixture.Frames(10);
            Assert.True(credits.credits.Position.Y < top);

            fixture.Press(Keys.B);
            RunUntilActive(fixture, "MainMenu", 10);
        }

        [Fact]
        public void OtherGamesBrowseAndBGoesBack()
        {
            ChooseOnMainMenu(fixture, 3);
            RunUntilActive(fixture, "Other Games", 10);
            ExtrasScreen extras = (ExtrasScreen)Active;
            fixture.Press(Keys.Down);
            Assert.Equal(1, extras.selectedEntry);

            fixture.Press(Keys.B);
            RunUntilActive(fixture, "MainMenu", 10);
        }

        /// <summary>
        /// Leaves the book closed on the main menu. The exit is cancelled so the shared game runs on.
        /// </summary>
        [Fact]
        public void ExitGameClosesTheBookAndEscapeThenQuits()
        {
            MainMenuScreen menu = ChooseOnMainMenu(fixture, 4);
            // Exit Game closes the book but stays on the main menu; the wait also covers the
            // menu's swap finishing.
            fixture.RunUntil(() => !menu.scene.BookIsOpen() && !menu.swapping, 10);
            Assert.Equal("MainMenu", Active.myName);

            bool exiting = false;
            // Escape on the closed-book menu asks the game to exit. This handler records that and
            // cancels, and is removed in finally so no later exit is cancelled.
            EventHandler<ExitingEventArgs> cancel = (sender, e) => { exiting = true; e.Cancel = true; };
            fixture.Game.Exiting += cancel;
            try
            {
                fixture.Press(Keys.Escape);
                Assert.True(exiting);
            }
            finally
            {
                fixture.Game.Exiting -= cancel;
            }
        }

        /// <summary>
        /// Each pause and instructions popup, opened over the main menu: A goes back to the screen it
        /// covers, Back leaves to its chapter page.
        /// </summary>
        [Fact]
        public void PopupsResumeWithAAndLeaveToTheirChapterPage()
        {
            // Each row pairs a popup with the chapter page its Back key leads to.
            string[,] popups =
            {
                { "Pause1", "FirstChaps" }, { "Pause2", "SecondChaps" }, { "Pause3", "ThirdChaps" },
                { "CAFSInstruct", "FirstChaps" }, { "AtOInstruct", "FirstChaps" }, { "PbPInstruct", "FirstChaps" },
                { "TSiFInstruct", "SecondChaps" }, { "TOOWInstruct", "SecondChaps" }, { "EsauInstruct", "SecondChaps" },
                { "JLInstruct", "ThirdChaps" }
            };
            RunUntilActive(fixture, "MainMenu", 10);
            for (int i = 0; i < popups.GetLength(0); i++)
            {
                foreach (Keys key in new[] { Keys.A, Keys.Back })
                {
                    GameManager.screens.SwapScreen("MainMenu", popups[i, 0]);
                    RunUntilActive(fixture, popups[i, 0], 5);
                    fixture.Press(key);
                    Assert.Equal(key == Keys.A ? "MainMenu" : popups[i, 1], Active.myName);
                }
                // Back left the chapter page active, so it is replaced by the main menu before the
                // next popup.
                GameManager.screens.SwapReplace(popups[i, 1], "MainMenu");
            }
            RunUntilActive(fixture, "MainMenu", 5);
        }
    }
}
