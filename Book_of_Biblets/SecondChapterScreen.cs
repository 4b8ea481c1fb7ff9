/*
 * Shows the second chapter listing of a book menu. It has nine entries in three groups of a story,
 * a trivia quiz and a game. Each entry has a left-page picture, a lock when its unlock flag in
 * GameManager.data is off, and up to three stars from a saved score. Pressing left, right or B
 * fades the text out, turns the page through the PlayGameScene and swaps to "FirstChaps" or
 * "ThirdChaps" once the turn is done. Pressing A on an unlocked entry zooms the camera into the
 * picture, and the zoom-completed handler hands the matching new screen to a loading screen. When
 * this screen is swapped back in, SwappedHandler zooms out, and once that zoom ends the screen
 * left behind is unloaded and removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Lays out and draws its own entries every frame. It relies on the MenuScreen base for
    /// selectedEntry, menuEntries, HandleMenuInput and the fromScreen and toScreen fields used
    /// after a zoom-out.
    /// </summary>
    public class SecondChapterScreen : MenuScreen
    {
        /// <summary>
        /// Variable to store the screen that's being transitioned to from the update
        /// </summary>
        public Screen swapScreen;
        /// <summary>
        /// The scene that contains the page object to use to turn to the next chapter listing
        /// </summary>
        public PlayGameScene scene = new PlayGameScene();
        /// <summary>
        /// String representation of the screen to swap to
        /// </summary>
        public string swapTo = "";
        /// <summary>
        /// Opacity from 0 to 1 that multiplies every text, star, picture and lock colour in Draw.
        /// It starts at 0 so the entries fade in, and it must fall to 0 before a page turn begins.
        /// </summary>
        public float textAlpha;
        /// <summary>
        /// Set by right or D-pad right to go forward. While it is set, FadeOut runs, FadeIn stops
        /// and menu navigation is frozen, until SwapToScreen clears it after the turn.
        /// </summary>
        public bool swapping = false;
        /// <summary>
        /// Same role as swapping, but for left, D-pad left or B, which turn the page back.
        /// </summary>
        public bool swappingBack = false;
        /// <summary>
        /// Makes scene.Turn run once per forward swap, and tells SwapToScreen that this screen is
        /// waiting on a turn it started.
        /// </summary>
        public bool pageTurning = false;
        /// <summary>
        /// Same guard for scene.TurnBack on a backward swap.
        /// </summary>
        public bool turningBack = false;
        /// <summary>
        /// The view transform of this camera is applied to the scene and to every sprite in Draw,
        /// so zooming it enlarges the whole page. The values 640, 360 at zoom 1 are the resting
        /// view that SwappedHandler returns to.
        /// </summary>
        public Camera2D picZoom = new Camera2D(new Vector2(640, 360), 1f, 0f);
        /// <summary>
        /// True from an accepted A press until SwappedHandler runs on return. While it is true,
        /// input is blocked and a finished zoom starts loading the chosen screen.
        /// </summary>
        public bool zooming = false;
        /// <summary>
        /// Holds one picture per menu entry, in the same order, because Draw indexes it with
        /// selectedEntry.
        /// </summary>
        public List<Sprite> pics = new List<Sprite>();
        public Sprite locked = new Sprite("LeftPage//lock");
        public Sprite star = new Sprite("Misc//yellow star");
        /// <summary>
        /// Set by SwappedHandler so that the next finished zoom, which is the zoom-out, unloads and
        /// removes the screen this one came back from.
        /// </summary>
        bool unloadScreen = false;


        public SecondChapterScreen()
        {
            currentScreenState = ScreenState.TransitionOn;
            transitionOnTime = TimeSpan.FromSeconds(0.333);
            transitionOffTime = TimeSpan.FromSeconds(0.333);

            // Selection starts on the first story entry; Reset returns it here too.
            selectedEntry = 0;

            //Create the menu entries
            menuEntries = new List<MenuEntry>();
            // Entry ids run 0 to 8 in groups of three: a story, a trivia quiz and a game. Draw
            // styles entries 0, 3 and 6 as headings and the rest as sub-entries, and HandleInput,
            // DrawLocks and DrawStars switch on these same indices.
            menuEntries.Add(new MenuEntry(0, "The Sky's the Limit"));
            menuEntries.Add(new MenuEntry(1, "Trivia"));
            menuEntries.Add(new MenuEntry(2, "The Sky is Falling"));
            menuEntries.Add(new MenuEntry(3, "Are We There Yet"));
            menuEntries.Add(new MenuEntry(4, "Trivia"));
            menuEntries.Add(new MenuEntry(5, "There's Only One Way"));
            // The embedded newline makes this entry two lines tall, and Draw's measured heights
            // push the entries below it down to match.
            menuEntries.Add(new MenuEntry(6, "I'm So Hungry I \nCould Eat a Birthright"));
            menuEntries.Add(new MenuEntry(7, "Trivia"));
            menuEntries.Add(new MenuEntry(8, "Keep Your Fire Burning"));

            // Both handlers drive screen changes. The zoom handler loads a chosen game and cleans
            // up after a return; the page handler swaps screens after a turn.
            picZoom.zoomCompleted += new cam2DZoomCompleted(picZoom_zoomCompleted);
            scene.pageTurned += new PageTurnedHandler(scene_pageTurned);

            // Pictures are added in entry order. The three trivia entries share one image path,
            // but each gets its own Sprite.
            pics.Add(new Sprite("LeftPage//Tower"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//Tower game"));
            pics.Add(new Sprite("LeftPage//Abram"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//Abram game"));
            pics.Add(new Sprite("LeftPage//Jacob and Esau"));
            pics.Add(new Sprite("LeftPage//trivia left page"));
            pics.Add(new Sprite("LeftPage//Jacob and Esau game"));

            // The lock is mirrored and shrunk to 40% before DrawLocks places it over the picture.
            locked.Effect = SpriteEffects.FlipHorizontally;
            locked.Scale = new Vector2(.4f);
        }

        /// <summary>
        /// Called when the page object has finished turning
        /// </summary>
        private void scene_pageTurned(object sender, bool goBack)
        {
            // goBack comes from the scene. A backward turn goes to "MainMenu" whatever swapTo
            // holds, and a forward turn goes to the name in swapTo at that moment.
            if (goBack)
                GameManager.screens.SwapScreen(myName, "MainMenu");
            else
                GameManager.screens.SwapScreen(myName, swapTo);
        }
        /// <summary>
        /// Called when the camera finishes a zoom, in or out
        /// </summary>
        private void picZoom_zoomCompleted(object sender, float zoomLevel)
        {
            // Runs after the zoom-out that SwappedHandler starts. The screen this one was swapped
            // back from is unloaded and removed; when that screen is a popup, the screen it covers
            // is removed instead. Clearing fromScreen, toScreen and the flag keeps a later zoom
            // from repeating this.
            if (unloadScreen)
            {
                if (fromScreen.IsPopup)
                    fromScreen.Covering.UnloadContent();
                else
                    fromScreen.UnloadContent();

                if (fromScreen.IsPopup)
                    GameManager.screens.RemoveScreen(fromScreen.Covering.myName);
                else
                    GameManager.screens.RemoveScreen(fromScreen.myName);

                toScreen = null;
                fromScreen = null;
                unloadScreen = false;
            }
            // if the camera was zooming in, load the loading screen and the new screen
            if (zooming)
            {
                // Reached only after an A-press zoom-in, because SwappedHandler clears zooming
                // before it starts the zoom-out.
                GameManager.screens.SwapReplace(myName, "Load", 1);
                // Each case puts a loading screen in place of this one and has it build the
                // matching new screen under the name in swapTo. Story entries 0, 3 and 6 use
                // "Load" and the other six use "LoadGame". These cases must stay in step with the
                // swapTo names set in HandleInput.
                switch (selectedEntry)
                {
                    case 0:
                        {
                            GameManager.screens.SwapReplace(myName, "Load", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new TowerOfBabelScreen());
                            break;
                        }
                    case 1:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen4());
                            break;
                        }
                    case 2:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new SoundsGreekToMeScreen());
                            break;
                        }
                    case 3:
                        {
                            GameManager.screens.SwapReplace(myName, "Load", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new AreWeThereYetScreen());
                            break;
                        }
                    case 4:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen5());
                            break;
                        }
                    case 5:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new AbramsJourneyScreen());
                            break;
                        }
                    case 6:
                        {
                            GameManager.screens.SwapReplace(myName, "Load", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("Load", swapTo, new EatABirthrightScreen());
                            break;
                        }
                    case 7:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new TriviaScreen6());
                            break;
                        }
                    case 8:
                        {
                            GameManager.screens.SwapReplace(myName, "LoadGame", 1);
                            GameManager.screens.LoadingScreen_BeginLoad("LoadGame", swapTo, new EsauGameScreen());
                            break;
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

            // Every picture, the star and the lock load from the shared content manager, then the
            // page scene, and only then the base class content.
            for (int i = 0; i < pics.Count; i++)
                pics[i].LoadContent(GameManager.content);

            star.LoadContent(GameManager.content);
            locked.LoadContent(GameManager.content);
            scene.LoadContent();

            base.LoadContent();
        }

        public override void HandleInput()
        {

            // Input is ignored while the screen is transitioning on or off.
            if (currentScreenState != ScreenState.Active)
                return;

            // No new command is taken while a fade, page turn or zoom is under way or the camera
            // is still moving.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;

            // If right and left are both pressed in one frame, both flags get set and swapTo ends
            // as "FirstChaps", because the later test wins.
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadRight) ||
                GameManager.input.KeyPressed(Keys.Right))
            {
                swapping = true;
                swapTo = "ThirdChaps";
            }
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.DPadLeft) ||
                GameManager.input.KeyPressed(Keys.Left))
            {
                swappingBack = true;
                swapTo = "FirstChaps";
            }

            // B acts exactly like left and turns back to the first chapter listing.
            if (GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.B) ||
                GameManager.input.KeyPressed(Keys.B))
            {
                swappingBack = true;
                swapTo = "FirstChaps";
            }

            // This second check drops an A press made in the same frame as a page-turn press, so
            // only the turn happens. It also skips base.HandleInput whenever anything has started
            // moving.
            if (zooming || swapping || swappingBack || picZoom.currState != Camera2D.ZoomStates.normal)
                return;

            if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) &&
                !swapping && !zooming)
            {
                // Each case checks the unlock flag for its group, the same flag DrawLocks uses. A
                // locked entry plays a buzzer; an unlocked one zooms toward 460, 360 over 2
                // seconds and stores the target screen name in swapTo for picZoom_zoomCompleted.
                // Entries 1 and 2 share games4Unlocked, 4 and 5 share games5Unlocked, and 7 and 8
                // share games6Unlocked.
                switch (selectedEntry)
                {
                    case 0:
                        if (GameManager.data.story4Unlocked)
                        {
                            zooming = true;
                            // When this zoom completes, picZoom_zoomCompleted sees zooming set and
                            // starts the load for this entry.
                            picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                            swapTo = "TowerOfBabel";
                        }
                        else
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                        break;
                    case 1:
                        if (GameManager.data.games4Unlocked)
                        {
                            zooming = true;
                            picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                            swapTo = "Trivia4";
                        }
                        else
                            GameManager.audio.PlaySound("Wrong Answer Buzzer");
                        break;

                    case 2:
                        {
                            if (GameManager.data.games4Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "GreekToMe";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 3:
                        {
                            if (GameManager.data.story5Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "AreWeThereYet";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 4:
                        {
                            if (GameManager.data.games5Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "Trivia5";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 5:
                        {
                            if (GameManager.data.games5Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "Abrams";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 6:
                        {
                            if (GameManager.data.story6Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "EatABirthright";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 7:
                        {
                            if (GameManager.data.games6Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "Trivia6";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                    case 8:
                        {
                            if (GameManager.data.games6Unlocked)
                            {
                                zooming = true;
                                picZoom.ZoomInto(new Vector2(460, 360), 5.26315f, TimeSpan.FromSeconds(2));
                                swapTo = "Esau";
                            }
                            else
                                GameManager.audio.PlaySound("Wrong Answer Buzzer");
                            break;
                        }
                }


            }

            // Reached only when no transition or zoom was started this frame.
            base.HandleInput();
        }

        public override void SwappedHandler()
        {
            // All sounds are stopped as soon as this screen is swapped in.
            GameManager.audio.StopAllSounds(true);

            // reset the camera if we have returned to this screen from one that we zoomed into
            if (zooming)
            {
                // Clearing zooming first means the zoom-out's completion runs only the unload
                // branch of picZoom_zoomCompleted and does not start a new load. unloadScreen
                // tells that branch to remove the screen just left.
                zooming = false;
                picZoom.ZoomInto(new Vector2(640, 360), 1f, TimeSpan.FromSeconds(2));
                unloadScreen = true;
            }

            //change the type of controls that appear at the bottom of the screen
            ((BOBGame)GameManager.game).ChangeControls(new SlideInControl[]{
              new SlideInControl(SlideInControl.ButtonType.a, "Select", new Vector2(0,570f), new Vector2(160,570f)),
              new SlideInControl(SlideInControl.ButtonType.b, "Back", new Vector2(0,600), new Vector2(160,600)),
              new SlideInControl(SlideInControl.ButtonType.dpad, "Navigate", new Vector2(0,630), new Vector2(160,630))});

            base.SwappedHandler();
        }

        public override void Update(GameTime gameTime)
        {
            // Fades, page turns and the final swap advance only while the screen is fully active.
            // The order matters: TurnPage and TurnBack read the textAlpha that FadeOut set earlier
            // in the same frame, and SwapToScreen acts once the scene reports the turn finished.
            if (currentScreenState == ScreenState.Active)
            {
                FadeIn();
                FadeOut();
                TurnPage();
                TurnBack();
                SwapToScreen();
            }

            // The camera and scene update in every screen state, so a zoom or page turn keeps
            // moving outside the Active state too.
            picZoom.UpdateCamera(gameTime);
            scene.Update(gameTime);

            // Navigation is frozen during a fade or zoom so the selection and its picture cannot
            // change mid-transition. HandleInput is still called and applies its own guards.
            if (!swapping && !swappingBack && !zooming)
                HandleMenuInput(GameManager.player.Index);
            HandleInput();

            base.Update(gameTime);
        }

        public void TurnBack()
        {
            // Debug.WriteLine output appears only in builds where DEBUG is defined.
            Debug.WriteLine(textAlpha);
            // make the menu entries fade away, and then turn the page
            if (swappingBack && textAlpha <= 0)
            {
                // This test passes every frame until SwapToScreen clears the flags, so turningBack
                // makes the backward turn start only once.
                if (!turningBack)
                {
                    scene.TurnBack();
                    turningBack = true;
                }
            }
        }

        public void TurnPage()
        {
            Debug.WriteLine(textAlpha);
            // make the menu entries fade away, and then turn the page
            if (swapping && textAlpha <= 0)
            {
                // Starts the forward turn once. pageTurning also lets SwapToScreen know it is
                // waiting on this turn.
                if (!pageTurning)
                {
                    scene.Turn();
                    pageTurning = true;
                }
            }
        }
        /// <summary>
        /// fade menu entries between screens
        /// </summary>
        public void FadeIn()
        {
            // Fades in only when no swap is pending. Steps of 0.05 per frame reach 1 after about
            // 20 active frames, and the clamp absorbs any float rounding past 1.
            if (!swapping && !swappingBack)
            {
                if (textAlpha < 1f)
                    textAlpha += .05f;
                else
                    textAlpha = 1f;
            }
        }

        public void FadeOut()
        {
            // Steps down 0.05 per frame. The last step can leave a small negative value until the
            // next frame's clamp, which still passes the <= 0 tests in TurnPage and TurnBack.
            if (swapping)
            {
                if (textAlpha > 0f)
                    textAlpha -= .05f;
                else
                {
                    textAlpha = 0f;
                }
            }

            // Both branches subtract from the same textAlpha, so if both flags were set in one
            // frame, the fade drops 0.1 per frame.
            if (swappingBack)
            {
                if (textAlpha > 0f)
                    textAlpha -= .05f;
                else
                {
                    textAlpha = 0f;
                }
            }

        }

        /// <summary>
        /// swap to the specified screen once all of the transitions and page turning are done
        /// </summary>
        public void SwapToScreen()
        {
            // Fires once the scene reports its turn done and this screen had started one; swapTo
            // is read before it is cleared. A swapTo of "BookClose" skips the swap but still
            // resets the state. textAlpha goes to 0 so the entries fade in again on return.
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

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Opaque blending and the default depth buffer are set for the scene draw. The sprite
            // batch below then switches to alpha blending for the overlay.
            GameManager.graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            GameManager.graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            scene.Draw(spriteBatch, picZoom.view);

            // Immediate mode draws sprites in call order. The camera's view matrix is applied, so
            // text, stars, picture and lock all zoom with the page.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, picZoom.view);

            // Each step adds half the previous entry's height, half this entry's height and a gap,
            // so entries stack centre to centre. The first step has no previous height and a gap
            // of -10. For example, a 40-tall first entry lands at 200 + 20 - 10 = 210; a following
            // 40-tall story entry moves down another 20 + 20 + 15 = 55.
            float prevHalfHeight = 0f, halfHeight = 0f, space = -10f, totalHeight = 0f;
            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (i > 0)
                {
                    // Heights are measured in the Chapters font for every entry, including those
                    // later drawn in the Trivia font.
                    prevHalfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i - 1].EntryText).Y / 2;
                    space = 15f;
                }
                halfHeight = GameManager.gameText["Chapters"].Measure(menuEntries[i].EntryText).Y / 2;
                totalHeight += prevHalfHeight + halfHeight + space;

                // Entries 0, 3 and 6 are headings drawn at x 670 in the Chapters font at scale
                // 0.777. The others are sub-entries at x 690 in the Trivia font at 0.7. The
                // selected entry is brown, the rest black, and all are faded by textAlpha.
                if (i % 3 == 0)
                {
                    if (i == selectedEntry)
                    {
                        // Position and collision area are refreshed from the layout every frame,
                        // so anything that reads them matches what is drawn.
                        menuEntries[i].Position = new Vector2(670f, 200f + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Chapters"]);
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 200 + totalHeight), new Vector2(.777f), Color.Brown * textAlpha, 0f, Text.Justification.Center);
                    }
                    else
                    {
                        menuEntries[i].Position = new Vector2(670f, 200f + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Chapters"]);
                        GameManager.gameText["Chapters"].Draw(menuEntries[i].EntryText, new Vector2(670, 200 + totalHeight), new Vector2(.777f), Color.Black * textAlpha, 0f, Text.Justification.Center);
                    }
                }
                else
                {
                    // For a sub-entry, the step just added is replaced by a tighter one: the
                    // previous half-height, plus a quarter of this entry's measured height, minus
                    // 2 instead of the 15 gap. With a 40-tall previous entry and a 40-tall
                    // sub-entry, the 55 added is removed and 20 + 10 - 2 = 28 is added instead.
                    totalHeight -= (prevHalfHeight + halfHeight + space);
                    halfHeight /= 2f;
                    totalHeight += prevHalfHeight + halfHeight - 2f;
                    if (i == selectedEntry)
                    {
                        menuEntries[i].Position = new Vector2(690f, 200f + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Trivia"]);
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText, new Vector2(690f, 200f + totalHeight), new Vector2(.700f), Color.Brown * textAlpha, 0f, Text.Justification.Center);
                    }
                    else
                    {
                        menuEntries[i].Position = new Vector2(690f, 200f + totalHeight);
                        menuEntries[i].CalculateCollisionArea(GameManager.gameText["Trivia"]);
                        GameManager.gameText["Trivia"].Draw(menuEntries[i].EntryText, new Vector2(690f, 200f + totalHeight), new Vector2(.700f), Color.Black * textAlpha, 0f, Text.Justification.Center);
                    }
                }


            }

            // Stars are drawn first and the lock last, so with immediate sorting the lock lies on
            // top of the picture.
            DrawStars(spriteBatch);

            // The picture sits at 462, 363, next to the 460, 360 point the A-press zoom targets.
            // It is drawn at 77.7% of textAlpha.
            pics[selectedEntry].Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha * .777f);
            DrawLocks(spriteBatch);

            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        private void DrawStars(SpriteBatch spriteBatch)
        {
            // Only trivia and game entries earn stars; story entries 0, 3 and 6 get none. A saved
            // value of 0 draws nothing. Otherwise one to three stars are drawn 25 pixels apart at
            // x 437, 462 and 487.
            switch (selectedEntry)
            {
                case 1:
                    // Trivia scores count up: any nonzero score gives one star, 5 or more gives a
                    // second and 8 or more a third.
                    if (GameManager.data.trivia4 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia4 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia4 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 2:
                    // Move counts count down, so fewer moves earn more stars. For example, 15
                    // tower moves give two stars, since 15 is at most 20 but more than 10.
                    if (GameManager.data.TowerMoves != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.TowerMoves <= 20)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.TowerMoves <= 10)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 4:
                    if (GameManager.data.trivia5 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia5 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia5 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 5:
                    // The thresholds here are strict: 498 moves earns the second star but 499 does
                    // not, and the third needs fewer than 399.
                    if (GameManager.data.AbramsMoves != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.AbramsMoves < 499)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.AbramsMoves < 399)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 7:
                    if (GameManager.data.trivia6 != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia6 >= 5)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.trivia6 >= 8)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
                case 8:
                    // Same scheme, with a second star under 100 moves and a third under 75.
                    if (GameManager.data.EsauMoves != 0)
                    {
                        star.Draw(spriteBatch, new Vector2(437, 431), Color.Red * textAlpha);
                        if (GameManager.data.EsauMoves < 100)
                            star.Draw(spriteBatch, new Vector2(462, 431), Color.Red * textAlpha);
                        if (GameManager.data.EsauMoves < 75)
                            star.Draw(spriteBatch, new Vector2(487, 431), Color.Red * textAlpha);
                    }
                    break;
            }
        }

        private void DrawLocks(SpriteBatch spriteBatch)
        {
            // Each entry checks the same flag as in HandleInput, so the lock shows on exactly the
            // entries where A would buzz. It is drawn at the picture's position so it covers the
            // selected picture.
            switch (selectedEntry)
            {
                case 0:
                    if (!GameManager.data.story4Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 1:
                    if (!GameManager.data.games4Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 2:
                    if (!GameManager.data.games4Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 3:
                    if (!GameManager.data.story5Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 4:
                    if (!GameManager.data.games5Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 5:
                    if (!GameManager.data.games5Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 6:
                    if (!GameManager.data.story6Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 7:
                    if (!GameManager.data.games6Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
                case 8:
                    if (!GameManager.data.games6Unlocked)
                        locked.Draw(spriteBatch, new Vector2(462, 363), Color.White * textAlpha);
                    break;
            }
        }

        public override void Reset()
        {
            // Returns the selection to the first entry before the base reset runs.
            selectedEntry = 0;
            base.Reset();
        }
    }
}
