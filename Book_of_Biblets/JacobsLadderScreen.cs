/*
 * Plays a narrated picture sequence with ten text pages. The pages and several scene sprites fade
 * in and out on shared keyframe timelines, while four angel sprites loop along the ladder on
 * staggered timers. The constructor builds and starts every storyboard. Each Update advances them,
 * copies opacities onto sprites that have no keys of their own, staggers and wraps the angel
 * loops, then calls HandleInput. HandleInput stops the three shared timelines (text, scene
 * sprites, Biblet) when the current page reaches full opacity and plays its narration if narration
 * is on. On an A press it seeks the timelines back to that moment and restarts them so the next
 * page comes in; after the last page an A press moves to the chapter screen, sets an unlock flag
 * and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XNALibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Book_of_Biblets
{
    public class JacobsLadderScreen : Screen
    {
        /// <summary>
        /// Rebuilt on every Draw with scissor testing switched on, so the scene passes are clipped
        /// to the rectangle set there.
        /// </summary>
        RasterizerState scissorState;
        /// <summary>
        /// Each angel has its own 7-second path. Only angels[0] is also in spriteAnimations, and
        /// Update copies its opacity onto the other three.
        /// </summary>
        public SpriteStoryBoard angel1Animation;
        public SpriteStoryBoard angel2Animation;
        public SpriteStoryBoard angel3Animation;
        public SpriteStoryBoard angel4Animation;
        /// <summary>
        /// Drives the opacity of the sleeping Jacob, ladder, first angel, Angel of the Lord and
        /// glow through the named keys set in the constructor; zees and clouds follow two of these
        /// in Update.
        /// </summary>
        public SpriteStoryBoard spriteAnimations;
        /// <summary>
        /// Holds one float track named "Default" that Update writes into the Biblet's opacity each
        /// frame.
        /// </summary>
        public StoryBoard bibletAnimation;
        /// <summary>
        /// Holds the ten text sprites, with text1 as the default and the rest under keys "2" to
        /// "10". Its position is the clock HandleInput tests to decide when to pause on a page.
        /// </summary>
        public SpriteStoryBoard textAnimation;

        /// <summary>
        /// One value per text page plus end. currPhase names the page the timeline is heading
        /// toward, and HandleInput pauses when that page's fade-in completes.
        /// </summary>
        public enum Phases
        {
            text1,
            text2,
            text3,
            text4,
            text5,
            text6,
            text7,
            text8,
            text9,
            text10,
            end,
        }

        public Phases currPhase = Phases.text1;

        /// <summary>
        /// True while the shared timelines are stopped on a page awaiting A. It also keeps the
        /// narration clip from being started again on every frame of the pause.
        /// </summary>
        bool waitForResponse = false;

        public Sprite background = new Sprite("JacobsLadder//background");
        public Sprite ladder = new Sprite("JacobsLadder//ladder");
        public Sprite clouds = new Sprite("JacobsLadder//top clouds");
        public Sprite jacob = new Sprite("JacobsLadder//Jacob sleep", 1, 2, 750, 400, 2, 1f);
        public Sprite paperBack = new Sprite("PaperBack");
        public Sprite zees = new Sprite("JacobsLadder//zzz", 7, 2, 723, 40, 14, 7f);
        /// <summary>
        /// Filled with four identical sprites in the constructor. Update, Draw and the storyboards
        /// index 0 to 3 directly, so it must hold at least four.
        /// </summary>
        public List<Sprite> angels = new List<Sprite>();
        public Sprite glow = new Sprite("JacobsLadder//glow");
        public Sprite AngelOfTheLord = new Sprite("JacobsLadder//Angel of the Lord");

        public Sprite text1 = new Sprite("JacobsLadder//126");
        public Sprite text2 = new Sprite("JacobsLadder//127");
        public Sprite text3 = new Sprite("JacobsLadder//128");
        public Sprite text4 = new Sprite("JacobsLadder//129");
        public Sprite text5 = new Sprite("JacobsLadder//130");
        public Sprite text6 = new Sprite("JacobsLadder//131");
        public Sprite text7 = new Sprite("JacobsLadder//132");
        public Sprite text8 = new Sprite("JacobsLadder//133");
        public Sprite text9 = new Sprite("JacobsLadder//134");
        public Sprite text10 = new Sprite("JacobsLadder//135");
        

        /// <summary>
        /// Standing Jacob. bibletAnimation shows him at the start and end and hides him while the
        /// sleeping sprite is shown.
        /// </summary>
        public Biblet jacobBiblet = new Biblet("EatABirthright//Jacob", "EatABirthright//Jacob back", null, "Misc//blue eye", new Vector2(1185, 435));
                                    
        public JacobsLadderScreen()
        {
            // Starts Hidden; HandleInput ignores input until the screen manager makes the screen
            // Active.
            currentScreenState = ScreenState.Hidden;

            jacobBiblet.Sleepy = true;

            // Every page uses the same four keys: 0 at zero, still 0 at its start, 1 after 1.5 s,
            // 0 after 3 s, then a 0.5 s gap before the next page. Example, text1: hidden until 12
            // s, full at 13.5 s, gone at 15 s; text2 begins at 15.5 s. Because the fades never
            // overlap, at most one page is visible at a time.
            textAnimation = new SpriteStoryBoard(text1);

            textAnimation.ConnectSprite("2", text2);
            textAnimation.ConnectSprite("3", text3);
            textAnimation.ConnectSprite("4", text4);
            textAnimation.ConnectSprite("5", text5);
            textAnimation.ConnectSprite("6", text6);
            textAnimation.ConnectSprite("7", text7);
            textAnimation.ConnectSprite("8", text8);
            textAnimation.ConnectSprite("9", text9);
            textAnimation.ConnectSprite("10", text10);

            //phase 0
            textAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(12), 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(13.5), 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(15), 0);

            //phase 1
            textAnimation.AddOpacityKey(TimeSpan.Zero, "2", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(15.5), "2", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(17), "2", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(18.5), "2", 0);

            //phase 2
            textAnimation.AddOpacityKey(TimeSpan.Zero, "3", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(19), "3", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(20.5), "3", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(22), "3", 0);

            //phase 3
            textAnimation.AddOpacityKey(TimeSpan.Zero, "4", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(22.5), "4", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(24), "4", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(25.5), "4", 0);

            //phase 4
            textAnimation.AddOpacityKey(TimeSpan.Zero, "5", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(26), "5", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(27.5), "5", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(29), "5", 0);

            //phase 5
            textAnimation.AddOpacityKey(TimeSpan.Zero, "6", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(29.5), "6", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(31), "6", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(32.5), "6", 0);
            
            //phase 6
            textAnimation.AddOpacityKey(TimeSpan.Zero, "7", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(33), "7", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(34.5), "7", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(36), "7", 0);

            //phase 7
            textAnimation.AddOpacityKey(TimeSpan.Zero, "8", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(36.5), "8", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(38), "8", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(39.5), "8", 0);
            
            //phase 8
            textAnimation.AddOpacityKey(TimeSpan.Zero, "9", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(40), "9", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(41.5), "9", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(43), "9", 0);

            //phase 9
            textAnimation.AddOpacityKey(TimeSpan.Zero, "10", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(43.5), "10", 0);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(45), "10", 1);
            textAnimation.AddOpacityKey(TimeSpan.FromSeconds(46.5), "10", 0);

            // Started during construction, so the clock runs from then on; HandleInput halts it at
            // 13.5 s for the first page.
            textAnimation.Start();


            ladder.Position = new Vector2(1000, 250);

            angels.Add(new Sprite("JacobsLadder//angel"));
            angels.Add(new Sprite("JacobsLadder//angel"));
            angels.Add(new Sprite("JacobsLadder//angel"));
            angels.Add(new Sprite("JacobsLadder//angel"));
            // Four separate storyboards let the angels run the same path at different offsets.
            angel1Animation = new SpriteStoryBoard(angels[0]);
            angel2Animation = new SpriteStoryBoard(angels[1]);
            angel3Animation = new SpriteStoryBoard(angels[2]);
            angel4Animation = new SpriteStoryBoard(angels[3]);

            // Path over 7 s: down from y 0 to 400 in 3 s, across from x 975 to 1010 by 3.9 s, then
            // back up to y 0 by 7 s. Update resets the clock to zero at 7 s so the path repeats.
            angel1Animation.AddPositionKey(TimeSpan.Zero, new Vector2(975, 0));   
            angel1Animation.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(975, 400));
            angel1Animation.AddPositionKey(TimeSpan.FromSeconds(3.9f), new Vector2(1010, 400));
            angel1Animation.AddPositionKey(TimeSpan.FromSeconds(7), new Vector2(1010, 0));
            // Only angel 1 starts here. Update starts angels 2, 3 and 4 once angel 1 passes 2, 4
            // and 6 s.
            angel1Animation.Start();

            angel2Animation.AddPositionKey(TimeSpan.Zero, new Vector2(975, 0));
            angel2Animation.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(975, 400));
            angel2Animation.AddPositionKey(TimeSpan.FromSeconds(3.9f), new Vector2(1010, 400));
            angel2Animation.AddPositionKey(TimeSpan.FromSeconds(7), new Vector2(1010, 0));

            angel3Animation.AddPositionKey(TimeSpan.Zero, new Vector2(975, 0));
            angel3Animation.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(975, 400));
            angel3Animation.AddPositionKey(TimeSpan.FromSeconds(3.9f), new Vector2(1010, 400));
            angel3Animation.AddPositionKey(TimeSpan.FromSeconds(7), new Vector2(1010, 0));

            angel4Animation.AddPositionKey(TimeSpan.Zero, new Vector2(975, 0));
            angel4Animation.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(975, 400));
            angel4Animation.AddPositionKey(TimeSpan.FromSeconds(3.9f), new Vector2(1010, 400));
            angel4Animation.AddPositionKey(TimeSpan.FromSeconds(7), new Vector2(1010, 0));

            clouds.Position = new Vector2(1000, 170);
            AngelOfTheLord.Scale = new Vector2(.27f);
            jacob.Scale = new Vector2(.25f);
            jacobBiblet.Scale = new Vector2(.25f);
            jacobBiblet.currExpression = Biblet.Expressions.sad;

            // The Biblet was built at (1185, 435), and Walk is handed the point (400, 435) with
            // 1.3 as its first argument.
            jacobBiblet.Walk(1.3f, new Vector2(400, 435));


            // Each sprite gets a string key so the AddOpacityKey calls below can target it by
            // name.
            spriteAnimations = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("AngelOfTheLord", AngelOfTheLord),new KeyValuePair<string, Sprite>("Sleeping", jacob),new KeyValuePair<string, Sprite>("Ladder", ladder),new KeyValuePair<string, Sprite>("Angel", angels[0]),new KeyValuePair<string, Sprite>("Glow", glow));

            //jacob zees
            spriteAnimations.AddOpacityKey("Sleeping", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(10), 0), new Keyframe(TimeSpan.FromSeconds(11.5), 1), new Keyframe(TimeSpan.FromSeconds(40), 1), new Keyframe(TimeSpan.FromSeconds(41.05), 0));
            // Scene pieces fade in alongside the pages: sleeping Jacob at 10–11.5 s before text1,
            // the ladder with text2 (15.5 s), the angels with text3 (19 s), and the Angel of the
            // Lord and glow with text4 (22.5 s). All fade out between 40 s and 41.05 s, while
            // text9 is fading in.
            spriteAnimations.AddOpacityKey("Ladder", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(15.5), 0), new Keyframe(TimeSpan.FromSeconds(17.5), 1), new Keyframe(TimeSpan.FromSeconds(40), 1), new Keyframe(TimeSpan.FromSeconds(41.05), 0));
            spriteAnimations.AddOpacityKey("Angel", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(19), 0), new Keyframe(TimeSpan.FromSeconds(20.5), 1), new Keyframe(TimeSpan.FromSeconds(40), 1), new Keyframe(TimeSpan.FromSeconds(41.05), 0));
            spriteAnimations.AddOpacityKey("AngelOfTheLord", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(22.5), 0), new Keyframe(TimeSpan.FromSeconds(24), 1), new Keyframe(TimeSpan.FromSeconds(40), 1), new Keyframe(TimeSpan.FromSeconds(41.05), 0));
            spriteAnimations.AddOpacityKey("Glow", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(22.5), 0), new Keyframe(TimeSpan.FromSeconds(24), 1), new Keyframe(TimeSpan.FromSeconds(40), 1), new Keyframe(TimeSpan.FromSeconds(41.05), 0));

            spriteAnimations.Start();

            bibletAnimation = new StoryBoard(jacobBiblet);
            // Mirrors the sleeping sprite: the Biblet is fully visible until 10 s and gone by 11.5
            // s while Jacob sleeps. It is back at 41.5 s, just after the sleeping sprite has faded
            // out at 41.05 s.
            bibletAnimation.AddFloatKey(TimeSpan.Zero, "Default", 1);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(10), "Default", 1);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(11.5), "Default", 0);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(40), "Default", 0);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(41.5), "Default", 1);
            bibletAnimation.Start();
        }

        public override void SwappedHandler()
        {
            // Returning from the pause screen leaves the current song playing instead of starting
            // it again.
            if (fromScreen.myName != "Pause3")
            {
                GameManager.audio.PlaySong("Tabuk");
            }

            (GameManager.game as BOBGame).ChangeControls(
            new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
            new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));

            base.SwappedHandler();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            // Every sprite drawn in Draw is loaded here, so any sprite added to Draw needs a
            // LoadContent call as well.
            jacobBiblet.LoadContent(content);
            background.LoadContent(content);
            paperBack.LoadContent(content);
            ladder.LoadContent(content);
            clouds.LoadContent(content);
            jacob.LoadContent(content);
            zees.LoadContent(content);
            text1.LoadContent(content);
            text2.LoadContent(content);
            text3.LoadContent(content);
            text4.LoadContent(content);
            text5.LoadContent(content);
            text6.LoadContent(content);
            text7.LoadContent(content);
            text8.LoadContent(content);
            text9.LoadContent(content);
            text10.LoadContent(content);


            foreach (Sprite s in angels)
            {
                s.LoadContent(GameManager.content);
            }

            glow.LoadContent(GameManager.content);
            AngelOfTheLord.LoadContent(GameManager.content);
        }

        public override void HandleInput()
        {
            // Input and the page-pause logic run only while the screen is Active, so nothing
            // pauses or advances while it is hidden or covered.
            if (currentScreenState == ScreenState.Active)
            {
                // Back or Start swaps to the Pause3 screen. When it swaps back, SwappedHandler
                // sees Pause3 as the source and does not restart the song.
                if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                {
                    GameManager.screens.SwapScreen(myName, "Pause3");
                }

                (GameManager.game as BOBGame).HoldBack();

                if (!waitForResponse)
                {
                    (GameManager.game as BOBGame).HoldBack(0);
                }

                // Each A press advances one phase. It seeks the text, scene and Biblet timelines
                // to the time at which the waiting page reached full opacity, restarts them and
                // cuts that page's clip. Seeking to the exact peak makes playback resume from the
                // same frame even if the stop landed a frame later.
                if (waitForResponse)
                {
                    if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                    {

                        if (currPhase == Phases.text1)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text2;
                            // Example: text1 paused at 13.5 s. Resuming there, text1 fades out by
                            // 15 s and text2 reaches full at 17 s, where the check below pauses
                            // again.
                            SetAllAnimations(TimeSpan.FromSeconds(13.5));
                            StartAllAnimation();
                            GameManager.audio.StopSound("126", true);
                            // Returning right away skips the pause checks below for this frame.
                            return;
                        }

                        else if (currPhase == Phases.text2)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text3;
                            SetAllAnimations(TimeSpan.FromSeconds(17));
                            StartAllAnimation();
                            GameManager.audio.StopSound("127", true);
                            return;
                        }
                        else if (currPhase == Phases.text3)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text4;
                            SetAllAnimations(TimeSpan.FromSeconds(20.5));
                            StartAllAnimation();
                            GameManager.audio.StopSound("128", true);
                            return;
                        }
                        else if (currPhase == Phases.text4)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text5;
                            SetAllAnimations(TimeSpan.FromSeconds(24));
                            StartAllAnimation();
                            GameManager.audio.StopSound("129", true);
                            return;
                        }

                        else if (currPhase == Phases.text5)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text6;
                            SetAllAnimations(TimeSpan.FromSeconds(27.5));
                            StartAllAnimation();
                            GameManager.audio.StopSound("130", true);
                            return;
                        }
                        else if (currPhase == Phases.text6)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text7;
                            SetAllAnimations(TimeSpan.FromSeconds(31));
                            StartAllAnimation();
                            GameManager.audio.StopSound("131", true);
                            return;
                        }

                        else if (currPhase == Phases.text7)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text8;
                            SetAllAnimations(TimeSpan.FromSeconds(34.5));
                            StartAllAnimation();
                            GameManager.audio.StopSound("132", true);
                            return;
                        }
                    
                        else if (currPhase == Phases.text8)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text9;
                            SetAllAnimations(TimeSpan.FromSeconds(38));
                            StartAllAnimation();
                            // From 38 s the timeline runs to 41.5 s. On the way it passes the
                            // sleeping sprite's fade-out (40–41.05 s) and the standing Biblet's
                            // return (41.5 s), which now shows him awake and smiling.
                            jacobBiblet.currExpression = Biblet.Expressions.smile;
                            jacobBiblet.Sleepy = false;
                            GameManager.audio.StopSound("133", true);
                            return;
                        }

                        else if (currPhase == Phases.text9)
                        {
                            waitForResponse = false;
                            currPhase = Phases.text10;
                            SetAllAnimations(TimeSpan.FromSeconds(41.5));
                            StartAllAnimation();
                            GameManager.audio.StopSound("134", true);
                            return;
                        }

                        else if (currPhase == Phases.text10)
                        {
                            waitForResponse = false;
                            currPhase = Phases.end;
                            // Seeks to text10's peak. The end phase has no stop of its own, so the
                            // timelines keep running and text10 fades out by 46.5 s while the
                            // screen waits for the last press.
                            SetAllAnimations(TimeSpan.FromSeconds(45));
                            StartAllAnimation();
                            GameManager.audio.StopSound("135", true);
                            return;
                        }

                        else if (currPhase == Phases.end)
                        {
                            // Last press: stops the song and all sounds before swapping to
                            // "ThirdChaps", then starts the theme and sets the unlock flag.
                            GameManager.audio.StopSong(true);
                            
                            GameManager.audio.StopAllSounds(true);
                            GameManager.screens.SwapScreen(myName, "ThirdChaps", "ThirdChaps");

                            GameManager.audio.PlaySong("Theme");

                            GameManager.data.games7Unlocked = true;

                            // The save is written only when a storage device is selected and the
                            // player is signed in; otherwise the flag is set but not saved.
                            if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                   
                        }
                    }
                }

                // Pause checks: once the clock reaches the current page's full-opacity time, the
                // timelines stop and input is awaited. The clip plays only on the first such
                // frame, while waitForResponse is still false, and only if narration is on. Later
                // frames only stop the already stopped timelines again.
                if (currPhase == Phases.text1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(13.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.PlaySound("126");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(17))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        // Each page's check stops the previous page's clip before starting its
                        // own, so two narration clips never play over each other.
                        GameManager.audio.StopSound("126", true);
                        GameManager.audio.PlaySound("127");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(20.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("127", true);
                        GameManager.audio.PlaySound("128");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(24))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("128", true);
                        GameManager.audio.PlaySound("129");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text5 && textAnimation.positionInTime >= TimeSpan.FromSeconds(27.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("129", true);
                        GameManager.audio.PlaySound("130");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text6 && textAnimation.positionInTime >= TimeSpan.FromSeconds(31))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("130", true);
                        GameManager.audio.PlaySound("131");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text7 && textAnimation.positionInTime >= TimeSpan.FromSeconds(34.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("131", true);
                        GameManager.audio.PlaySound("132");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
                else if (currPhase == Phases.text8 && textAnimation.positionInTime >= TimeSpan.FromSeconds(38))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("132", true);
                        GameManager.audio.PlaySound("133");
                    }
                    waitForResponse = true;
                    StopAllAnimation(); 
                }
                else if (currPhase == Phases.text9 && textAnimation.positionInTime >= TimeSpan.FromSeconds(41.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("133", true);
                        GameManager.audio.PlaySound("134");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }

                else if (currPhase == Phases.text10 && textAnimation.positionInTime >= TimeSpan.FromSeconds(45))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("134", true);
                        GameManager.audio.PlaySound("135");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }

                else if (currPhase == Phases.end)
                {
                    // The end phase does not stop anything. It only raises waitForResponse so that
                    // the next A press takes the end branch above.
                    waitForResponse = true;
                }

                base.HandleInput();
            }
        }

        /// <summary>
        /// Timelines advance first so the opacity copies below use this frame's values. HandleInput
        /// runs after them, so its pause checks see the updated clock.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            spriteAnimations.Update(gameTime);
            bibletAnimation.Update(gameTime);
            textAnimation.Update(gameTime);

            angel1Animation.Update(gameTime);
            angel2Animation.Update(gameTime);
            angel3Animation.Update(gameTime);
            angel4Animation.Update(gameTime);

            zees.Update(gameTime);
            // zees and clouds have no keys of their own: they take the sleeping Jacob's and the
            // ladder's opacity each frame.
            zees.Opacity = jacob.Opacity;
            clouds.Opacity = ladder.Opacity;
           
            // Starts at 1 because angels[0] is the one spriteAnimations drives; the rest copy it.
            for (int i = 1; i < angels.Count; i++)
            {
                angels[i].Opacity = angels[0].Opacity;
            }

            jacob.Update(gameTime);

            jacobBiblet.Update(gameTime);
            // The Default track's current value, cast to float, becomes the Biblet's opacity for
            // this frame.
            jacobBiblet.Opacity = (float)bibletAnimation.UpdateValue("Default");

            // Staggers the angels: each later angel is started the first time angel 1 passes 2, 4
            // or 6 s while that angel is Stopped, so they move 2 s apart along the path.
            if (angel1Animation.positionInTime > TimeSpan.FromSeconds(2) && angel2Animation.currState == StoryBoard.States.Stopped)
            {
                angel2Animation.Start();
                
            }

            if (angel1Animation.positionInTime > TimeSpan.FromSeconds(4) && angel3Animation.currState == StoryBoard.States.Stopped)
            {
                angel3Animation.Start();
                
            }

            if (angel1Animation.positionInTime > TimeSpan.FromSeconds(6) && angel4Animation.currState == StoryBoard.States.Stopped)
            {
                angel4Animation.Start(); 
            }


            // Manual loop. A clock that has reached 7 s, the last key, is set back to zero so the
            // path repeats. Any overshoot past 7 s in that frame is dropped rather than carried
            // over.
            if(angel1Animation.positionInTime >= TimeSpan.FromSeconds(7))
                angel1Animation.positionInTime = TimeSpan.Zero;
            if(angel2Animation.positionInTime >= TimeSpan.FromSeconds(7))
                angel2Animation.positionInTime = TimeSpan.Zero;
            if(angel3Animation.positionInTime >= TimeSpan.FromSeconds(7))
                angel3Animation.positionInTime = TimeSpan.Zero;
            if(angel4Animation.positionInTime >= TimeSpan.FromSeconds(7))
                angel4Animation.positionInTime = TimeSpan.Zero;


            // Input is polled from Update, after all storyboards have advanced for this frame.
            HandleInput();
            
            base.Update(gameTime);

            pulsateGlow(gameTime);
        }
        /// <summary>
        /// Glow scale swings between 1.5 and 2.5 around 2, with a period of 2π s (about 6.3 s) of
        /// total game time. For example it is 2 at 0 s and 2.5 at about 1.57 s. Because it uses
        /// total game time rather than a storyboard, it keeps pulsing while a page waits.
        /// </summary>
        public void pulsateGlow(GameTime time)
        {
            glow.Scale = new Vector2(2 + (float)Math.Sin(time.TotalGameTime.TotalSeconds) / 2);
        }
        /// <summary>
        /// Moves only the three shared timelines. The angel loops are left alone, so they keep
        /// cycling across page changes.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            bibletAnimation.positionInTime = time;
            spriteAnimations.positionInTime = time;
            textAnimation.positionInTime = time;
        }
        public void StartAllAnimation()
        {
            bibletAnimation.Start();
            spriteAnimations.Start();
            textAnimation.Start();
        }
        /// <summary>
        /// The angel loops and the glow pulse are not stopped, so the scene keeps moving while a
        /// page waits for A.
        /// </summary>
        public void StopAllAnimation()
        {
            bibletAnimation.Stop();
            spriteAnimations.Stop();
            textAnimation.Stop();
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Draw runs four SpriteBatch passes in order: the unclipped paper backdrop, the
            // clipped scene and pages, additive clouds and glow, then the Angel of the Lord. Later
            // passes draw over earlier ones, because BackToFront sorting applies only within one
            // batch.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // Clip area of 1022 × 575 from (128, 72), covering x 128–1149 and y 72–646.
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);
            // No rasterizer state is passed here, so SpriteBatch uses its default, which has no
            // scissor test. The paper backdrop therefore fills the whole screen, including outside
            // the clip area.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null);

            paperBack.Draw(spriteBatch, new Rectangle(0,0,GameManager.screens.screenWidth,GameManager.screens.screenHeight), Color.White);

            spriteBatch.End();

            // Scene pass with scissorState, so everything drawn in it is clipped to the rectangle
            // above.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, scissorState, null);

            background.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);
            ladder.Draw(spriteBatch, Color.White);
            jacob.Draw(spriteBatch, new Vector2(375, 500), Color.White);
            // Set on every frame before drawing; the zees sprite has no scale set anywhere else.
            zees.Scale = new Vector2(.4f);
            zees.Draw(spriteBatch, new Vector2(470, 455), Color.White);
            jacobBiblet.Draw(spriteBatch);
            angels[0].Draw(spriteBatch);
            angels[1].Draw(spriteBatch);
            angels[2].Draw(spriteBatch);
            angels[3].Draw(spriteBatch);

            // All ten pages are drawn at the same spot. Their opacity keys ensure that only the
            // current page is visible.
            text1.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text2.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text3.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text4.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text5.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text6.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text7.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text8.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text9.Draw(spriteBatch, new Vector2(657, 230), Color.White);
            text10.Draw(spriteBatch, new Vector2(657, 230), Color.White);
       
            spriteBatch.End();

            // Additive blending adds the clouds and glow onto the scene behind them rather than
            // covering it.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, null, null, scissorState, null);

            // The clouds are drawn twice at the same position, once plain and once flipped, to
            // form a mirrored pair. Effect is reset first because the previous frame left it
            // flipped.
            clouds.Effect = SpriteEffects.None;
            clouds.Draw(spriteBatch);            
            clouds.Effect= SpriteEffects.FlipHorizontally;
            clouds.Draw(spriteBatch);


            glow.Draw(spriteBatch, new Vector2(293, 200), Color.White);

            spriteBatch.End();

            // A separate pass after the additive one places the Angel of the Lord on top of the
            // glow, drawn at nearly the same point (300, 200 against 293, 200).
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, scissorState, null);

            AngelOfTheLord.Draw(spriteBatch, new Vector2(300, 200), Color.White);
            spriteBatch.End();

            // Runs last, so anything the base screen draws goes over this scene.
            base.Draw(spriteBatch, primBatch);
        }
    }
}
