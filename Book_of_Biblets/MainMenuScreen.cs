/*
 * Runs the main menu as text drawn over an animated book scene. While the book is closed, A or
 * Space on any of four controllers makes that controller the player, requests a storage device and
 * resets the other menu screens. Once no Guide or storage dialog is up, the book opens. With the
 * book open, choosing an entry sets swapping; each active Update then fades the text out, starts a
 * page turn or book close, and swaps to the chosen screen after the scene reports Turned. Update
 * also loads saved settings once and rewrites the unlock flags every frame from the trial state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using XNALibrary;

namespace Book_of_Biblets
{
    public class MainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Alpha multiplier for the menu text, stepped between 0 and 1 by FadeIn and FadeOut.
        /// </summary>
        public float textAlpha;
        public bool hasBeenWarned;

        /// <summary>
        /// Set when the player presses A on the closed book; opening waits until the Guide and
        /// storage dialogs are gone.
        /// </summary>
        private bool bookWaiting;
        private bool showWarning;

        public MainMenuScene scene = new MainMenuScene();
        /// <summary>
        /// Target screen name, or "BookClose" to close the book instead of leaving the menu;
        /// cleared by SwapToScreen.
        /// </summary>
        public string swapTo = "";
        /// <summary>
        /// True from a menu choice until the swap finishes; it blocks further menu input and drives
        /// the fade-out.
        /// </summary>
        public bool swapping = false;

        /// <summary>
        /// Set after the save is loaded, so later Updates don't load it again and replace
        /// GameManager.data.
        /// </summary>
        public bool loaded = false;
        /// <summary>
        /// Marks that the turn or close animation has started, so TurnPage starts it only once and
        /// SwapToScreen waits for it.
        /// </summary>
        public bool pageTurning = false;

        public MainMenuScreen() :
            base()
        {
            currentScreenState = ScreenState.Hidden;

            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);

            // Entry ids 0 to 4 match the cases of the selection switch in HandleInput.
            menuEntries = new List<MenuEntry>();
            menuEntries.Add(new MenuEntry(0, "Play Game"));
            menuEntries.Add(new MenuEntry(1, "Options"));
            menuEntries.Add(new MenuEntry(2, "Credits"));
            menuEntries.Add(new MenuEntry(3, "Other Games"));
            menuEntries.Add(new MenuEntry(4, "Exit Game"));
        }

        public override void SwappedHandler()
        {
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Rows sit 75 pixels apart from y 210, so entry 4 is at y 510. Draw uses the same
                // formula, so the hit areas line up with the text.
                menuEntries[i].Position = new Vector2(787, 210 + 75 * i);
                menuEntries[i].CalculateCollisionArea(GameManager.gameText["MenuText"]);
            }

            // Control prompts follow the book state: Select when it is open, Quit Game and
            // Continue when it is closed.
            if (scene.BookIsOpen())
                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Select",
                    new Vector2(0, 630), new Vector2(160, 630)));
            else
            {
                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Quit Game",
                    new Vector2(0, 630), new Vector2(160, 630)), 
                    new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                    new Vector2(0, 600), new Vector2(160, 600)));
            }

            base.SwappedHandler();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            scene.LoadContent();
            base.LoadContent();
        }

        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            if (!swapping)
            {
                // Exit is allowed only on the closed book; with the book open, Start and Escape do
                // nothing here.
                for (int i = 0; i < 4; i++)
                {
                    if (GameManager.input.KeyPressed(Keys.Escape) || GameManager.input.ButtonPressed((PlayerIndex)i, Buttons.Start))
                        if (!scene.BookIsOpen())
                            GameManager.game.Exit();
                }

                if (!scene.BookIsOpen())
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // The first controller index, checked from 0 to 3, that presses A becomes
                        // the player; break skips the rest.
                        if (GameManager.input.KeyPressed(Keys.Space) || GameManager.input.ButtonPressed((PlayerIndex)i, Buttons.A))
                        {                        
                            GameManager.player.Index = (PlayerIndex)i;
                            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Select",
                                new Vector2(0, 630), new Vector2(160, 630)));

                            // The storage chooser opens only if no device has been picked yet.
                            if (!GameManager.devices.HasSelectedStorageDevice())
                                GameManager.devices.ShowStorageDevice(GameManager.player.Index);
                            showWarning = true;
                            bookWaiting = true;
                            BOBGame.trial = Guide.IsTrialMode;
                            
                            // Resets the menu and the screens reached from it each time the book
                            // is opened from closed.
                            GameManager.screens.ResetScreen("MainMenu");
                            GameManager.screens.ResetScreen("FirstChaps");
                            GameManager.screens.ResetScreen("SecondChaps");
                            GameManager.screens.ResetScreen("ThirdChaps");
                            GameManager.screens.ResetScreen("Options");
                            GameManager.screens.ResetScreen("Other Games");
                            break;
                        }
                    }
                }

                // Opening waits while the Guide is visible or a storage operation is pending, so
                // the book opens only after the storage dialog is gone.
                if (!Guide.IsVisible && !GameManager.devices.OperationPending)
                {
                    if (bookWaiting)
                    {
                        scene.OpenBook();
                        bookWaiting = false;
                    }
                }

                // Selection responds to the chosen player's A or to Space, and only while the book
                // is open.
                if ((GameManager.input.KeyPressed(Keys.Space) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && scene.BookIsOpen())
                {
                    switch (selectedEntry)
                    {
                        case (0):
                            {
                                swapping = true;
                                swapTo = "FirstChaps";
                                break;
                            }
                        case (1):
                            {
                                swapping = true;
                                swapTo = "Options";
                                break;
                            }
                        case (2):
                            {
                                swapping = true;
                                swapTo = "Credits";
                                break;
                            }
                        case (3):
                            {
                                swapping = true;
                                swapTo = "Other Games";
                                break;
                            }
                        // Exit Game closes the book rather than quitting; quitting needs Start or
                        // Escape on the closed book.
                        case (4):
                            {
                                swapping = true;
                                swapTo = "BookClose";
                                break;
                            }
                    }
                    
                }
            }

            // Mouse hover overrides the controller selection on every call.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (menuEntries[i].MouseOver(new Vector2(Mouse.GetState().X, Mouse.GetState().Y)))
                    selectedEntry = i;
            }

            base.HandleInput();
        }

        /// <summary>
        /// Message box callback. Button 0 opens the storage chooser, and button 1 opens sign-in
        /// with one pane and offline profiles allowed. A dismissed box returns null and does
        /// nothing. Each branch waits for the Guide to hide first, since the Guide shows one dialog
        /// at a time.
        /// </summary>
        private void MessageBoxEnd(IAsyncResult result)
        {
            int? ret = Guide.EndShowMessageBox(result);
            if (ret == 0)
            {
                while (Guide.IsVisible) { }
                GameManager.devices.ShowStorageDevice();
            }
            if (ret == 1)
            {
                while (Guide.IsVisible) { }
                try
                {
                    Guide.ShowSignIn(1, false);
                }
                catch { }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Trial mode unlocks story 3 and game 3 and locks story 1. The load below may swap in
            // a new data object, so these flags are applied again after it.
            if (Guide.IsTrialMode)
            {
                GameManager.data.story3Unlocked = true;
                GameManager.data.games3Unlocked = true;
                GameManager.data.story1Unlocked = false;
            }
            else
            {
                GameManager.data.story1Unlocked = true;
            }

            if (!Guide.IsTrialMode)
            {
                // Loads once a storage device is chosen and the player's gamertag is available;
                // GameManager.data is replaced as a whole.
                if (GameManager.devices.HasSelectedStorageDevice() && loaded == false)
                    if (GameManager.player.Gamertag(GameManager.player.Index) != null)
                    {
                        GameManager.data = GameManager.devices.LoadGame("BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                        loaded = true;

                        // The saved music and sound toggles become volumes of 1 or 0.
                        if (GameManager.data.music)
                        {
                            GameManager.data.music = true;
                            GameManager.audio.SongVolume(1.0f);
                        }
                        else
                        {
                            GameManager.data.music = false;
                            GameManager.audio.SongVolume(0.0f);
                        }

                        if (GameManager.data.sound)
                        {
                            GameManager.data.sound = true;
                            GameManager.audio.SoundVolumeAll("Default",1.0f);
                        }
                        else
                        {
                            GameManager.data.sound = false;
                            GameManager.audio.SoundVolumeAll("Default", 0.0f);
                        }
                    }
            }
            // Runs after the load so the loaded unlock flags are overwritten; the full version
            // unlocks every game and story.
            if (Guide.IsTrialMode)
            {
                GameManager.data.story3Unlocked = true;
                GameManager.data.games3Unlocked = true;
            }
            else
            {
                GameManager.data.games1Unlocked = true;
                GameManager.data.games2Unlocked = true;
                GameManager.data.games3Unlocked = true;
                GameManager.data.games4Unlocked = true;
                GameManager.data.games5Unlocked = true;
                GameManager.data.games6Unlocked = true;
                GameManager.data.games7Unlocked = true;
                GameManager.data.story1Unlocked = true;
                GameManager.data.story2Unlocked = true;
                GameManager.data.story3Unlocked = true;
                GameManager.data.story4Unlocked = true;
                GameManager.data.story5Unlocked = true;
                GameManager.data.story6Unlocked = true;
                GameManager.data.story7Unlocked = true;
            }
            

            // On each active frame, FadeIn and FadeOut exclude each other through swapping.
            // TurnPage acts once the fade-out reaches 0, and SwapToScreen waits for the animation
            // to finish.
            if (currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();
                TurnPage();
                SwapToScreen();
            }

            scene.Update(gameTime);

            HandleMenuInput(GameManager.player.Index);
            HandleInput();

            base.Update(gameTime);
        }

        public void FadeIn()
        {
            if (scene.BookIsOpen() && !swapping)
            {
                // At 0.05 per update the text goes from 0 to 1 in about 20 updates; the clamp
                // absorbs float overshoot.
                if (textAlpha < 1)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1;
            }
        }

        public void FadeOut()
        {
            if (swapping)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                    textAlpha = 0;
            }
        }

        public void TurnPage()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            // Starting from full alpha, steps of 0.05 bring the text to 0 in about 20 updates
            // before the turn begins.
            if (swapping && textAlpha <= 0)
            {
                if (!pageTurning)
                {
                    // Closing restores the closed-book prompts that SwappedHandler shows.
                    if (swapTo == "BookClose")
                    {
                        (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Quit Game",
                                new Vector2(0, 630), new Vector2(160, 630)),
                                new SlideInControl(SlideInControl.ButtonType.a, "Continue",
                                new Vector2(0, 600), new Vector2(160, 600)));
                        scene.CloseBook();
                    }
                    else
                        scene.Turn();

                    pageTurning = true;
                }
            }
        }

        public void SwapToScreen()
        {
            // Turned reports that the scene animation finished. For BookClose no swap happens, and
            // the menu stays with the book closed.
            if (scene.Turned() && pageTurning)
            {
                if (swapTo != "BookClose")
                    GameManager.screens.SwapScreen("MainMenu", swapTo);

                swapTo = "";
                swapping = false;
                pageTurning = false;
                // Clearing this state lets FadeIn bring the text back once the book is open again.
                textAlpha = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // SpriteBatch.End leaves its own blend and depth states set, so opaque blending and
            // default depth testing are restored before the scene draws.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            scene.Draw(spriteBatch);
            
            // Alpha blending lets textAlpha fade the entries; the selected entry is brown and the
            // others black.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i == selectedEntry)
                {
                    GameManager.gameText["MenuText"].Draw(menuEntries[i].EntryText, new Vector2(787, 210 + 75 * i),
                                                                                              Color.Brown * textAlpha);
                }
                else
                {
                    GameManager.gameText["MenuText"].Draw(menuEntries[i].EntryText, new Vector2(787, 210 + 75 * i),
                                                                                              Color.Black * textAlpha);
                }
            }

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        public override void Reset()
        {
            // Returns the highlight to Play Game.
            selectedEntry = 0;
            base.Reset();
        }
    }
}
