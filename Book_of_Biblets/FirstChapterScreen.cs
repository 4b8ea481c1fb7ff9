/*
 * Drives the first chapter page of a book-style menu: nine entries in three groups of story,
 * trivia and minigame, with a picture, star rating and lock overlay for the selected entry drawn
 * on the facing page. Choosing an unlocked entry zooms the camera into that picture, and when the
 * zoom-in completes, a loading screen replaces this one and builds the chosen game screen. When
 * this screen is swapped back in after such a zoom, it zooms back out, and when that zoom-out
 * completes it unloads and removes the screen it returned from. Right, left or B instead fade the
 * text to zero, turn the book page through the scene, and swap to the next chapter or the main
 * menu once the turn reports finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Menu entry indices double as indices into pics and as the case numbers of every switch
    /// below, so entry order, picture order and the unlock checks must stay aligned.
    /// </summary>
    public class FirstChapterScreen : MenuScreen
    {        
        /// <summary>
        /// Animated book whose page turns are started by TurnPage and TurnBack and polled through
        /// Turned() in SwapToScreen; it is updated every frame even when this screen is not active.
        /// </summary>
        public PlayGameScene scene = new PlayGameScene();
        public Screen swapScreen;

        /// <summary>
        /// Name of the screen to swap to or load next; empty while idle. HandleInput sets it, and
        /// SwapToScreen, scene_pageTurned and the zoom-in completion read it.
        /// </summary>
        public string swapTo = "";

        /// <summary>
        /// swapping marks a forward turn to the next chapter and swappingBack a turn back to the
        /// main menu; either one blocks input, stops the fade-in and drives the fade-out.
        /// </summary>
        public bool swapping = false;
        public bool swappingBack = false;

        /// <summary>
        /// Opacity multiplier for all menu text, pictures, stars and locks, stepped by 0.05 per
        /// active update between 0 and 1; a page turn only starts once it reaches 0.
        /// </summary>
        public float textAlpha;

        /// <summary>
        /// Set once the scene has been told to turn, so TurnPage and TurnBack start each animation
        /// only once and SwapToScreen knows a turn is underway.
        /// </summary>
        public bool pageTurning = false;
        public bool turningBack = false;

        /// <summary>
        /// The camera's view transform is applied to both the book scene and the sprite batch, so
        /// zooming enlarges the page and its text together. It rests centred on (640, 360) at zoom
        /// 1, the same point and level that the zoom-out in SwappedHandler returns to.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1f, 0f);
        /// <summary>
        /// zooming stays true from the A press until SwappedHandler, so the zoom-in completion
        /// knows to load the game and the later zoom-out completion does not.
        /// </summary>
        public bool zooming = false;
        public bool zoomingOut = false;
        /// <summary>
        /// One picture per menu entry, read as pics[selectedEntry] in Draw; it must hold as many
        /// items as menuEntries or that index goes out of range.
        /// </summary>
        public List<Sprite> pics = new List<Sprite>();

        public Sprite locked = new Sprite("LeftPage//lock");
        public Sprite star = new Sprite("Misc//yellow star");

        /// <summary>
        /// Set by SwappedHandler when returning from a game, so that the next zoom completion, the
        /// zoom-out, unloads the screen that was left.
        /// </summary>
        bool unloadScreen = false;

        /// <summary>
        /// Starts hidden with one-third-second transitions each way. Entries, pictures and event
        /// handlers are set up here, while their content is loaded later in LoadContent.
        /// </summary>
        public FirstChapterScreen()
            : base()
        {
             this.currentScreenState = ScreenState.Hidden;

            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);

            this.selectedEntry = 0;
            
            // Entries come in three chapters of story, trivia and minigame; entries 0, 3 and 6 are
            // the story titles that Draw lays out in the larger font.
            menuEntries = new List<MenuEntry>();
            menuEntries.Add(new MenuEntry(0, "Let There Be Light"));
            menuEntries.Add(new MenuEntry(1, "Trivia"));
            menuEntries.Add(new MenuEntry(2, "Catch a Falling Star"));
            menuEntries.Add(new MenuEntry(3, "The Blame Game"));
            menuEntries.Add(new MenuEntry(4, "Trivia"));
            menuEntries.Add(new MenuEntry(5, "Apples to Oranges"));
            menuEntries.Add(new MenuEntry(6, "Water-Logged"));
            menuEntries.Add(new MenuEntry(7, "Trivia"));
            menuEntries.Add(new MenuEntry(8, "Peace by Piece"));

            // Both zoom directions raise this event; picZoom_zoomCompleted tells them apart
            // through zooming and unloadScreen.
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);

            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);

            // Pictures are added in menu order: story image, shared trivia page, then game image
            // for each chapter.
            pics.Add(new Sprite("LeftPage//creation"));
            pics.Add(new Sprite("LeftPage//trivia left page")); 
            pics.Add(new Sprite("LeftPage//Creation game"));

            pics.Add(new Sprite("LeftPage//garden"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//garden game"));

            pics.Add(new Sprite("LeftPage//Noah"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//Noah game"));

            // The lock is mirrored and shrunk to 40 percent before it is drawn over the selected
            // picture.
            locked.Effect = SpriteEffects.FlipHorizontally;
            locked.Scale = new Vector2(0.4f);
        }

        /// <summary>
        /// Handles the scene's page-turn event: a backward turn always goes to the main menu, a
        /// forward one to the screen named in swapTo.
        /// </summary>
        void scene_pageTurned(object sender, bool goBack)
        {
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }

        /// <summary>
        /// Runs after each camera zoom finishes. The unload branch handles the zoom-out that
        /// follows a return from a game; the zooming branch handles the zoom-in and hands control
        /// to a loading screen.
        /// </summary>
        void picZoom_zoomCompleted(object sender, float zoomLevel)
        {
            if (unloadScreen)
            {
                // In trial mode, a completion at or below zoom 1 also swaps this screen for the
                // "Trial" screen before the unload continues.
                if (Guide.IsTrialMode && picZoom.zoom <= 1f)
                    GameManager.screens.SwapScreen(myName, "Trial");

                // When the screen that was left is a popup, the screen beneath it is the one
                // unloaded.
                Screen screenToUnload;
                if (fromScreen.IsPopup)
                    screenToUnload = fromScreen.Covering;
                else
                    screenToUnload = fromScreen;

                screenToUnload.UnloadContent();

                // If the screen to unload is itself a popup, it is unloaded but not removed, and
                // unloadScreen and fromScreen stay set, so the next zoom completion runs this
                // branch again.
                if (screenToUnload.IsPopup)
                    return;

                // Clearing the swap references and the flag ends the return sequence, so later
                // zoom completions skip this branch.
                GameManager.screens.RemoveScreen(screenToUnload.myName);
                toScreen = null;
                fromScreen = null;
                unloadScreen = false;
            }

            // At zoom-in completion this screen is replaced by a loading screen, which then builds
            // a fresh instance of the chosen game under the name in swapTo. Story entries 0, 3 and
            // 6 use the "Load" screen and all others use "LoadGame". The case numbers must match
            // the menu order set in the constructor.
            if (zooming)
            {
                switch (selectedEntry)
                {
                    case 0:
                        GameManager.screens.SwapReplace(myName, "Load", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new LetThereBeLightScreen());
                        break;
                    case 1:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen1());
                        break;
                    case 2:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new CatchAFallingStarScreen());
                        break;
                    case 3:
                        GameManager.screens.SwapReplace(myName, "Load", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new TheBlameGameScreen());
                        break;
                    case 4:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen2());
                        break;
                    case 5:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new ApplesToOranges());
                        break;
                    case 6:
                        GameManager.screens.SwapReplace(myName, "Load", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new WaterLoggedScreen());
                        break;
                    case 7:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen3());
                        break;
                    case 8:
                        GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                        GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new PieceByPeaceScreen());
                        break;
                }
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads every picture, the star and lock sprites and the book scene before the base class
        /// content; Draw uses all of them.
        /// </summary>
        public override void LoadContent()
        {
            for (int i = 0; i < pics.Count; i++)
                pics[i].LoadContent(GameManager.content);

            star.LoadContent(GameManager.content);
            locked.LoadContent(GameManager.content);

            scene.LoadContent();

            base.LoadContent();
        }

        /// <summary>
        /// Reads page-turn, back and select input, then updates the selection from the mouse
        /// position. Update calls it every frame, so the guards below keep it inert while the
        /// screen is inactive or animating.
        /// </summary>
        public override void HandleInput()
        {
            if (this.currentScreenState != ScreenState.Active)
                return;

            // A running zoom, page turn or camera animation blocks input, so a second action
            // cannot start mid-transition.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;

            // Right starts a forward turn to the next chapter; left and B both start a backward
            // turn to the main menu. They only set flags, and Update performs the fade and turn on
            // later frames.
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadRight) || GameManager.input.KeyPressed(Keys.Right))
            {
                swapping = true;
                swapTo = "SecondChaps";
            }

            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft) || GameManager.input.KeyPressed(Keys.Left))
            {
                swappingBack = true;
                swapTo = "MainMenu";
            }

            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B) || GameManager.input.KeyPressed(Keys.B))
            {
                swappingBack = true;
                swapTo = "MainMenu";
            }

            // Checked again so that a turn started by the keys above on this same frame keeps the
            // select press below from also starting a zoom.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;

            // Each case first checks the unlock flag for its entry and, when it is locked, plays a
            // buzzer and changes no state. Entries 1 and 2 share games1Unlocked, 4 and 5 share
            // games2Unlocked, and 7 and 8 share games3Unlocked, the same pairing DrawLocks uses,
            // so both must change together.
            if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && !swapping && !zooming)
            {
                switch (selectedEntry)
                {
                    case 0:
                        if (!GameManager.data.story1Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        // An unlocked choice zooms toward the left-page picture over two seconds
                        // and records the target name; the load itself waits for the zoom
                        // completion.
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "LetThereBeLight";
                        break;

                    case 1:
                        if (!GameManager.data.games1Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        GameManager.screens.AddScreen("Trivia1", new TriviaScreen1());
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "Trivia1";
                        break;

                    case 2:
                        if (!GameManager.data.games1Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "CatchAFallingStar";
                        break;

                    case 3:
                        if (!GameManager.data.story2Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "TheBlameGame";
                        break;

                    case 4:
                        if (!GameManager.data.games2Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "Trivia2";
                        break;

                    case 5:
                        if (!GameManager.data.games2Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "ApplesToOranges"; 
                        break;

                    case 6:
                        if (!GameManager.data.story3Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "WaterLogged";
                        break;

                    case 7:
                        if (!GameManager.data.games3Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "Trivia3";
                        break;

                    case 8:
                        if (!GameManager.data.games3Unlocked)
                        {
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                        zooming = true;
                        picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                        swapTo = "PeacebyPiece";
                        break;
                }
            }

            // Hovering the mouse over an entry selects it, and where areas overlap the last
            // matching entry wins. The collision areas come from the previous Draw, so they follow
            // the last frame's layout.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (menuEntries[i].MouseOver(new Vector2(Mouse.GetState().X, Mouse.GetState().Y)))
                    selectedEntry = i;
            }

            base.HandleInput();
        }

        /// <summary>
        /// After a return from a game, this clears zooming, zooms back out to the resting view and
        /// arms unloadScreen, so that the zoom-out completion unloads the game screen. It also
        /// slides in the Select, Back and Navigate hints.
        /// </summary>
        public override void SwappedHandler()
        {
            if (zooming)
            {
                zooming = false;
                picZoom.ZoomInto(new Vector2(640, 360), 1f, TimeSpan.FromSeconds(2));
                unloadScreen = true;
            }

            (GameManager.game as BOBGame).ChangeControls(
                new SlideInControl[]
                {
                    new SlideInControl(SlideInControl.ButtonType.a, "Select", new Vector2(0, 570), new Vector2(160, 570)),
                    new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0, 600), new Vector2(160, 600)),
                    new SlideInControl(SlideInControl.ButtonType.dpad, "Navigate", new Vector2(0, 630), new Vector2(160, 630))
                });
            // In trial mode the selection is forced to entry 6 each time this runs.
            if (Guide.IsTrialMode)
            {
                selectedEntry = 6;
            }
            
            base.SwappedHandler();
        }

        /// <summary>
        /// Fading, page turns and the swap step only run while active, but the camera and book
        /// scene keep animating in every state, so a zoom started before a swap can still complete
        /// and raise its event.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();

                // FadeOut runs before TurnPage and TurnBack, so a turn can start on the same frame
                // the text reaches zero.
                TurnPage();
                TurnBack();

                SwapToScreen();
            }

            picZoom.UpdateCamera(gameTime);

            scene.Update(gameTime);

            // Menu navigation is suspended during turns and zooms; HandleInput carries its own
            // guards and is called regardless.
            if (!swapping && !swappingBack && !zooming)
                HandleMenuInput(GameManager.player.Index);

            HandleInput();

            base.Update(gameTime);
        }

        /// <summary>
        /// Starts the backward page turn once a back request has faded the text fully out;
        /// turningBack keeps it from being started again on later frames.
        /// </summary>
        public void TurnBack()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);

            if (swappingBack)
            {
                if (textAlpha <= 0f)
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
        /// Starts the forward page turn once a next-chapter request has faded the text fully out;
        /// pageTurning keeps it from being started again on later frames.
        /// </summary>
        public void TurnPage()
        {
            System.Diagnostics.Debug.WriteLine(textAlpha);

            if (swapping)
            {
                if (textAlpha <= 0f)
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
        /// Raises the text opacity by 0.05 per call whenever no turn is pending. From 0 it takes
        /// about twenty calls to reach 1, and any overshoot above 1 is clamped back to 1 on the
        /// next call.
        /// </summary>
        public void FadeIn()
        {
            if (!swapping && !swappingBack)
            {
                if (textAlpha < 1)
                    textAlpha += 0.05f;
                else
                    textAlpha = 1f;
            }
        }

        /// <summary>
        /// Lowers the opacity by 0.05 per call while a turn is pending; once it is at or below zero
        /// it is pinned to exactly 0, which is the value TurnPage and TurnBack wait for.
        /// </summary>
        public void FadeOut()
        {
            if (swapping)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0f;
                }
            }

            if (swappingBack)
            {
                if (textAlpha > 0)
                    textAlpha -= 0.05f;
                else
                {
                    textAlpha = 0f;
                }
            }
        }

        /// <summary>
        /// Finishes a turn once the scene reports it done: swaps to swapTo unless it is
        /// "BookClose", then clears every turn flag and the target. Opacity is reset to 0, so the
        /// text fades in again when this screen next becomes active.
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
                textAlpha = 0f;
            }
        }

        /// <summary>
        /// Draws the book scene, then the menu text, stars, picture and lock in one sprite batch,
        /// all through the camera view so they zoom together. Menu positions and collision areas
        /// are recomputed here each frame, and HandleInput's mouse check depends on them.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // The scene is drawn with opaque blending and the default depth-stencil state; the
            // SpriteBatch.Begin that follows sets its own alpha blending.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            scene.Draw(spriteBatch, picZoom.view);

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, picZoom.view);
            // totalHeight accumulates each entry's vertical offset below y = 200: half the
            // previous entry's height, plus half its own, plus a gap of 15. The first entry has no
            // previous entry and a gap of -10, so with a measured height of 40 it lands at 200 +
            // 20 - 10 = 210.
            float prevHalfHeight = 0f;
            float halfHeight = 0f;
            float space = -10f;
            float totalHeight = 0f;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // The previous entry is measured with the Chapters font even when it was drawn
                // with the Trivia font.
                if (i > 0)
                {
                    prevHalfHeight = ((GameManager.gameText["Chapters"].Measure(menuEntries[i - 1].EntryText).Y / 2));
                    space = 15f;
                }

                halfHeight = (GameManager.gameText["Chapters"].Measure(menuEntries[i].EntryText).Y / 2);
                totalHeight += prevHalfHeight + halfHeight + space;

                // Entries 0, 3 and 6 are story titles drawn at x 670 in the Chapters font at 0.777
                // scale; the selected one is brown and the rest black, all scaled by textAlpha.
                // Continuing the example with heights of 40, entry 2 at 266 puts entry 3 at 266 +
                // 20 + 20 + 15 = 321.
                if (i % 3 == 0)
                {
                    if (i == this.selectedEntry)
                    {
                        menuEntries[i].Position = new Vector2(670, 200 + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Chapters"]);
                        GameManager.gameText["Chapters"].CurrentJustification = XNALibrary.Text.Justification.Center;
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText,
                        new Vector2(670, 200 + totalHeight), new Vector2(.777f), Color.Brown * textAlpha, 0f, XNALibrary.Text.Justification.Center);
                    }
                    else
                    {
                        menuEntries[i].Position = new Vector2(670, 200 + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Chapters"]);
                        GameManager.gameText["Chapters"].CurrentJustification = XNALibrary.Text.Justification.Center;
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText,
                            new Vector2(670, 200 + totalHeight), new Vector2(.777f), Color.Black * textAlpha, 0f, XNALibrary.Text.Justification.Center);
                    }
                }
                else
                {
                    // Non-story rows undo the full step added above and replace it with a tighter
                    // one. It uses half the previous height, plus a quarter of their own height,
                    // minus 2, and drops the gap. With heights of 40, row 1 sits at 210 + 20 + 10 -
                    // 2 = 238, so the trivia and minigame lines hug their story title.
                    totalHeight -= prevHalfHeight + halfHeight + space;

                    halfHeight /= 2;
                    totalHeight += prevHalfHeight + halfHeight - 2;

                    // Sub-entries sit 20 units right of the titles, at x 690, in the smaller
                    // Trivia font at 0.70 scale, and their hit areas are measured with that same
                    // font.
                    if (i == this.selectedEntry)
                    {
                        menuEntries[i].Position = new Vector2(690, 200 + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Trivia"]);
                        GameManager.gameText["Trivia"].CurrentJustification = XNALibrary.Text.Justification.Center;
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText,
                        new Vector2(690, 200 + totalHeight), new Vector2(.70f), Color.Brown * textAlpha, 0f, XNALibrary.Text.Justification.Center);
                    }
                    else
                    {
                        menuEntries[i].Position = new Vector2(690, 200 + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Trivia"]);
                        GameManager.gameText["Trivia"].CurrentJustification = XNALibrary.Text.Justification.Center;
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText,
                        new Vector2(690, 200 + totalHeight), new Vector2(.70f), Color.Black * textAlpha, 0f, XNALibrary.Text.Justification.Center);
                    }
                }
            }

            // Stars and lock share the text fade; the picture itself is drawn at 77.7 percent of
            // textAlpha.
            DrawStars(spriteBatch);
            pics[selectedEntry].Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha * .777f);
            DrawLocks(spriteBatch);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        /// <summary>
        /// Draws up to three red stars below the picture for the selected game entry; story entries
        /// 0, 3 and 6 have no case and show none. A stored value of zero draws no star. Trivia
        /// scores earn a second star at 5 and a third at 8, so a score of 6 shows two.
        /// </summary>
        private void DrawStars(SpriteBatch spriteBatch)
        {
            switch (selectedEntry)
            {
                case 1:
                    if (GameManager.data.trivia1 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia1 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.trivia1 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;

                // The stars-caught count scores upward: 150 earns a second star and 300 a third.
                case 2:
                    if (GameManager.data.starsCaught != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.starsCaught >= 150)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.starsCaught >= 300)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;

                case 4:
                    if (GameManager.data.trivia2 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia2 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.trivia2 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;

                // The move count scores downward: any nonzero total earns one star, under 150 two,
                // and under 120 three, so 130 moves shows two stars.
                case 5:
                    if (GameManager.data.applesMoves != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.applesMoves < 150)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.applesMoves < 120)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;

                case 7:
                    if (GameManager.data.trivia3 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia3 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.trivia3 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;

                // The time scores downward like the move count: under 140 earns a second star and
                // under 120 a third.
                case 8:
                    if (GameManager.data.jigsawTime != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.jigsawTime < 140)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);

                        if (GameManager.data.jigsawTime < 120)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
            }
        }

        /// <summary>
        /// Overlays the lock on the selected picture when that entry's unlock flag is clear, using
        /// the same flag for each entry as the select checks in HandleInput.
        /// </summary>
        private void DrawLocks(SpriteBatch spriteBatch)
        {
            switch (selectedEntry)
            {
                case 0:
                    if (!GameManager.data.story1Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 1:
                    if (!GameManager.data.games1Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 2:
                    if (!GameManager.data.games1Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 3:
                    if (!GameManager.data.story2Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 4:
                    if (!GameManager.data.games2Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 5:
                    if (!GameManager.data.games2Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 6:
                    if (!GameManager.data.story3Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 7:
                    if (!GameManager.data.games3Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 8:
                    if (!GameManager.data.games3Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
            }
        }

        /// <summary>
        /// Returns the selection to the first entry before the base reset runs.
        /// </summary>
        public override void Reset()
        {
            selectedEntry = 0;
            base.Reset();
        }
    }
}
