/*
 * Plays a ten-caption story scene that pauses on each caption until the player presses A. Three
 * storyboards share one timeline: one fades the captions, talk bubbles and stew; one drives Esau's
 * and the midwife's opacity; one fires crying sounds. Update advances them, and HandleInput stops
 * all three whenever the caption for currPhase reaches full opacity, plays its narration and
 * waits. The next press snaps all three back to that same time and restarts them, so they never
 * drift apart. After the tenth caption, a final press unlocks content, saves if possible and
 * leaves the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// A full story screen: the constructor builds every timeline, LoadContent loads each sprite,
    /// and Update, HandleInput and Draw then run the scene frame by frame.
    /// </summary>
    public class EatABirthrightScreen : Screen
    {
        /// <summary>
        /// Each text value names the caption the scene is waiting to reach or is currently showing;
        /// end follows text10 and means the next press leaves the screen.
        /// </summary>
        public enum Phases { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10, end };

        /// <summary>
        /// Moves forward one step per A press in HandleInput and never goes backwards, so each
        /// caption is shown and narrated once per visit.
        /// </summary>
        public Phases currPhase = Phases.text1;
        /// <summary>
        /// True while the storyboards are stopped on a caption; it gates A presses and makes the
        /// narration sound start only on the first paused frame.
        /// </summary>
        bool waitForResponse = false;

        /// <summary>
        /// Rebuilt in every Draw call and used by the scene batches so sprites are clipped to the
        /// scissor rectangle.
        /// </summary>
        RasterizerState scissorState;
        /// <summary>
        /// Holds the captions, talk bubbles and stew and shares its timeline with bibletsAnimation
        /// and boysCry through SetAllAnimations, StartAllAnimation and StopAllAnimation.
        /// </summary>
        public SpriteStoryBoard textAnimation;
        public StoryBoard bibletsAnimation;
        public EventStoryBoard boysCry;

        public Sprite background = new Sprite("EatABirthright//background");
        public Sprite paperBack = new Sprite("PaperBack");

        /// <summary>
        /// Both cloud sprites use the same texture; ScrollClouds moves one right and the other
        /// left, and Draw tiles each one twice so no gap shows.
        /// </summary>
        public Sprite clouds = new Sprite("TowerOfBabel//clouds for animation");
        public Sprite reverseClouds = new Sprite("TowerOfBabel//clouds for animation");

        Biblet Esau = new Biblet("EatABirthright//Esau", "Misc//Blank", "Misc//green eye", new Vector2(180, 390));
        Biblet Jacob = new Biblet("EatABirthright//Jacob", "EatABirthright//Jacob back", null, "Misc//blue eye",
            new Vector2(955, 440));
        Biblet midWife = new Biblet("EatABirthright//midwife", "Misc//blue eye", new Vector2(959, 440));

        /// <summary>
        /// Sits in Jacob's hands until the final press, then in Esau's hand; HandleStew repositions
        /// it every frame.
        /// </summary>
        Sprite stew = new Sprite("EatABirthright//stew");

        Sprite campFire = new Sprite("EatABirthright//fire animation", 1, 8,30, 60, 8, 10);

        Sprite talkBubble1 = new Sprite("EatABirthright//talk bubble 1");
        Sprite talkBubble2 = new Sprite("EatABirthright//talk bubble 2");

        /// <summary>
        /// The number in each caption asset name is also the narration sound name that HandleInput
        /// plays for that caption, from "116" for text1 up to "125" for text10.
        /// </summary>
        public Sprite text1 = new Sprite("EatABirthright//Text//116");
        public Sprite text2 = new Sprite("EatABirthright//Text//117");
        public Sprite text3 = new Sprite("EatABirthright//Text//118");
        public Sprite text4 = new Sprite("EatABirthright//Text//119");
        public Sprite text5 = new Sprite("EatABirthright//Text//120");
        public Sprite text6 = new Sprite("EatABirthright//Text//121");
        public Sprite text7 = new Sprite("EatABirthright//Text//122");
        public Sprite text8 = new Sprite("EatABirthright//Text//123");
        public Sprite text9 = new Sprite("EatABirthright//Text//124");
        public Sprite text10 = new Sprite("EatABirthright//Text//125");

        /// <summary>
        /// Chooses whose hands HandleStew uses for the stew; only the text10 press clears it.
        /// </summary>
        bool followJacob = true;

        public EatABirthrightScreen()
            : base()
        {
            // The screen starts hidden, and HandleInput ignores input until the screen state is
            // Active.
            currentScreenState = ScreenState.Hidden;

            Esau.Scale = new Vector2(.1f);
            Esau.SetBackPack("Misc//Hunters Pack");

            Jacob.Scale = new Vector2(.225f);

            midWife.Scale = new Vector2(.25f);

            clouds.Position = new Vector2(640, 100);
            reverseClouds.Position = new Vector2(640, 100);

            text1.Scale = new Vector2(.8f);
            text2.Scale = new Vector2(.8f);
            text3.Scale = new Vector2(.8f);
            text4.Scale = new Vector2(.8f);
            text5.Scale = new Vector2(.8f);
            text6.Scale = new Vector2(.8f);
            text7.Scale = new Vector2(.8f);
            text8.Scale = new Vector2(.8f);
            text9.Scale = new Vector2(.8f);
            text10.Scale = new Vector2(.8f);


            // Esau stays sad until the text10 press switches him to shocked and makes him eat.
            Esau.currExpression = Biblet.Expressions.sad;

            // The string keys registered here are the names the AddOpacityKey calls below must
            // use; no opacity keys are added for "stew", so its opacity is set directly in this
            // class.
            textAnimation = new SpriteStoryBoard(
                new KeyValuePair<string, Sprite>("1", text1),
                new KeyValuePair<string, Sprite>("2", text2),
                new KeyValuePair<string, Sprite>("3", text3),
                new KeyValuePair<string, Sprite>("4", text4),
                new KeyValuePair<string, Sprite>("5", text5),
                new KeyValuePair<string, Sprite>("6", text6),
                new KeyValuePair<string, Sprite>("7", text7),
                new KeyValuePair<string, Sprite>("8", text8),
                new KeyValuePair<string, Sprite>("9", text9),
                new KeyValuePair<string, Sprite>("10", text10),
                new KeyValuePair<string, Sprite>("stew", stew),
                new KeyValuePair<string, Sprite>("bubble1", talkBubble1),
                new KeyValuePair<string, Sprite>("bubble2", talkBubble2));
            // Caption n fades in from 3.5·(n−1) s, peaks at 3.5·n − 2 s and is gone by 3.5·n − 0.5
            // s; for text4 that is 10.5, 12 and 13.5 s. The peak times are the exact values
            // HandleInput checks and passes to SetAllAnimations, so changing a key here means
            // changing both places.
            textAnimation.AddOpacityKey("1", new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(1.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(3), 0.0f));
            textAnimation.AddOpacityKey("2",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(3.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(6.5), 0.0f));
            textAnimation.AddOpacityKey("3",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(7), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(8.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(10), 0.0f));
            textAnimation.AddOpacityKey("4",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(10.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(12), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(13.5), 0.0f));
            textAnimation.AddOpacityKey("5",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(14), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(15.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(17), 0.0f));
            textAnimation.AddOpacityKey("6",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(17.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(19), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(20.5), 0.0f));
            textAnimation.AddOpacityKey("7",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(21), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(22.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(24), 0.0f));
            textAnimation.AddOpacityKey("8",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(24.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(26), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(27.5), 0.0f));
            textAnimation.AddOpacityKey("9",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(28), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(29.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(31), 0.0f));
            textAnimation.AddOpacityKey("10",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(31.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(33), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(34.5), 0.0f));
            // The bubbles share the timing of captions 4 and 5 (peaks at 12 and 15.5 s), the same
            // times the midwife appears and boysCry plays its sounds.
            textAnimation.AddOpacityKey("bubble1",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(10.5), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(12), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(13.5), 0.0f));
            textAnimation.AddOpacityKey("bubble2",
                new Keyframe(TimeSpan.Zero, 0.0f),
                new Keyframe(TimeSpan.FromSeconds(14), 0.0f),
                new Keyframe(TimeSpan.FromSeconds(15.5), 1.0f),
                new Keyframe(TimeSpan.FromSeconds(17), 0.0f));

            // Starts before the screen is shown; HandleInput later stops it at each caption peak.
            textAnimation.Start();

            bibletsAnimation = new StoryBoard();

            // The channel names "Fade In" and "Wife" are the keys Update reads back with
            // UpdateValue each frame.
            bibletsAnimation.ConnectValue("Fade In", Esau.Opacity);
            bibletsAnimation.ConnectValue("Wife", midWife.Opacity);

            // Esau stays invisible until 19 s, the sixth caption's peak, then fades in and reaches
            // full opacity at 22.5 s, the seventh caption's peak.
            bibletsAnimation.AddFloatKey(TimeSpan.Zero, "Fade In", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(19), "Fade In", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(22.5), "Fade In", 1);

            // The midwife fades in and out twice, peaking at 12 s and 15.5 s, in step with the two
            // talk bubbles.
            bibletsAnimation.AddFloatKey(TimeSpan.Zero, "Wife", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(10.5), "Wife", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(12), "Wife", 1);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(13.5), "Wife", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(14), "Wife", 0);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(15.5), "Wife", 1);
            bibletsAnimation.AddFloatKey(TimeSpan.FromSeconds(17), "Wife", 0);

            // Update overwrites the Biblets' opacity every frame from the storyboard, so for them
            // this covers only the first frame; the stew stays hidden until a later press shows it.
            Jacob.Opacity = 0;
            Esau.Opacity = 0;
            midWife.Opacity = 0;
            stew.Opacity = 0;

            bibletsAnimation.Start();

            // Fires Cry at 12 s and 15.5 s, the two times the midwife and the talk bubbles are
            // fully visible.
            boysCry = new EventStoryBoard();
            boysCry.AddEventKey(TimeSpan.FromSeconds(12), new StoryBoardHandler(Cry));
            boysCry.AddEventKey(TimeSpan.FromSeconds(15.5), new StoryBoardHandler(Cry));
            boysCry.Start();
        }

        /// <summary>
        /// Called when this screen is swapped in; it sets the on-screen button hints to A for
        /// Continue and Start for Pause.
        /// </summary>
        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
                                                         new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));
            // Coming back from the pause screen leaves the current song playing; any other entry
            // starts it from the beginning.
            if (fromScreen.myName != "Pause2")
                GameManager.audio.PlaySong("WaitForDawn");
            base.SwappedHandler();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            background.LoadContent(content);
            background.Scale = new Vector2(.8f);
            paperBack.LoadContent(content);
            clouds.LoadContent(content);
            reverseClouds.LoadContent(content);

            Esau.LoadContent(content);
            Jacob.LoadContent(content);
            midWife.LoadContent(content);

            stew.LoadContent(content);

            campFire.LoadContent(content);

            talkBubble1.LoadContent(content);
            talkBubble2.LoadContent(content);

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

        }

        /// <summary>
        /// Called from Update once per frame. It first handles an A press that advances the phase,
        /// then checks whether the timeline has reached the current caption's peak and pauses
        /// there.
        /// </summary>
        public override void HandleInput()
        {
            // Hidden or transitioning screens ignore all input and leave the phase and storyboards
            // unchanged.
            if (currentScreenState != ScreenState.Active)
                return;

            // Back or Start opens "Pause2"; SwappedHandler uses that name to keep the music going
            // on return.
            if(GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause2");

            (GameManager.game as BOBGame).HoldBack();
            // HoldBack with 0 is called only while the storyboards are running; the call without
            // arguments is made on every active frame.
            if (!waitForResponse)
               (GameManager.game as BOBGame).HoldBack(0);

            // A presses count only while a caption is held, so pressing during a fade does
            // nothing.
            if (waitForResponse)
            {
                if (GameManager.input.KeyPressed(Keys.A) ||
                GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                {
                    // Each branch clears the wait, moves to the next phase, puts all three
                    // storyboards back at the peak where they stopped, restarts them and cuts the
                    // narration still playing. Returning at once keeps the peak checks below from
                    // stopping the storyboards again in the same frame.
                    if (currPhase == Phases.text1)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text2;
                        // Update advances the storyboards before HandleInput runs, so the pause
                        // can happen a little past 1.5 s; resetting to exactly 1.5 s keeps the
                        // three timelines aligned with the keyframes.
                        SetAllAnimations(TimeSpan.FromSeconds(1.5)); StartAllAnimation();
                        GameManager.audio.StopSound("116", true);
                        return;
                    }
                    if (currPhase == Phases.text2)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text3;
                        SetAllAnimations(TimeSpan.FromSeconds(5)); StartAllAnimation();
                        GameManager.audio.StopSound("117", true);
                        return;
                    }
                    if (currPhase == Phases.text3)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text4;
                        SetAllAnimations(TimeSpan.FromSeconds(8.5)); StartAllAnimation();
                        GameManager.audio.StopSound("118", true);
                        return;
                    }
                    if (currPhase == Phases.text4)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text5;
                        SetAllAnimations(TimeSpan.FromSeconds(12)); StartAllAnimation();
                        GameManager.audio.StopSound("119", true);
                        return;
                    }
                    if (currPhase == Phases.text5)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text6;
                        SetAllAnimations(TimeSpan.FromSeconds(15.5)); StartAllAnimation();
                        GameManager.audio.StopSound("120", true);
                        return;
                    }
                    if (currPhase == Phases.text6)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text7;
                        SetAllAnimations(TimeSpan.FromSeconds(19)); StartAllAnimation();
                        GameManager.audio.StopSound("121", true);
                        return;
                    }
                    if (currPhase == Phases.text7)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text8;
                        SetAllAnimations(TimeSpan.FromSeconds(22.5)); StartAllAnimation();

                        // At the seventh caption, Jacob walks to (450, 450) and Esau to (250, 450)
                        // as Esau finishes fading in.
                        Jacob.Walk(7, new Vector2(450, 450), new Vector2(.3f));
                        Esau.Walk(3, new Vector2(250, 450), new Vector2(.3f));
                        GameManager.audio.StopSound("122", true);
                        return;
                    }
                    if (currPhase == Phases.text8)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text9;
                        SetAllAnimations(TimeSpan.FromSeconds(26)); StartAllAnimation();
                        // Jacob walks to (350, 430) and faces up, away from the viewer, for the
                        // ninth caption.
                        Jacob.Walk(7, new Vector2(350 , 430), new Vector2(.25f));
                        Jacob.currDirection = Biblet.Direction.Up;
                        GameManager.audio.StopSound("123", true);
                        return;
                    }
                    if (currPhase == Phases.text9)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text10;
                        SetAllAnimations(TimeSpan.FromSeconds(29.5)); StartAllAnimation();
                        Jacob.Walk(7, new Vector2(325,450), new Vector2(.3f));
                        // Jacob turns back down to face the viewer as the stew appears in his
                        // hands.
                        Jacob.currDirection = Biblet.Direction.Down;

                        // The stew becomes visible only now; the constructor hid it and no opacity
                        // keys change it.
                        stew.Opacity = 1;
                        GameManager.audio.StopSound("124", true);
                        return;
                    }
                    if (currPhase == Phases.text10)
                    {
                        waitForResponse = false;
                        currPhase = Phases.end;
                        // The storyboards resume from 33 s so text10 fades out. From this frame
                        // HandleStew places the stew in Esau's hand while he eats with a shocked
                        // expression.
                        SetAllAnimations(TimeSpan.FromSeconds(33)); 
                        followJacob = false;
                        Esau.currExpression = Biblet.Expressions.shocked;
                        Esau.Eat();
                        StartAllAnimation();
                        GameManager.audio.StopSound("125", true);
                        return;
                    }
                    if (currPhase == Phases.end)
                    {
                        // The end branch does not return, so the check at the bottom of this
                        // method runs afterwards and keeps waitForResponse true.
                        GameManager.audio.StopSong(true);
                        GameManager.audio.StopAllSounds(true);
                        GameManager.screens.SwapScreen("EatABirthright", "SecondChaps", "SecondChaps");
                        GameManager.audio.PlaySong("Theme");
                        // The unlock flags are set in memory every time. They are written to
                        // storage only when a storage device is selected and the player is signed
                        // in, and the save uses that player's gamertag.
                        GameManager.data.games6Unlocked = true;
                        GameManager.data.story7Unlocked = true;
                        if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                            GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                    }
                }
            }
            // Each check fires once the timeline reaches its caption's peak. Here, for text1, it
            // fires at 1.5 s; a timeline at 1.52 s counts.
            if (currPhase == Phases.text1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(1.5))
            {
                
                // The check fires again on every frame while waiting, but !waitForResponse means
                // the narration starts only on the first frame. Later captions also stop the
                // previous caption's sound first.
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.PlaySound("116");
                }
                waitForResponse = true;
                // Stopping all three storyboards holds the caption at full opacity and keeps the
                // Biblets' opacities and the cry events frozen until the next press.
                StopAllAnimation();
            }
            if (currPhase == Phases.text2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(5))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("116", true);
                    GameManager.audio.PlaySound("117");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(8.5))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("117", true);
                    GameManager.audio.PlaySound("118");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(12))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("118", true);
                    GameManager.audio.PlaySound("119");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text5 && textAnimation.positionInTime >= TimeSpan.FromSeconds(15.5))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("119", true);
                    GameManager.audio.PlaySound("120");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text6 && textAnimation.positionInTime >= TimeSpan.FromSeconds(19))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("120", true);
                    GameManager.audio.PlaySound("121");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text7 && textAnimation.positionInTime >= TimeSpan.FromSeconds(22.5))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("121", true);
                    GameManager.audio.PlaySound("122");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text8 && textAnimation.positionInTime >= TimeSpan.FromSeconds(26))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("122", true);
                    GameManager.audio.PlaySound("123");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text9 && textAnimation.positionInTime >= TimeSpan.FromSeconds(29.5))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("123", true);
                    GameManager.audio.PlaySound("124");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text10 && textAnimation.positionInTime >= TimeSpan.FromSeconds(33))
            {
                
                if (GameManager.data.narration && !waitForResponse)
                {
                    GameManager.audio.StopSound("124", true);
                    GameManager.audio.PlaySound("125");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            // In the end phase the storyboards keep running without a pause point, so text10 fades
            // out while the screen waits for the final press.
            if (currPhase == Phases.end)
            {
                waitForResponse = true;
            }

            base.HandleInput();
        }
        #region storyboard handlers
        /// <summary>
        /// Runs from boysCry at the 12 s and 15.5 s keys.
        /// </summary>
        public void Cry(object sender, EventArgs e)
        {
            GameManager.audio.PlaySound("Baby Crying");
        }
        #endregion

        /// <summary>
        /// The storyboards are advanced before HandleInput, so the pause checks see this frame's
        /// timeline position.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            ScrollClouds(gameTime);
            HandleStew(gameTime);

            textAnimation.Update(gameTime);
            bibletsAnimation.Update(gameTime);

            Esau.Update(gameTime);
            Jacob.Update(gameTime);
            midWife.Update(gameTime);

            // The storyboard values overwrite whatever opacity the Biblets had, so setting their
            // opacity elsewhere has no lasting effect.
            Esau.Opacity = (float)bibletsAnimation.UpdateValue("Fade In");
            midWife.Opacity = (float)bibletsAnimation.UpdateValue("Wife");
            // Jacob has no channel of his own and copies Esau's fade: invisible until 19 s and
            // fully shown by 22.5 s.
            Jacob.Opacity = Esau.Opacity;

            campFire.Update(gameTime);

            // Input is read after the storyboards move, so a caption pause takes effect in the
            // same frame its peak is reached.
            HandleInput();
            base.Update(gameTime);
            // boysCry advances after HandleInput, so a pause triggered this frame stops it before
            // it moves.
            boysCry.Update(gameTime);
        }

        /// <summary>
        /// Runs every frame and so tracks whatever Walk does to the Biblets' hand positions and
        /// scale.
        /// </summary>
        public void HandleStew(GameTime gameTime)
        {
            if (followJacob)
            {
                // The stew sits midway between Jacob's hands and is drawn three times his scale;
                // at his starting scale of 0.225, its scale is 0.675.
                stew.Position = (Jacob.LeftHandPosition + Jacob.RightHandPosition) / 2;
                stew.Scale = Jacob.Scale * 3;
            }
            else
            {
                // After the final press the stew moves to 20 pixels left of Esau's right hand,
                // still at three times his scale.
                stew.Position = Esau.RightHandPosition - new Vector2(20, 0);
                stew.Scale = Esau.Scale * 3;
            }
        }
        /// <summary>
        /// Both layers move 10 pixels per second in opposite directions and jump back to x = 640
        /// when they have gone 1022 pixels, which takes about 102 seconds.
        /// </summary>
        private void ScrollClouds(GameTime gameTime)
        {
            clouds.Position += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
            // The limit is 1280 · 1.3 − 2 = 1662, so the right-moving layer wraps after travelling
            // from 640 to past 1662.
            if (clouds.Position.X > 1280 * 1.3f - 2)
                clouds.Position = new Vector2(640, 100);

            reverseClouds.Position -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
            // The limit is −1280 · 0.3 + 2 = −382, which is also 1022 pixels from 640.
            if (reverseClouds.Position.X < -1280 * 0.3f + 2)
                reverseClouds.Position = new Vector2(640, 100);
        }
        /// <summary>
        /// Sets one shared time on all three storyboards so captions, Biblet fades and cry events
        /// stay in step when a press resumes the scene.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            textAnimation.positionInTime = time;
            bibletsAnimation.positionInTime = time;
            boysCry.PositionInTime = time;
        }
        public void StartAllAnimation()
        {
            textAnimation.Start();
            bibletsAnimation.Start();
            boysCry.Start();
        }
        /// <summary>
        /// Called each frame while a caption is held and stopped again on every one of those
        /// frames.
        /// </summary>
        public void StopAllAnimation()
        {
            textAnimation.Stop();
            bibletsAnimation.Stop();
            boysCry.Stop();
        }
        /// <summary>
        /// Draws in three batches: the paper backdrop over the whole screen, then the clipped scene
        /// and clouds, then the clipped characters, bubbles and captions on top.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // Everything drawn with scissorState is clipped to a 1022 × 575 region whose top-left
            // corner is at (128, 72).
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // This batch passes no rasterizer state, so the paper backdrop is not clipped and
            // fills the area around the scissor region.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null);
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);
            background.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);

            campFire.Draw(spriteBatch, new Vector2(355, 480), Color.White);

            // Each cloud layer is drawn at its position and one texture width behind it, so when
            // ScrollClouds resets the position, the second copy covers the jump.
            Vector2 offset = new Vector2(clouds.Width, 0);

            clouds.Draw(spriteBatch, clouds.Position, Color.White);
            clouds.Draw(spriteBatch, clouds.Position - offset, Color.White);

            // The reverse layer is grey at half strength so it reads as a fainter second cloud
            // layer.
            reverseClouds.Draw(spriteBatch, reverseClouds.Position, Color.Gray * 0.5f);
            reverseClouds.Draw(spriteBatch, reverseClouds.Position +  offset, Color.Gray * 0.5f);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);

            // Draw order sets layering: the stew is drawn after Jacob and Esau so it shows on top
            // of their hands, and the midwife is drawn over all three.
            Esau.Draw(spriteBatch);
            Jacob.Draw(spriteBatch);
            stew.Draw(spriteBatch);
            midWife.Draw(spriteBatch);

            talkBubble1.Draw(spriteBatch, new Vector2(950, 320), Color.White);
            talkBubble2.Draw(spriteBatch, new Vector2(950, 320), Color.White);

            // All ten captions are drawn every frame at the same spot; their opacity keys leave at
            // most the current one and its neighbour in a fade partly visible.
            text1.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text2.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text3.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text4.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text5.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text6.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text7.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text8.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text9.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            text10.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 200), Color.White);
            // The base screen draws inside the last clipped batch, on top of the captions.
            base.Draw(spriteBatch, primBatch);
            spriteBatch.End();
        }
    }
}
