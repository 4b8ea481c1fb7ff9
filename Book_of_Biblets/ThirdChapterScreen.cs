/*
 * Third chapter's page in the book menu. It lists a story, a trivia quiz and a minigame, shows the
 * selected entry's picture with a lock or earned stars, and starts the chosen activity. Choosing
 * an unlocked entry zooms the camera into the picture over two seconds; when the zoom completes, a
 * loading screen replaces this one and builds the activity. Returning zooms back out, and that
 * zoom's completion unloads the screen the player left. Going back fades the text, turns the page
 * through PlayGameScene, then swaps to the second chapter, with the zooming and swappingBack flags
 * blocking input meanwhile.
 */
namespace Book_of_Biblets
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using XNALibrary;

    /// <summary>
    /// Chapter menu with three entries: story (0), trivia (1) and minigame (2). selectedEntry
    /// indexes both menuEntries and pics, so both lists must stay the same length and order.
    /// </summary>
    public class ThirdChapterScreen : XNALibrary.MenuScreen
    {
        /// <summary>
        /// Draws the book and runs page turns, raising pageTurned and reporting Turned() for
        /// SwapToScreen.
        /// </summary>
        public PlayGameScene scene = new PlayGameScene();
        public Screen swapScreen;

        /// <summary>
        /// Destination screen name: either the chapter to turn back to, or the name under which the
        /// loading screen registers the chosen activity.
        /// </summary>
        public string swapTo = "";
        public bool swapping = false;
        public bool swappingBack = false;
        /// <summary>
        /// Shared fade for text, pictures, stars and locks; it steps by 0.05 per update between 0
        /// and 1.
        /// </summary>
        public float textAlpha;

        public bool pageTurning = false;
        public bool turningBack = false;

        /// <summary>
        /// Camera centred on the 1280x720 screen at zoom 1. Its view transforms both the book scene
        /// and all sprites, so zooming enlarges the whole page.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1, 0);
        public bool zooming = false;
        public List<Sprite> pics = new List<Sprite>();
        public Sprite locked = new Sprite("LeftPage//lock");
        public Sprite star = new Sprite("Misc//yellow star");
        public Sprite comingSoon = new Sprite("Misc//book screeny");
        /// <summary>
        /// Set when returning from an activity; tells the next zoomCompleted to unload the screen
        /// that was left.
        /// </summary>
        private bool unloadScreen = false;

        public ThirdChapterScreen()
        {
            currentScreenState = ScreenState.TransitionOn;

            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);

            selectedEntry = 0;

            menuEntries = new List<MenuEntry>();
            menuEntries.Add(new MenuEntry(0, "I Have A Dream"));
            menuEntries.Add(new MenuEntry(1, "Trivia"));
            menuEntries.Add(new MenuEntry(2, "Stairway to Heaven"));

            // Both zoom directions raise zoomCompleted; zooming and unloadScreen decide what the
            // handler does.
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);

            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);

            comingSoon.Scale = new Vector2(0.4f);

            pics.Add(new Sprite("LeftPage//Jacob's ladder"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//Jacob ladder game"));
            // The lock is mirrored horizontally and drawn at 0.4 scale over the picture slot.
            locked.Effect = SpriteEffects.FlipHorizontally;
            locked.Scale = new Vector2(0.4f);
        }

        void scene_pageTurned(object sender, bool goBack)
        {
            // A back turn goes to the main menu; any other finished turn goes to swapTo.
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }
        void picZoom_zoomCompleted(object sender, float zoomLevel)
        {
            if (unloadScreen)
            {
                Screen screenToUnload;

                // A popup such as a pause screen leaves the screen it covers loaded beneath it, so
                // that covered screen is the one to unload. Otherwise the screen that swapped here
                // is unloaded.
                if (fromScreen.IsPopup)
                    screenToUnload = fromScreen.Covering;
                else
                    screenToUnload = fromScreen;

                screenToUnload.UnloadContent();

                // Every pick in the zooming branch below builds a new screen instance, so the
                // removed one is not needed again.
                GameManager.screens.RemoveScreen(screenToUnload.myName);

                // Clearing both references ends this return. Later zoom completions unload nothing
                // until SwappedHandler sets unloadScreen again.
                toScreen = null;
                fromScreen = null;

                unloadScreen = false;
            }
            // Only the zoom-in leaves zooming set. SwappedHandler clears it before zooming out, so
            // the return trip skips this branch.
            if (zooming)
            {
                // Each case hands a loading screen a new screen to build and register under
                // swapTo. Entry 0 uses "Load" for the story; 1 and 2 use "LoadGame" for the quiz
                // and minigame.
                switch (selectedEntry)
                {
                    case 0:
                        GameManager.screens.SwapReplace(myName, "Load", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new JacobsLadderScreen());
                        break;
                    case 1:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen7());
                        break;
                    case 2:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new JacobsLadderGameScreen());
                        break;
                }
            }
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        public override void LoadContent()
        {
            for (int i = 0; i < pics.Count; i++)
                pics[i].LoadContent(GameManager.content);

            comingSoon.LoadContent(GameManager.content);
            star.LoadContent(GameManager.content);
            locked.LoadContent(GameManager.content);
            scene.LoadContent();
            base.LoadContent();
        }
        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;

            // Nothing is accepted while a zoom, back turn or page turn is running or the camera is
            // not at rest.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;
            
            #region TurnPage
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft)
                || GameManager.input.KeyPressed(Keys.Left))
            {
                // Left and B both start the same fade and turn back to the second chapter.
                swappingBack = true;
                swapTo = "SecondChaps";
            }
            #endregion
            #region Back
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B)
                ||  GameManager.input.KeyPressed(Keys.B))
            {
                swappingBack = true;
                swapTo = "SecondChaps";
            }
            #endregion

            // Repeated after the back checks: if left or B was pressed this update, swappingBack
            // is now set, so an A press in the same update is ignored.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;

            if ((GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                && !swapping && !zooming)
            {
                // Entry 0 needs the story unlock, and entries 1 and 2 need the games unlock; a
                // locked entry only plays the buzzer. An unlocked entry zooms toward (460, 360),
                // near the picture drawn at (462, 363), to 5.26315 over two seconds. It also
                // records the name the activity will be registered under.
                switch (selectedEntry)
                {
                    case 0:
                        if (GameManager.data.story7Unlocked)
                        {
                            zooming = true;
                            picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                            swapTo = "JacobsLadder";
                        }
                        else
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                        break;
                    case 1:
                        if (GameManager.data.games7Unlocked)
                        {
                            zooming = true;
                            picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                            swapTo = "Trivia7";
                        }
                        else
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                        break;
                    case 2:
                        if (GameManager.data.games7Unlocked)
                        {
                            zooming = true;
                            picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                            swapTo = "Jacobs";
                        }
                        else
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                        break;
                }
            }

            base.HandleInput();
        }

        public override void SwappedHandler()
        {
            // Still being in zooming means the player is returning from an activity. The camera
            // zooms back out to 1 over two seconds, and unloadScreen marks the left screen for
            // removal when that zoom completes.
            if (zooming)
            {
                zooming = false;
                picZoom.ZoomInto(new Vector2(640, 360), 1f, TimeSpan.FromSeconds(2));
                unloadScreen = true;
            }
            (GameManager.game as BOBGame).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Select", new Vector2(0, 570), new Vector2(160, 570)),
                new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0, 600), new Vector2(160, 600)),
                new SlideInControl(SlideInControl.ButtonType.dpad, "Navigate", new Vector2(0, 630), new Vector2(160, 630)));

            base.SwappedHandler();
        }

        public override void Update(GameTime gameTime)
        {
            // Fades and turns advance only while active. FadeOut runs before TurnPage and
            // TurnBack, so they can see textAlpha reach 0 in the same update, and SwapToScreen
            // runs last to catch a finished turn.
            if (currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();

                TurnPage();
                TurnBack();

                SwapToScreen();
            }
            // The camera and scene update in every state, so a zoom or turn keeps animating during
            // screen transitions.
            picZoom.UpdateCamera(gameTime);
            scene.Update(gameTime);

            // HandleMenuInput moves selectedEntry only when no turn or zoom is under way.
            if (!swapping && !swappingBack && !zooming)
                HandleMenuInput(GameManager.player.Index);

            HandleInput();
            base.Update(gameTime);
        }
        /// <summary>
        /// Once fading has brought textAlpha to 0, starts the scene's back turn only once.
        /// turningBack blocks repeats until SwapToScreen clears it.
        /// </summary>
        public void TurnBack()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            if (swappingBack)
            {
                if (textAlpha <= 0)
                {
                    if (!turningBack)
                    {
                        scene.TurnBack();
                        turningBack = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same as TurnBack for a forward turn, guarded by pageTurning.
        /// </summary>
        public void TurnPage()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);
            if (swapping)
            {
                if (textAlpha <= 0)
                {
                    if (!pageTurning)
                    {
                        scene.Turn();
                        pageTurning = true;
                    }
                }
            }
        }
        /// <summary>
        /// Raises textAlpha by 0.05 per update while no turn is pending, clamping at 1; from 0 it
        /// takes about 20 updates to reach full opacity.
        /// </summary>
        public void FadeIn()
        {
            if (!swapping && !swappingBack)
            {
                if (textAlpha < 1)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1;
            }
        }
        /// <summary>
        /// Either turn direction lowers textAlpha by 0.05 per update. A step that goes past 0 is
        /// set to exactly 0 on the next update.
        /// </summary>
        public void FadeOut()
        {
            if (swapping)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0;
                }
            }
            if (swappingBack)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0;
                }
            }
        }
        /// <summary>
        /// Once the scene reports the turn is done, swaps to swapTo unless it is "BookClose". It
        /// then resets every turn flag and leaves textAlpha at 0, so FadeIn starts from nothing.
        /// </summary>
        public void SwapToScreen()
        {
            if (scene.Turned() && (pageTurning || turningBack))
            {
                if (swapTo != "BookClose")
                    GameManager.screens.SwapScreen(myName, swapTo);

                swapTo = "";
                swapping = false;
                swappingBack = false;
                pageTurning = false;
                turningBack = false;
                textAlpha = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Opaque, depth-tested state is set for the book scene. The sprite batch that follows
            // sets alpha blending itself.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            // Draw our backgrounds
            scene.Draw(spriteBatch, picZoom.view);

            // picZoom.view is passed so text and sprites zoom together with the book.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, picZoom.view);

            float prevHalfHeight = 0;
            float halfHeight = 0;
            float amountBetween = -10;
            float yPosition = 0;

            // Each entry sits below the previous one by half of each height plus a gap; the first
            // uses -10. Entries whose index is not a multiple of 3 (here 1 and 2) use the smaller
            // Trivia style: their step is undone and redone with a quarter of their height and a
            // -2 gap. With every measured height 40, entry 0 is at 10, entry 1 at 10 + 20 + 10 - 2
            // = 38, and entry 2 at 66, each drawn 200 lower.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i > 0)
                {
                    // Heights are measured with the Chapters style for every entry, even those
                    // drawn with Trivia.
                    prevHalfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i - 1].EntryText).Y / 2;
                    amountBetween = 15f;
                }

                halfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i].EntryText).Y / 2;
                yPosition += prevHalfHeight + halfHeight + amountBetween;

                if (i % 3 == 0)
                {
                    // The selected entry is brown and the others black, all scaled by the fade.
                    if (i == selectedEntry)
                    {
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 200 + yPosition), new Vector2(0.777f), Color.Brown * textAlpha, 0, XNALibrary.Text.Justification.Center);
                    }
                    else
                    {
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 200 + yPosition), new Vector2(0.777f), Color.Black * textAlpha, 0, XNALibrary.Text.Justification.Center);
                    }
                }
                else
                {
                    yPosition -= prevHalfHeight + halfHeight + amountBetween;

                    halfHeight /= 2;

                    yPosition += prevHalfHeight + halfHeight - 2;

                    if (i == selectedEntry)
                    {
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText, new Vector2(690, 200 + yPosition), new Vector2(0.7f), Color.Brown * textAlpha, 0, XNALibrary.Text.Justification.Center);
                    }
                    else
                    {
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText, new Vector2(690, 200 + yPosition), new Vector2(0.7f), Color.Black * textAlpha, 0, XNALibrary.Text.Justification.Center);
                    }
                }
            }

            comingSoon.Draw(spriteBatch, new Vector2(777, 432), Color.White * textAlpha);

            DrawStars(spriteBatch);

            // Drawn before DrawLocks so the lock lands on top of the picture.
            pics[selectedEntry].Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha * 0.777f);

            DrawLocks(spriteBatch);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }
        /// <summary>
        /// For trivia, any nonzero score shows one star, 5 or more two and 8 or more three; for
        /// example, 6 shows two. The minigame score maps 1, 2 and 3 to that many stars, and the
        /// story entry shows none.
        /// </summary>
        private void DrawStars(SpriteBatch spriteBatch)
        {
            switch (selectedEntry)
            {
                case 1:
                    if (GameManager.data.trivia7 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia7 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia7 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 2:
                    if (GameManager.data.JacobsScore != 0)
                    {
                        if (GameManager.data.JacobsScore >= 1)
                            star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.JacobsScore >= 2)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.JacobsScore >= 3)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
            }
        }
        /// <summary>
        /// Uses the same unlock flags as HandleInput, so an entry that shows a lock is one that
        /// buzzes when chosen.
        /// </summary>
        private void DrawLocks(SpriteBatch spriteBatch)
        {
            switch (selectedEntry)
            {
                case 0:
                    if (!GameManager.data.story7Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 1:
                    if (!GameManager.data.games7Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 2:
                    if (!GameManager.data.games7Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
            }
        }

        public override void Reset()
        {
            // Selection returns to the story entry.
            selectedEntry = 0;
            base.Reset();
        }
    }
}
