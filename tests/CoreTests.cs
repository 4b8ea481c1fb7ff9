/*
 * Drives the running game through the shared fixture: reaching the main menu, Space opening the
 * book, swapping screens with data, and a purchase unlocking everything. Each test first waits for
 * the main menu. Tests that change screens or save data restore them in finally blocks, since one
 * game serves every class in the collection.
 */
using System;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// Shares one GameFixture, and so one game and its statics, with the other classes in this
    /// collection.
    /// </summary>
    [Collection("Game")]
    public class CoreTests
    {
        private readonly GameFixture fixture;

        public CoreTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private void ToMainMenu()
        {
            // Waits up to 10 s for the main menu to be active with its transition finished.
            fixture.RunUntil(() => GameManager.screens.activeScreen.myName == "MainMenu"
                && GameManager.screens.activeScreen.currentScreenState == Screen.ScreenState.Active, 10);
        }

        [Fact]
        public void TheIntroHandsOverToTheMainMenuAndSpaceOpensTheBook()
        {
            ToMainMenu();
            MainMenuScreen menu = (MainMenuScreen)GameManager.screens.activeScreen;
            // A book left open by an earlier test is closed first, with 90 frames for the close to
            // finish, so Space has something to open.
            if (menu.scene.BookIsOpen())
            {
                menu.scene.CloseBook();
                fixture.Frames(90);
            }

            // Space opens the book for the keyboard's player one, whoever played before.
            GameManager.player.Index = PlayerIndex.Three;
            fixture.Press(Keys.Space);
            fixture.RunUntil(() => menu.scene.BookIsOpen(), 5);
            Assert.Equal(PlayerIndex.One, GameManager.player.Index);

            // A pressed key is seen on one frame only.
            int selected = menu.selectedEntry;
            fixture.Press(Keys.Down);
            // One Down moves the selection exactly one entry, wrapping from the last to 0.
            Assert.Equal((selected + 1) % menu.menuEntries.Count, menu.selectedEntry);
        }

        [Fact]
        public void ASwapWithDataReachesTheNewScreen()
        {
            ToMainMenu();
            try
            {
                // The five numbers after the two screen names arrive, in order, as the new
                // screen's DataPassed.
                GameManager.screens.SwapScreen("MainMenu", "Stars2", 120, 100, 1, 5, 8);

                Screen stars = GameManager.screens.activeScreen;
                Assert.Equal("Stars2", stars.myName);
                Assert.Equal(new object[] { 120, 100, 1, 5, 8 }, stars.DataPassed);
                Assert.Equal("MainMenu", stars.fromScreen.myName);
                Assert.Equal("MainMenu", stars.covering.myName);

                // A swap without data keeps what the screen was given before.
                GameManager.screens.SwapScreen("Stars2", "MainMenu");
                GameManager.screens.SwapScreen("MainMenu", "Stars2");
                Assert.Equal(5, GameManager.screens.activeScreen.DataPassed.Count);
            }
            finally
            {
                // Whichever screen the test stopped on, the game returns to the main menu for the
                // next test.
                GameManager.screens.SwapScreen(GameManager.screens.activeScreen.myName, "MainMenu");
                fixture.Frames(30);
            }
        }

        [Fact]
        public void APurchaseUnlocksEveryStoryAndGame()
        {
            ToMainMenu();
            GameManager.data = new SaveData();
            BOBGame.trial = true;
            try
            {
                // While the Guide still simulates the trial, DetectPurchase unlocks nothing.
                fixture.Game.DetectPurchase();
                Assert.False(GameManager.data.story1Unlocked);

                // Turning trial simulation off counts as a purchase: the trial flag clears and all
                // seven stories and seven games unlock.
                Guide.SimulateTrialMode = false;
                fixture.Game.DetectPurchase();
                Assert.False(BOBGame.trial);
                Assert.True(GameManager.data.story1Unlocked && GameManager.data.story2Unlocked && GameManager.data.story3Unlocked
                    && GameManager.data.story4Unlocked && GameManager.data.story5Unlocked && GameManager.data.story6Unlocked
                    && GameManager.data.story7Unlocked && GameManager.data.games1Unlocked && GameManager.data.games2Unlocked
                    && GameManager.data.games3Unlocked && GameManager.data.games4Unlocked && GameManager.data.games5Unlocked
                    && GameManager.data.games6Unlocked && GameManager.data.games7Unlocked);
            }
            finally
            {
                // Puts the trial simulation and save data back for the other tests.
                Guide.SimulateTrialMode = true;
                GameManager.data = new SaveData();
            }
        }
    }
}
