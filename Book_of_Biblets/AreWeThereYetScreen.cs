#region File Description
//-----------------------------------------------------------------------------
// AreWeThereYetScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
#endregion

namespace Book_of_Biblets
{
    /// <summary>
    /// Plays a narrated, illustrated story scene as a paged slideshow that runs on one shared
    /// timeline. SetAllAnimations, StartAllAnimation and StopAllAnimation keep the text, sky and
    /// event storyboards moving together. HandleInput halts them when a page reaches full opacity
    /// and plays its narration, then on an A press advances currPhase and resumes from that time.
    /// Event keys on the timeline move the camera and characters across four 1280-wide desert
    /// panels, an Egypt view and a land-choice view. Update advances everything and then calls
    /// HandleInput, and Draw layers a backdrop, the camera-space world and fixed screen text inside
    /// a scissor rectangle.
    /// </summary>
    public class AreWeThereYetScreen : Screen
    {
        #region Phases

        /// <summary>
        /// One value per narrated page, in the order HandleInput walks through them; end is the
        /// state after the last page, where the next A press leaves the screen.
        /// </summary>
        public enum Phases { text1, text2, text3, text4, text5, text6, text7, text8, text9, text10, text11, text12, text13, text14, text15, text16, text17, text18, text19, text20, text21, text22, end };
        #endregion

        #region Storyboards and Variables

        /// <summary>
        /// textAnimation, skyAnimation and the event storyboard egyptAnimation share a single clock
        /// through the helper methods. girlTalkAnimation, bathroomAnimation and thereYetAnimation
        /// are short speech-bubble fades restarted from zero each time. altarAnimation runs once
        /// from the first camera move.
        /// </summary>
        private SpriteStoryBoard skyAnimation, textAnimation, girlTalkAnimation, bathroomAnimation, thereYetAnimation, altarAnimation;

        /// <summary>
        /// Rebuilt in both Initialize and Draw with scissor testing on, so that sprite batches
        /// passed this state are clipped to the rectangle set on the device.
        /// </summary>
        RasterizerState scissorState;

        /// <summary>
        /// Countdowns until the first poke, wrestle, bathroom bubble and "there yet" bubble. They
        /// only tick while kidsAnnoy is true, and each is reset to a random delay when it fires.
        /// </summary>
        public TimeSpan timeTilPoke = TimeSpan.FromSeconds(10.0d);
        public TimeSpan timeTilWrestle = TimeSpan.FromSeconds(8.0d);
        public TimeSpan timeTilBathroom = TimeSpan.FromSeconds(9.0d);
        public TimeSpan timeTilThereYet = TimeSpan.FromSeconds(11.0d);
        /// <summary>
        /// A single generator shared by all four countdown resets.
        /// </summary>
        public Random rand = new Random();
        
        /// <summary>
        /// Every world-space sprite batch in Draw uses this camera's view; the page-turn branches
        /// and the Egypt handlers move it between panels.
        /// </summary>
        Camera2D cam;

        /// <summary>
        /// Positions captured at the start of a poke or wrestle sequence so the kids can walk back
        /// to them afterwards; kidSpot3 is for kid3, kidSpot1 and kidSpot2 are for kid1 and kid2.
        /// </summary>
        Vector2 kidSpot1, kidSpot2, kidSpot3;

        /// <summary>
        /// Starts at text1, so the first page's threshold check in HandleInput is live as soon as
        /// the screen updates.
        /// </summary>
        public Phases currPhase = Phases.text1;

        /// <summary>
        /// waitForResponse is true while the timeline is halted on a page and the A button is
        /// awaited; it also limits narration to the first frame of each halt. drawExtension is
        /// turned on by ChooseLand to draw the extra left-hand panel.
        /// </summary>
        bool waitForResponse = false, drawExtension = false;
        #endregion

        #region Sprites and Bibltes

        Sprite background = new Sprite("AreWeThereYet//desert background");
        Sprite pharoahBack = new Sprite("AreWeThereYet//background pharoah");

        Sprite black = new Sprite("Water-Logged//black screen");
        Sprite paperBack = new Sprite("PaperBack");

        Sprite sky = new Sprite("AreWeThereYet//sky");
        Sprite sun = new Sprite("sun animation", 1, 12, 200, 200, 12, 5);
        Sprite sign = new Sprite("AreWeThereYet//sign");
        Sprite tree = new Sprite("AreWeThereYet//tree 4");
        Sprite tent = new Sprite("AreWeThereYet//tent");
        Sprite altar = new Sprite("AreWeThereYet//altar");
        Sprite river = new Sprite("AreWeThereYet//river");
        Sprite extension = new Sprite("AreWeThereYet//desert extension");
        /// <summary>
        /// An animated strip advanced in Update and played by TentsPopup; it is only drawn once
        /// drawExtension is set.
        /// </summary>
        Sprite tents = new Sprite("AreWeThereYet//tent sprites", 7, 1, 1280, 200, 7, 0);

        public Biblet abram = new Biblet("AreWeThereYet//Abram", "AreWeThereYet//Abram back", null, "Misc//blue eye", new Vector2(775, 460));
        public Biblet sarai = new Biblet("AreWeThereYet//Sarai", "AreWeThereYet//Sarai back", null, "Misc//green eye", new Vector2(710, 460));
        public Biblet pharoah = new Biblet("AreWeThereYet//Pharoah", "Misc//green eye", new Vector2(4165, 310));
        public Biblet tarah = new Biblet("AreWeThereYet//Tereh", "Misc//brown eye", new Vector2(980, 435));
        public Biblet lot = new Biblet("AreWeThereYet//Lot", "Misc//brown eye", new Vector2(290, 460));
        public Biblet man1 = new Biblet("AreWeThereYet//man 1", "Misc//brown eye", new Vector2(200, 460));
        public Biblet man2 = new Biblet("AreWeThereYet//man 2", "Misc//green eye", new Vector2(900, 435));
        public Biblet woman1 = new Biblet("AreWeThereYet//woman 1", "Misc//blue eye", new Vector2(380, 450));
        public Biblet woman2 = new Biblet("AreWeThereYet//woman 2", "Misc//green eye", new Vector2(450, 450));
        public Biblet kid1 = new Biblet("AreWeThereYet//kid 1", "Misc//brown eye", new Vector2(860, 480));
        public Biblet kid2 = new Biblet("AreWeThereYet//kid 2", "Misc//blue eye", new Vector2(937, 480));
        public Biblet kid3 = new Biblet("AreWeThereYet//kid 3", "Misc//green eye", new Vector2(590, 480));
        public Biblet kid4 = new Biblet("AreWeThereYet//kid 4", "Misc//blue eye", new Vector2(520, 480));

        /// <summary>
        /// Both donkeys start facing right, the grey one off the left edge at x -100. They stay
        /// still until the first A press calls Walk on them.
        /// </summary>
        Donkey greyDonkey = new Donkey(new Vector2(-100, 460), new Vector2(0.7f), Donkey.DonkeyDirection.right);
        Donkey tanDonkey = new Donkey(new Vector2(200, 470), new Vector2(0.777f), Donkey.DonkeyDirection.right);

        /// <summary>
        /// Three-step poke sequence for kid3: walk over, poke, walk back. It is rewound and
        /// restarted by BeginPoke.
        /// </summary>
        public EventStoryBoard kidPoke = new EventStoryBoard();

        /// <summary>
        /// Turned on by the page-turn to text8 and off again by the turn to text11. Only while it
        /// is true does Update count down the four mischief timers.
        /// </summary>
        bool kidsAnnoy = false;
        
        /// <summary>
        /// Seven-step scuffle between kid1 and kid2, rewound and restarted by BeginWrestling.
        /// </summary>
        public EventStoryBoard boysWrestling = new EventStoryBoard();

        /// <summary>
        /// Event storyboard whose keys fire the scene changes at 35, 54, 56.5, 63 and 69 seconds of
        /// the shared timeline.
        /// </summary>
        public EventStoryBoard egyptAnimation = new EventStoryBoard();

        /// <summary>
        /// Page sprites text1 to text22, which match Phases text1 to text22 and the keys "1" to
        /// "22" in textAnimation; each one is faded in and out purely by opacity keys.
        /// </summary>
        public Sprite text1 = new Sprite("AreWeThereYet//Text//98");
        public Sprite text2 = new Sprite("AreWeThereYet//Text//98b");
        public Sprite text3 = new Sprite("AreWeThereYet//Text//99");
        public Sprite text4 = new Sprite("AreWeThereYet//Text//99b");
        public Sprite text5 = new Sprite("AreWeThereYet//Text//100");
        public Sprite text6 = new Sprite("AreWeThereYet//Text//101");
        public Sprite text7 = new Sprite("AreWeThereYet//Text//102");
        public Sprite text8 = new Sprite("AreWeThereYet//Text//103");
        public Sprite text9 = new Sprite("AreWeThereYet//Text//104");
        public Sprite text10 = new Sprite("AreWeThereYet//Text//105");
        public Sprite text11 = new Sprite("AreWeThereYet//Text//106");
        public Sprite text12 = new Sprite("AreWeThereYet//Text//106a");
        public Sprite text13 = new Sprite("AreWeThereYet//Text//107");
        public Sprite text14 = new Sprite("AreWeThereYet//Text//108");
        public Sprite text15 = new Sprite("AreWeThereYet//Text//108a");
        public Sprite text16 = new Sprite("AreWeThereYet//Text//109");
        public Sprite text17 = new Sprite("AreWeThereYet//Text//110");
        public Sprite text18 = new Sprite("AreWeThereYet//Text//111");
        public Sprite text19 = new Sprite("AreWeThereYet//Text//112");
        public Sprite text20 = new Sprite("AreWeThereYet//Text//113");
        public Sprite text21 = new Sprite("AreWeThereYet//Text//114");
        public Sprite text22 = new Sprite("AreWeThereYet//Text//115");

        /// <summary>
        /// Stars are faded by skyAnimation. The map is an overlay that starts opaque and fades out
        /// by 14.5 s, and the speech bubbles ThereYet, Bathroom and Poke only appear after that
        /// time.
        /// </summary>
        public Sprite stars = new Sprite("AreWeThereYet//stars");
        public Sprite map = new Sprite("AreWeThereYet//background map");

        /// <summary>
        /// Speech-bubble images whose opacity is driven by girlTalkAnimation, thereYetAnimation and
        /// bathroomAnimation.
        /// </summary>
        public Sprite touch = new Sprite("AreWeThereYet//touch");
        public Sprite thereYet = new Sprite("AreWeThereYet//there yet");
        public Sprite bathroom = new Sprite("AreWeThereYet//bathroom");
        #endregion

        #region Constructor, Initialize and LoadContent

        /// <summary>
        /// Builds every storyboard up front and leaves the screen hidden until the screen manager
        /// shows it. textAnimation, kidPoke and boysWrestling are started here, so the kids fidget
        /// and the first page starts fading in from the first update.
        /// </summary>
        public AreWeThereYetScreen()
            : base()
        {
            // Places the audio listener at the middle of a 1280x720 view.
            GameManager.audio.ListenerPosition = new Vector3(new Vector2(640, 360), 10);

            //screen element inits
            currentScreenState = ScreenState.Hidden;
            pharoahBack.Scale = new Vector2(0.8f);
            map.Scale = new Vector2(0.8f);

            
            // abram and sarai are given opposite arguments to HoldHand, one true and one false.
            abram.Scale = new Vector2(0.35f); abram.HoldHand(true);
            sarai.Scale = new Vector2(0.35f); sarai.HoldHand(false);

            pharoah.Scale = new Vector2(0.15f);
            
            tarah.Scale = new Vector2(0.35f);
            lot.Scale = new Vector2(0.35f);

            man1.Scale = new Vector2(0.35f);
            man2.Scale = new Vector2(0.34f);
            woman1.Scale = new Vector2(0.32f);
            woman2.Scale = new Vector2(0.32f);

            kid1.Scale = new Vector2(0.25f);
            // Sets a starting pose on kid2 before any scuffle runs.
            kid2.Scale = new Vector2(0.25f); kid2.Poke(false);
            kid3.Scale = new Vector2(0.26f);
            kid4.Scale = new Vector2(0.26f);

            sign.Scale = new Vector2(0.5f);

            // The river strip begins at x 5500. MoveRiver wraps it back to this spot, and it is
            // drawn only while the Egypt background is in use.
            river.Position = new Vector2(5500, 500);

            tents.Scale = new Vector2(0.9f);

            //storyboard inits

            //Kid Poking/Touching
            kidPoke.AddEventKey(TimeSpan.FromSeconds(0.5), new StoryBoardHandler(WalkOverToPoke));
            kidPoke.AddEventKey(TimeSpan.FromSeconds(1), new StoryBoardHandler(Poke));
            kidPoke.AddEventKey(TimeSpan.FromSeconds(1.5), new StoryBoardHandler(WalkBackPoke));
            // Started at once so the poke loops from the start. Since only BeginPoke rewinds it,
            // it plays through once here until the kidsAnnoy timers take over.
            kidPoke.Start();

            //Girl talk
            girlTalkAnimation = new SpriteStoryBoard(touch);
            // A 2-second bubble that fades in for 1 s and out for 1 s. The bathroom bubble below
            // takes 3 s and the "there yet" bubble takes 2 s.
            girlTalkAnimation.AddOpacityKey(new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(1), 1), new Keyframe(TimeSpan.FromSeconds(2), 0));

            bathroomAnimation = new SpriteStoryBoard(bathroom);
            bathroomAnimation.AddOpacityKey(new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(1.5), 1), new Keyframe(TimeSpan.FromSeconds(3), 0));

            thereYetAnimation = new SpriteStoryBoard(thereYet);
            thereYetAnimation.AddOpacityKey(new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(1), 1), new Keyframe(TimeSpan.FromSeconds(2), 0));

            //Brother Storyboard
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(0.5), new StoryBoardHandler(WalkTowardsBrother));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(1), new StoryBoardHandler(PunchBrother));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(1.2), new StoryBoardHandler(BrotherStumble));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(2.1), new StoryBoardHandler(WalkTowardsPuncher));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(2.7), new StoryBoardHandler(PunchPuncher));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(2.9), new StoryBoardHandler(PuncherStumble));
            boysWrestling.AddEventKey(TimeSpan.FromSeconds(3.8), new StoryBoardHandler(PuncherWalksBack));
            // Like kidPoke, this runs once from construction; the text6 and text10 page-turns stop
            // it.
            boysWrestling.Start();

            //Sky storyboard
            skyAnimation = new SpriteStoryBoard(sky);
            // Links the stars and sun to skyAnimation by name so the keys below can target them
            // along with the sky sprite itself.
            skyAnimation.ConnectSprite("Stars", stars);
            skyAnimation.ConnectSprite("Sun", sun);

            // The sky stays white until 15 s and then darkens to black by 23.5 s, the peak of page
            // 7, so the stop after the first camera move turns to night.
            skyAnimation.AddColorKey(TimeSpan.Zero, Color.White);
            skyAnimation.AddColorKey(TimeSpan.FromSeconds(15), Color.White);
            skyAnimation.AddColorKey(TimeSpan.FromSeconds(23.5), Color.Black);

            // The stars stay hidden until 20 s and reach full opacity at 23.5 s, matching the
            // darkened sky. The key at 30 s hides them again.
            skyAnimation.AddOpacityKey(TimeSpan.Zero, "Stars", 0.0f);
            skyAnimation.AddOpacityKey(TimeSpan.FromSeconds(20), "Stars", 0.0f);
            skyAnimation.AddOpacityKey(TimeSpan.FromSeconds(23.5), "Stars", 1.0f);

            skyAnimation.AddPositionKey(TimeSpan.Zero, "Sun", new Vector2(1000, 350));
            skyAnimation.AddPositionKey(TimeSpan.FromSeconds(23.5), "Sun", new Vector2(1000, 450));

            skyAnimation.AddOpacityKey(TimeSpan.FromSeconds(30), "Stars", 0.0f);

            skyAnimation.AddPositionKey(TimeSpan.Zero, "Sun", new Vector2(1000, 350));
            skyAnimation.AddPositionKey(TimeSpan.FromSeconds(40), "Sun", new Vector2(1000, 350));

            // Returns the sky colour to white by 40 s; from 23.5 s to 40 s it lightens again, and
            // the Egypt scene starts at 35 s within that span.
            skyAnimation.AddColorKey(TimeSpan.FromSeconds(40), Color.White);

            //Main Text Storyboard
            text1.Scale = new Vector2(0.8f);
            text4.Scale = new Vector2(0.8f);
            text2.Scale = new Vector2(0.8f);
            text3.Scale = new Vector2(0.8f);
            text5.Scale = new Vector2(0.8f);
            text6.Scale = new Vector2(0.8f);
            text7.Scale = new Vector2(0.8f);
            text8.Scale = new Vector2(0.8f);
            text9.Scale = new Vector2(0.8f);
            text10.Scale = new Vector2(0.8f);
            text11.Scale = new Vector2(0.8f);
            text12.Scale = new Vector2(0.8f);
            text13.Scale = new Vector2(0.8f);
            text14.Scale = new Vector2(0.8f);
            text15.Scale = new Vector2(0.8f);
            text16.Scale = new Vector2(0.8f);
            text17.Scale = new Vector2(0.8f);
            text18.Scale = new Vector2(0.8f);
            text19.Scale = new Vector2(0.8f);
            text20.Scale = new Vector2(0.8f);
            text21.Scale = new Vector2(0.8f);
            text22.Scale = new Vector2(0.8f);

            // One storyboard owns every page, the map and the black fade. Because all pages share
            // a single clock, the one positionInTime set by SetAllAnimations decides which page is
            // visible.
            textAnimation = new SpriteStoryBoard(
                       new KeyValuePair<string, Sprite>("1", text1),
                       new KeyValuePair<string, Sprite>("map", map),
                       new KeyValuePair<string, Sprite>("2", text2),
                       new KeyValuePair<string, Sprite>("3", text3),
                       new KeyValuePair<string, Sprite>("4", text4),
                       new KeyValuePair<string, Sprite>("5", text5),
                       new KeyValuePair<string, Sprite>("6", text6),
                       new KeyValuePair<string, Sprite>("7", text7),
                       new KeyValuePair<string, Sprite>("8", text8),
                       new KeyValuePair<string, Sprite>("9", text9),
                       new KeyValuePair<string, Sprite>("10", text10),
                       new KeyValuePair<string, Sprite>("11", text11),
                       new KeyValuePair<string, Sprite>("12", text12),
                       new KeyValuePair<string, Sprite>("13", text13),
                       new KeyValuePair<string, Sprite>("14", text14),
                       new KeyValuePair<string, Sprite>("15", text15),
                       new KeyValuePair<string, Sprite>("16", text16),
                       new KeyValuePair<string, Sprite>("17", text17),
                       new KeyValuePair<string, Sprite>("18", text18),
                       new KeyValuePair<string, Sprite>("19", text19),
                       new KeyValuePair<string, Sprite>("20", text20),
                       new KeyValuePair<string, Sprite>("21", text21),
                       new KeyValuePair<string, Sprite>("22", text22),
                       new KeyValuePair<string, Sprite>("black", black));

            // Three one-second fades to black, peaking at 35, 54 and 56.5 s. These are the times
            // egyptAnimation fires Egypt, ReturnFromEgypt and ChooseLand, so each scene swap
            // happens while the screen is fully covered.
            textAnimation.AddOpacityKey("black", new Keyframe(TimeSpan.Zero, 0),
                                                 new Keyframe(TimeSpan.FromSeconds(34),0),
                                                 new Keyframe(TimeSpan.FromSeconds(35),1),
                                                 new Keyframe(TimeSpan.FromSeconds(36),0),
                                                 new Keyframe(TimeSpan.FromSeconds(53),0),
                                                 new Keyframe(TimeSpan.FromSeconds(54),1),
                                                 new Keyframe(TimeSpan.FromSeconds(55),0),
                                                 new Keyframe(TimeSpan.FromSeconds(55.5),0),
                                                 new Keyframe(TimeSpan.FromSeconds(56.5),1),
                                                 new Keyframe(TimeSpan.FromSeconds(57.5),0));

            // The map stays fully opaque through the first four pages and fades out between 13 and
            // 14.5 s, just after page 4 peaks.
            textAnimation.AddOpacityKey("map", new Keyframe(TimeSpan.Zero, 1), 
                                               new Keyframe(TimeSpan.FromSeconds(1.5), 1),
                                               new Keyframe(TimeSpan.FromSeconds(13), 1),
                                               new Keyframe(TimeSpan.FromSeconds(14.5), 0));

            // Page 1 peaks at 1.5 s. HandleInput halts there, and the first A press resumes from
            // 1.5 s, so this page fades out while page 2 is still hidden until 3.5 s.
            textAnimation.AddOpacityKey("1", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(1.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(3), 0));

            textAnimation.AddOpacityKey("2", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(3.5),0),
                                             new Keyframe(TimeSpan.FromSeconds(5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(6.5), 0));

            textAnimation.AddOpacityKey("3", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(7), 0),
                                             new Keyframe(TimeSpan.FromSeconds(8.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(10), 0));

            textAnimation.AddOpacityKey("4", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(10.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(13), 1),
                                             new Keyframe(TimeSpan.FromSeconds(14.5), 0));

            textAnimation.AddOpacityKey("5", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(15), 0),
                                             new Keyframe(TimeSpan.FromSeconds(16.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(18), 0));

            textAnimation.AddOpacityKey("6", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(18.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(20), 1),
                                             new Keyframe(TimeSpan.FromSeconds(21.5), 0));

            textAnimation.AddOpacityKey("7", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(22), 0),
                                             new Keyframe(TimeSpan.FromSeconds(23.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(25), 0));

            textAnimation.AddOpacityKey("8", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(25.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(27), 1),
                                             new Keyframe(TimeSpan.FromSeconds(28.5), 0));

            textAnimation.AddOpacityKey("9", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(29), 0),
                                             new Keyframe(TimeSpan.FromSeconds(30.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(32), 0));

            textAnimation.AddOpacityKey("10", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(32.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(34), 1),
                                             new Keyframe(TimeSpan.FromSeconds(35.5), 0));

            textAnimation.AddOpacityKey("11", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(36), 0),
                                             new Keyframe(TimeSpan.FromSeconds(37.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(39), 0));

            textAnimation.AddOpacityKey("12", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(39.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(41), 1),
                                             new Keyframe(TimeSpan.FromSeconds(42.5), 0));

            textAnimation.AddOpacityKey("13", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(43), 0),
                                             new Keyframe(TimeSpan.FromSeconds(44.5), 1),
                                             new Keyframe(TimeSpan.FromSeconds(46), 0));

            textAnimation.AddOpacityKey("14", new Keyframe(TimeSpan.Zero, 0),
                                             new Keyframe(TimeSpan.FromSeconds(46.5), 0),
                                             new Keyframe(TimeSpan.FromSeconds(48), 1),
                                             new Keyframe(TimeSpan.FromSeconds(49.5), 0));

            textAnimation.AddOpacityKey("15", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(50), 0),
                                              new Keyframe(TimeSpan.FromSeconds(51.5), 1),
                                              new Keyframe(TimeSpan.FromSeconds(53), 0));

            textAnimation.AddOpacityKey("16", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(53.5), 0),
                                              new Keyframe(TimeSpan.FromSeconds(55), 1),
                                              new Keyframe(TimeSpan.FromSeconds(56.5), 0));

            textAnimation.AddOpacityKey("17", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(57), 0),
                                              new Keyframe(TimeSpan.FromSeconds(58.5), 1),
                                              new Keyframe(TimeSpan.FromSeconds(60), 0));

            textAnimation.AddOpacityKey("18", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(60.5), 0),
                                              new Keyframe(TimeSpan.FromSeconds(62), 1),
                                              new Keyframe(TimeSpan.FromSeconds(63.5), 0));

            textAnimation.AddOpacityKey("19", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(64), 0),
                                              new Keyframe(TimeSpan.FromSeconds(65.5), 1),
                                              new Keyframe(TimeSpan.FromSeconds(67), 0));

            textAnimation.AddOpacityKey("20", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(67.5), 0),
                                              new Keyframe(TimeSpan.FromSeconds(69), 1),
                                              new Keyframe(TimeSpan.FromSeconds(70.5), 0));

            textAnimation.AddOpacityKey("21", new Keyframe(TimeSpan.Zero, 0),
                                              new Keyframe(TimeSpan.FromSeconds(71), 0),
                                              new Keyframe(TimeSpan.FromSeconds(72.5), 1),
                                              new Keyframe(TimeSpan.FromSeconds(74), 0));

            // Page 22 follows its own timing: it is hidden until 74.5 s, rises over 3.2 s to a
            // peak at 77.7 s and fades out over 0.8 s by 78.5 s. HandleInput and the text22 branch
            // both use 77.7.
            textAnimation.AddOpacityKey("22", new Keyframe(TimeSpan.Zero, 0), 
                                              new Keyframe(TimeSpan.FromSeconds(74.5), 0),
                                              new Keyframe(TimeSpan.FromSeconds(77.7), 1),
                                              new Keyframe(TimeSpan.FromSeconds(78.5), 0));

            // Begins the first page's fade-in right away, and HandleInput stops it when it reaches
            // 1.5 s.
            textAnimation.Start();

            altarAnimation = new SpriteStoryBoard(altar);
            // The altar fades in over 4.5 s and is started by the A press that sends the group to the
            // second stop.
            altarAnimation.AddOpacityKey(new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(4.5), 1));

            // These times must match the black-fade peaks and the page timings. For example, the
            // text11 page-turn resumes at 34 s, the black fade peaks at 35 s, Egypt fires, and
            // page 11 peaks at 37.5 s.
            egyptAnimation.AddEventKey(TimeSpan.FromSeconds(35), new StoryBoardHandler(Egypt));
            egyptAnimation.AddEventKey(TimeSpan.FromSeconds(54), new StoryBoardHandler(ReturnFromEgypt));
            egyptAnimation.AddEventKey(TimeSpan.FromSeconds(56.5), new StoryBoardHandler(ChooseLand));
            egyptAnimation.AddEventKey(TimeSpan.FromSeconds(63), new StoryBoardHandler(LotGoes));
            egyptAnimation.AddEventKey(TimeSpan.FromSeconds(69), new StoryBoardHandler(TentsPopup));

            // Starts centred on (640, 360), where the first sky copy and the first background
            // panel lie.
            cam = new Camera2D(new Vector2(640, 360), 1.0f, 0.0f);
        }


        /// <summary>
        /// Runs when this screen becomes current. It sets the control bar to A "Continue" and Start
        /// "Pause" and starts the scene's song.
        /// </summary>
        public override void SwappedHandler()
        {
            (GameManager.game as BOBGame).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
                new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));

            // Returning from the pause screen keeps the song that is already playing instead of
            // starting it over.
            if(fromScreen.myName != "Pause2") GameManager.audio.PlaySong("Night Cave");
            base.SwappedHandler();
        }


        /// <summary>
        /// Normal initialize
        /// </summary>
        public override
        void Initialize()
        {
            // Enable the ScissorTestEnable Feature
            scissorState = new RasterizerState();
            // The rectangle is 1022x575 pixels starting at (128, 72), so world and text drawing
            // are clipped to that frame while the paper backdrop fills the full screen.
            scissorState.ScissorTestEnable = true;

            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            base.Initialize();
        }

        /// <summary>
        /// Loads graphics content for this screen. 
        /// </summary>
        public override
        void LoadContent()
        {
            // Every sprite drawn by this screen is loaded here except the two replacement
            // backgrounds, which ReturnFromEgypt and ChooseLand create and load when they run.
            black.LoadContent(content);
            background.LoadContent(content);
            paperBack.LoadContent(content);

            touch.LoadContent(content);
            bathroom.LoadContent(content);
            thereYet.LoadContent(content);

            sky.LoadContent(content);
            stars.LoadContent(content);
            sun.LoadContent(content);
            map.LoadContent(content);

            
            greyDonkey.LoadContent(content);
            tanDonkey.LoadContent(content);


            sign.LoadContent(content);
            tree.LoadContent(content);
            tent.LoadContent(content);
            altar.LoadContent(content);
            pharoahBack.LoadContent(content);
            river.LoadContent(content);
            extension.LoadContent(content);
            tents.LoadContent(content);

            abram.LoadContent(content);
            sarai.LoadContent(content);
            pharoah.LoadContent(content);
            tarah.LoadContent(content);
            lot.LoadContent(content);
            man1.LoadContent(content);
            man2.LoadContent(content);
            woman1.LoadContent(content);
            woman2.LoadContent(content);
            kid1.LoadContent(content);
            kid2.LoadContent(content);
            kid3.LoadContent(content);
            kid4.LoadContent(content);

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
            text11.LoadContent(content);
            text12.LoadContent(content);
            text13.LoadContent(content);
            text14.LoadContent(content);
            text15.LoadContent(content);
            text16.LoadContent(content);
            text17.LoadContent(content);
            text18.LoadContent(content);
            text19.LoadContent(content);
            text20.LoadContent(content);
            text21.LoadContent(content);
            text22.LoadContent(content);

            base.LoadContent();
        }

        #endregion

        #region Update and Input

        /// <summary>
        /// Handles pause and page-turn input and then checks whether the current page has reached
        /// its halt time. An A press only acts while waitForResponse is set; it advances one phase
        /// and returns at once, so the threshold checks wait until the next frame.
        /// </summary>
        public override void HandleInput()
        {
            //pause screen
            if (currentScreenState != ScreenState.Active)
                return;
            // Back on the keyboard or Start on the player's pad opens the pause screen; the A
            // handling below still runs in this same frame.
            if (GameManager.input.KeyPressed(Keys.Back)
                    || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause2");

            //control bar holdbacks
            (GameManager.game as BOBGame).HoldBack();
            // HoldBack with index 0 is only called while no page is waiting for A.
            if (!waitForResponse) (GameManager.game as BOBGame).HoldBack(0);

            if (waitForResponse)
            {
                if (GameManager.input.KeyPressed(Keys.A)
                    || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                {
                    // Each branch follows the same pattern: clear the wait, move currPhase one
                    // step forward, reset all three storyboards to the halt time of the page just
                    // read, restart them, stop that page's narration clip and return. Some
                    // branches also move the camera and cast or start or stop storyboards.
                    if(currPhase == Phases.text1)
                    {
                        waitForResponse = false;

                        //advance phase
                        currPhase = Phases.text2;

                        // 1.5 s is where page 1 halted. Resetting to it undoes any overshoot from
                        // the halting frame, so the timeline carries on exactly from the
                        // full-opacity key.
                        SetAllAnimations(TimeSpan.FromSeconds(1.5));
                        StartAllAnimation();

                        // The donkeys start walking right only on the first page turn; Egypt
                        // stops them.
                        greyDonkey.Walk();
                        tanDonkey.Walk();

                        GameManager.audio.StopSound("98", true);
                        return;
                    }
                    else if (currPhase == Phases.text2)
                    {
                        waitForResponse = false;

                        //advance phase
                        currPhase = Phases.text3;

                        SetAllAnimations(TimeSpan.FromSeconds(5.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("98b", true);
                        return;
                    }
                    else if (currPhase == Phases.text3)
                    {
                        waitForResponse = false;

                        //advance phase
                        currPhase = Phases.text4;

                        SetAllAnimations(TimeSpan.FromSeconds(8.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("99", true);
                        return;
                    }
                    else if (currPhase == Phases.text4)
                    {
                        waitForResponse = false;

                        //advance phase
                        currPhase = Phases.text5;

                        SetAllAnimations(TimeSpan.FromSeconds(13.0));
                        skyAnimation.Start();
                        StartAllAnimation();

                        GameManager.audio.StopSound("99b", true);
                        return;
                    }
                    else if (currPhase == Phases.text5)
                    {
                        waitForResponse = false;

                        //advance phase
                        currPhase = Phases.text6;

                        SetAllAnimations(TimeSpan.FromSeconds(16.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("100", true);
                        return;
                    }
                    else if (currPhase == Phases.text6)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text7;

                        // First move: the camera pans from the first panel to the second at x
                        // 1920. Each character walks to a spot shifted about 1280 to the right,
                        // keeping the group's layout.
                        cam.ZoomInto(new Vector2(1920, 360), 1.0f, TimeSpan.FromSeconds(3));

                        abram.Walk(4.0f, new Vector2(2060, abram.Position.Y));
                        sarai.Walk(4.0f, new Vector2(1990, sarai.Position.Y));

                        lot.Walk(4.0f, new Vector2(1570, lot.Position.Y));
                        man1.Walk(4.0f, new Vector2(1480, man1.Position.Y));
                        man2.Walk(4.0f, new Vector2(2180, man2.Position.Y));
                        woman1.Walk(4.0f, new Vector2(1650, woman1.Position.Y));
                        woman2.Walk(4.0f, new Vector2(1730, woman2.Position.Y));
                        kid1.Walk(4.0f, new Vector2(2140, kid1.Position.Y));
                        kid2.Walk(4.0f, new Vector2(2217, kid2.Position.Y));
                        kid3.Walk(4.0f, new Vector2(1870, kid3.Position.Y));
                        kid4.Walk(4.0f, new Vector2(1800, kid4.Position.Y));

                        // Puts kid3 and kid4 upright and smiling, since the poke sequence is
                        // stopped just below and may be halted midway.
                        kid3.Rotation = 0;
                        kid3.currExpression = Biblet.Expressions.smile;

                        kid4.Rotation = 0;
                        kid4.currExpression = Biblet.Expressions.smile;

                        // The two fidget storyboards stop while the group walks. Mischief resumes
                        // on the next page-turn, when kidsAnnoy is set.
                        kidPoke.Stop();
                        boysWrestling.Stop();

                        // The altar drawn at x 2200, on the panel the camera is moving to, fades
                        // in from here.
                        altarAnimation.Start();

                        SetAllAnimations(TimeSpan.FromSeconds(20.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("101", true);
                        return;
                    }
                    else if (currPhase == Phases.text7)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text8;

                        // Second move, to the third panel at x 3200, with every destination about
                        // 1280 further right than the last stop.
                        cam.ZoomInto(new Vector2(3200, 360), 1.0f, TimeSpan.FromSeconds(3));

                        abram.Walk(4.0f, new Vector2(3340, abram.Position.Y));
                        sarai.Walk(4.0f, new Vector2(3270, sarai.Position.Y));

                        lot.Walk(4.0f, new Vector2(2850, lot.Position.Y));
                        man1.Walk(4.0f, new Vector2(2760, man1.Position.Y));
                        man2.Walk(4.0f, new Vector2(3460, man2.Position.Y));
                        woman1.Walk(4.0f, new Vector2(2930, woman1.Position.Y));
                        woman2.Walk(4.0f, new Vector2(3010, woman2.Position.Y));
                        kid1.Walk(4.0f, new Vector2(3420, kid1.Position.Y));
                        kid2.Walk(4.0f, new Vector2(3497, kid2.Position.Y));
                        kid3.Walk(4.0f, new Vector2(3150, kid3.Position.Y));
                        kid4.Walk(4.0f, new Vector2(3080, kid4.Position.Y));

                        // From this page on, Update runs the random poke, wrestle and
                        // speech-bubble timers.
                        kidsAnnoy = true;

                        SetAllAnimations(TimeSpan.FromSeconds(23.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("102", true);
                        return;
                    }
                    else if (currPhase == Phases.text8)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text9;

                        SetAllAnimations(TimeSpan.FromSeconds(27.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("103", true);
                        return;
                    }
                    else if (currPhase == Phases.text9)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text10;

                        SetAllAnimations(TimeSpan.FromSeconds(30.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("104", true);
                        return;
                    }
                    else if (currPhase == Phases.text10)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text11;

                        // Third move, to the fourth panel at x 4480; this is also where the camera
                        // stands after the Egypt handler.
                        cam.ZoomInto(new Vector2(4480, 360), 1.0f, TimeSpan.FromSeconds(3));

                        abram.Walk(4.0f, new Vector2(4620, abram.Position.Y));
                        sarai.Walk(4.0f, new Vector2(4550, sarai.Position.Y));

                        lot.Walk(4.0f, new Vector2(4130, lot.Position.Y));
                        man1.Walk(4.0f, new Vector2(4040, man1.Position.Y));
                        man2.Walk(4.0f, new Vector2(4740, man2.Position.Y));
                        woman1.Walk(4.0f, new Vector2(4210, woman1.Position.Y));
                        woman2.Walk(4.0f, new Vector2(4290, woman2.Position.Y));
                        kid1.Walk(4.0f, new Vector2(4700, kid1.Position.Y));
                        kid2.Walk(4.0f, new Vector2(4777, kid2.Position.Y));
                        kid3.Walk(4.0f, new Vector2(4330, kid3.Position.Y));
                        kid4.Walk(4.0f, new Vector2(4360, kid4.Position.Y));

                        // Stops any mischief in progress and turns off the timers, so nothing
                        // restarts them while Egypt runs at 35 s.
                        kidPoke.Stop();
                        boysWrestling.Stop();

                        kidsAnnoy = false;

                        // 34 s is both page 10's halt time and the start of the first black fade,
                        // so Egypt fires at 35 s under full black.
                        SetAllAnimations(TimeSpan.FromSeconds(34.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("105", true);
                        return;
                    }
                    else if (currPhase == Phases.text11)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text12;

                        SetAllAnimations(TimeSpan.FromSeconds(37.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("106", true);
                        return;
                    }
                    else if (currPhase == Phases.text12)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text13;

                        SetAllAnimations(TimeSpan.FromSeconds(41.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("106a", true);
                        return;
                    }
                    else if (currPhase == Phases.text13)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text14;

                        SetAllAnimations(TimeSpan.FromSeconds(44.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("107", true);
                        return;
                    }
                    else if (currPhase == Phases.text14)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text15;

                        SetAllAnimations(TimeSpan.FromSeconds(48.0));
                        StartAllAnimation();

                        GameManager.audio.StopSound("108", true);
                        return;
                    }
                    else if (currPhase == Phases.text15)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text16;

                        SetAllAnimations(TimeSpan.FromSeconds(51.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("108a", true);
                        return;
                    }
                    else if (currPhase == Phases.text16)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text17;

                        // Resumes at 55 s, page 16's peak. The black fade to 56.5 s covers
                        // ChooseLand, which switches to the land-choice view.
                        SetAllAnimations(TimeSpan.FromSeconds(55));
                        StartAllAnimation();

                        GameManager.audio.StopSound("109", true);
                        return;
                    }
                    else if (currPhase == Phases.text17)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text18;

                        SetAllAnimations(TimeSpan.FromSeconds(58.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("110", true);
                        return;
                    }
                    else if (currPhase == Phases.text18)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text19;

                        // Resuming from 62 s makes LotGoes fire at 63 s, while page 18 is fading
                        // out.
                        SetAllAnimations(TimeSpan.FromSeconds(62));
                        StartAllAnimation();

                        GameManager.audio.StopSound("111", true);
                        return;
                    }
                    else if (currPhase == Phases.text19)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text20;

                        SetAllAnimations(TimeSpan.FromSeconds(65.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("112", true);

                        // Pans to x -640, one panel left of the first one, where the extension and
                        // tents are drawn once ChooseLand has run. TentsPopup at 69 s places abram
                        // there.
                        cam.ZoomInto(new Vector2(-640, 360), 1.0f, TimeSpan.FromSeconds(3));
                        return;
                    }
                    else if (currPhase == Phases.text20)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text21;

                        SetAllAnimations(TimeSpan.FromSeconds(69));
                        StartAllAnimation();

                        GameManager.audio.StopSound("113", true);
                        return;
                    }
                    else if (currPhase == Phases.text21)
                    {
                        waitForResponse = false;

                        currPhase = Phases.text22;

                        SetAllAnimations(TimeSpan.FromSeconds(72.5));
                        StartAllAnimation();

                        GameManager.audio.StopSound("114", true);
                        return;
                    }
                    else if (currPhase == Phases.text22)
                    {
                        waitForResponse = false;

                        currPhase = Phases.end;

                        // Resumes page 22's fade-out from its 77.7 s peak; the end check lower
                        // down keeps waitForResponse true from the next frame.
                        SetAllAnimations(TimeSpan.FromSeconds(77.7));
                        StartAllAnimation();

                        GameManager.audio.StopSound("115", true);
                        return;
                    }
                    else if (currPhase == Phases.end)
                    {
                        // Final A press: stops all audio and swaps to the chapter screen.
                        GameManager.audio.StopSong(true);
                        GameManager.audio.StopAllSounds(true);

                        GameManager.screens.SwapScreen("AreWeThereYet", "SecondChaps", "SecondChaps");

                        GameManager.audio.PlaySong("Theme");

                        // Unlocks the next content, then saves it only when a storage device is
                        // chosen and the player is signed in; otherwise the unlock lasts for this
                        // session only.
                        GameManager.data.games5Unlocked = true;
                        GameManager.data.story6Unlocked = true;
                        
                        if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                            GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                    }
                }
            }

            // Halt check for page 1. Once the timeline reaches the page's full-opacity key, this
            // plays the narration (on the first frame only, because waitForResponse is still false
            // then), sets the wait and freezes the storyboards. Later frames find the wait already
            // set and just keep the storyboards stopped.
            if(currPhase == Phases.text1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(1.5))
            {
                if (GameManager.data.narration && !waitForResponse)
                    GameManager.audio.PlaySound("98");

                waitForResponse = true;

                StopAllAnimation();
            }

            // The pages after the first follow the same pattern and also stop the previous page's
            // clip before playing their own. The previous clip may still be playing if narration
            // was on and A was pressed before it ended.
            if (currPhase == Phases.text2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(5.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("98", true);
                    GameManager.audio.PlaySound("98b");
                }
                

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(8.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("98b", true);
                    GameManager.audio.PlaySound("99");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(13.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("99", true);
                    GameManager.audio.PlaySound("99b");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text5 && textAnimation.positionInTime >= TimeSpan.FromSeconds(16.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("99b", true);
                    GameManager.audio.PlaySound("100");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text6 && textAnimation.positionInTime >= TimeSpan.FromSeconds(20.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("100", true);
                    GameManager.audio.PlaySound("101");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text7 && textAnimation.positionInTime >= TimeSpan.FromSeconds(23.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("101", true);
                    GameManager.audio.PlaySound("102");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text8 && textAnimation.positionInTime >= TimeSpan.FromSeconds(27.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("102", true);
                    GameManager.audio.PlaySound("103");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text9 && textAnimation.positionInTime >= TimeSpan.FromSeconds(30.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("103", true);
                    GameManager.audio.PlaySound("104");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text10 && textAnimation.positionInTime >= TimeSpan.FromSeconds(34.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("104", true);
                    GameManager.audio.PlaySound("105");
                }

                waitForResponse = true;
                StopAllAnimation();
            }
                
            if (currPhase == Phases.text11 && textAnimation.positionInTime >= TimeSpan.FromSeconds(37.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("105", true);
                    GameManager.audio.PlaySound("106");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text12 && textAnimation.positionInTime >= TimeSpan.FromSeconds(41.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("106", true);
                    GameManager.audio.PlaySound("106a");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text13 && textAnimation.positionInTime >= TimeSpan.FromSeconds(44.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("106a", true);
                    GameManager.audio.PlaySound("107");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text14 && textAnimation.positionInTime >= TimeSpan.FromSeconds(48.0))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("107", true);
                    GameManager.audio.PlaySound("108");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text15 && textAnimation.positionInTime >= TimeSpan.FromSeconds(51.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("108", true);
                    GameManager.audio.PlaySound("108a");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text16 && textAnimation.positionInTime >= TimeSpan.FromSeconds(55))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("108a", true);
                    GameManager.audio.PlaySound("109");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text17 && textAnimation.positionInTime >= TimeSpan.FromSeconds(58.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("109", true);
                    GameManager.audio.PlaySound("110");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text18 && textAnimation.positionInTime >= TimeSpan.FromSeconds(62))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("110", true);
                    GameManager.audio.PlaySound("111");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text19 && textAnimation.positionInTime >= TimeSpan.FromSeconds(65.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("111", true);
                    GameManager.audio.PlaySound("112");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            if (currPhase == Phases.text20 && textAnimation.positionInTime >= TimeSpan.FromSeconds(69))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("112", true);
                    GameManager.audio.PlaySound("113");
                }

                waitForResponse = true;
                StopAllAnimation();
            }
                
            if (currPhase == Phases.text21 && textAnimation.positionInTime >= TimeSpan.FromSeconds(72.5))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("113", true);
                    GameManager.audio.PlaySound("114");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            // Page 22 halts at 77.7 s, its own peak time rather than a 1.5 s step.
            if (currPhase == Phases.text22 && textAnimation.positionInTime >= TimeSpan.FromSeconds(77.7))
            {
                if (GameManager.data.narration & !waitForResponse)
                {
                    GameManager.audio.StopSound("114", true);
                    GameManager.audio.PlaySound("115");
                }

                waitForResponse = true;
                StopAllAnimation();
            }

            // In the end phase the wait is always re-armed, so the next A press reaches the end
            // branch above.
            if (currPhase == Phases.end)
            {
                waitForResponse = true;
            }
            
            base.HandleInput();
        }

        /// <summary>
        /// Per-frame order: camera, characters, river, every storyboard, animated sprites, donkeys,
        /// mischief timers, and finally input. Because input runs after textAnimation has advanced,
        /// the halt checks see this frame's timeline position.
        /// </summary>
        public override
        void Update(GameTime gameTime)
        {
            cam.UpdateCamera(gameTime);

            abram.Update(gameTime);
            sarai.Update(gameTime);
            pharoah.Update(gameTime);
            tarah.Update(gameTime);
            lot.Update(gameTime);
            man1.Update(gameTime);
            man2.Update(gameTime);
            woman1.Update(gameTime);
            woman2.Update(gameTime);
            kid1.Update(gameTime);
            kid2.Update(gameTime);
            kid3.Update(gameTime);
            kid4.Update(gameTime);

            //moves the river
            MoveRiver(gameTime);

            // Every storyboard is updated every frame, so stopping or disabling them elsewhere is
            // what controls whether they advance.
            kidPoke.Update(gameTime);
            girlTalkAnimation.Update(gameTime);
            thereYetAnimation.Update(gameTime);
            bathroomAnimation.Update(gameTime);
            boysWrestling.Update(gameTime);

            // textAnimation, skyAnimation and egyptAnimation advance together here, so event keys
            // fire in step with the page fades.
            textAnimation.Update(gameTime);
            skyAnimation.Update(gameTime);

            egyptAnimation.Update(gameTime);
            altarAnimation.Update(gameTime);

            sun.Update(gameTime);
            tents.Update(gameTime);

            // Stops both donkeys if the tan donkey is left of x = -100; both walk right, away from it.
            if (tanDonkey.Position.X < -100)
            {
                greyDonkey.Stop();
                tanDonkey.Stop();
            }

            greyDonkey.Update(gameTime);
            tanDonkey.Update(gameTime);

            // Each timer counts down by the frame's elapsed game time. When it drops below zero it
            // fires, and the called method resets it.
            if (kidsAnnoy)
            {
                timeTilPoke -= gameTime.ElapsedGameTime;

                // A poke or wrestle is held back while the kid involved is walking. The timer
                // keeps running below zero, so the sequence starts on the first frame the kid
                // stops.
                if (timeTilPoke < TimeSpan.Zero &&
                    kid3.currActivity != Biblet.Activities.walking)
                    BeginPoke();

                timeTilWrestle -= gameTime.ElapsedGameTime;

                if (timeTilWrestle < TimeSpan.Zero &&
                    kid1.currActivity != Biblet.Activities.walking)
                    BeginWrestling();

                timeTilBathroom -= gameTime.ElapsedGameTime;

                // The bathroom and "there yet" calls fire on every expiry and reset themselves.
                // They only show a bubble once textAnimation has passed 14.5 s.
                if (timeTilBathroom < TimeSpan.Zero)
                    Bathroom();

                timeTilThereYet -= gameTime.ElapsedGameTime;

                if (timeTilThereYet < TimeSpan.Zero)
                    ThereYet();

            }

            // Input is handled from Update, after all storyboards have moved this frame.
            HandleInput();

            base.Update(gameTime);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws in three passes; with SpriteSortMode.Immediate each call is drawn at once, so call
        /// order sets the layering.
        /// </summary>
        public override
        void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // Enable the ScissorTestEnable Feature
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;

            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // First pass: the paper backdrop stretched to the full screen, without camera or
            // scissor state.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null);
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();

            // Second pass: the world in camera space, clipped by the scissor rectangle. Sky and
            // stars are repeated at each panel centre, 640, 1920, 3200 and 4480.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null, cam.view);
            sky.Draw(spriteBatch, new Vector2(640, 235), sky.Color);
            stars.Draw(spriteBatch, new Vector2(640, 235), stars.Color);

            sky.Draw(spriteBatch, new Vector2(1920, 235), sky.Color);
            stars.Draw(spriteBatch, new Vector2(1920, 235), stars.Color);

            sky.Draw(spriteBatch, new Vector2(3200, 235), sky.Color);
            stars.Draw(spriteBatch, new Vector2(3200, 235), stars.Color);

            sky.Draw(spriteBatch, new Vector2(4480, 235), sky.Color);
            stars.Draw(spriteBatch, new Vector2(4480, 235), stars.Color);

            sun.Draw(spriteBatch);

            // Compares references, so the river only shows between Egypt assigning pharoahBack and
            // ReturnFromEgypt replacing it with a new sprite. Three copies spaced one river width
            // apart cover the span as the strip slides right.
            if (background == pharoahBack)
            {
                river.Draw(spriteBatch, river.Position - new Vector2(river.Width * 2, 0), Color.White);
                river.Draw(spriteBatch, river.Position - new Vector2(river.Width, 0), Color.White);

                river.Draw(spriteBatch);
            }

            // Four copies of the current background spaced 1280 apart, one per panel, drawn over
            // the sky and river.
            background.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);
            background.Draw(spriteBatch, GameManager.screens.screenCenter + new Vector2(1280, 0), Color.White);
            background.Draw(spriteBatch, GameManager.screens.screenCenter + new Vector2(2560, 0), Color.White);
            background.Draw(spriteBatch, GameManager.screens.screenCenter + new Vector2(3840, 0), Color.White);

            sign.Draw(spriteBatch, new Vector2(1000, 400), Color.White);
            tree.Draw(spriteBatch, new Vector2(1777, 277), Color.White);
            tent.Draw(spriteBatch, new Vector2(3400, 350), Color.White);

            altar.Draw(spriteBatch, new Vector2(2200, 350), Color.White);
            altar.Draw(spriteBatch, new Vector2(3100, 350), Color.White);

            greyDonkey.Draw(spriteBatch);
            tanDonkey.Draw(spriteBatch);

            // The extension panel sits 1280 left of the first background copy, under the camera's
            // final x -640 position; the tents strip is drawn 200 lower.
            if (drawExtension)
            {
                extension.Draw(spriteBatch, GameManager.screens.screenCenter - new Vector2(1280, 0), Color.White);
                tents.Draw(spriteBatch, GameManager.screens.screenCenter - new Vector2(1280, -200), Color.White);
            }
            
            // Characters are drawn back to front, so lot and man1 come last and appear in front of
            // the rest.
            tarah.Draw(spriteBatch);
            pharoah.Draw(spriteBatch);

            man2.Draw(spriteBatch);

            kid2.Draw(spriteBatch);
            kid1.Draw(spriteBatch);

            woman1.Draw(spriteBatch);
            woman2.Draw(spriteBatch);
            kid3.Draw(spriteBatch);
            kid4.Draw(spriteBatch);
            sarai.Draw(spriteBatch);
            abram.Draw(spriteBatch);

            lot.Draw(spriteBatch);
            man1.Draw(spriteBatch);

            spriteBatch.End();

            // Third pass: overlays in screen space with no camera transform, so the black fade,
            // map and pages stay fixed while the camera pans. All are drawn each frame, and
            // opacity keys decide which show.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);
            black.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);
            map.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);

            text1.Draw(spriteBatch, new Vector2(1025, 360), Color.White);
            text2.Draw(spriteBatch, new Vector2(1025, 360), Color.White);
            text3.Draw(spriteBatch, new Vector2(1025, 360), Color.White);
            text4.Draw(spriteBatch, new Vector2(1025, 360), Color.White);
            text5.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text6.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text7.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text8.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text9.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text10.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text11.Draw(spriteBatch, new Vector2(730, 580), Color.White);
            text12.Draw(spriteBatch, new Vector2(730, 600), Color.White);
            text13.Draw(spriteBatch, new Vector2(730, 580), Color.White);
            text14.Draw(spriteBatch, new Vector2(730, 590), Color.White);
            text15.Draw(spriteBatch, new Vector2(730, 590), Color.White);
            text16.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text17.Draw(spriteBatch, new Vector2(640, 560), Color.White);
            text18.Draw(spriteBatch, new Vector2(640, 560), Color.White);
            // Page scheme: each text page fades in over 1.5 s to full opacity, then fades out over
            // 1.5 s, with 0.5 s between pages. For example, page "2" is 0 until 3.5 s, 1 at 5 s
            // and 0 again at 6.5 s. HandleInput stops the timeline exactly at each page's
            // full-opacity key, and the next A press resumes from that same key. Any retiming of the
            // constructor's text keys must keep the matching thresholds in HandleInput and
            // SetAllAnimations in step.
            text19.Draw(spriteBatch, new Vector2(640, 560), Color.White);
            text20.Draw(spriteBatch, new Vector2(640, 260), Color.White);
            text21.Draw(spriteBatch, new Vector2(640, 260), Color.White);
            text22.Draw(spriteBatch, new Vector2(640, 260), Color.White);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Moves the shared clock of all three timeline storyboards to one time. Every page-turn
        /// calls this with the halt time of the page just shown, e.g. 1.5 s after page 1, and then
        /// calls StartAllAnimation.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            textAnimation.positionInTime = time;
            skyAnimation.positionInTime = time;
            egyptAnimation.PositionInTime = time;
        }

        /// <summary>
        /// Restarts the three timeline storyboards from wherever their positions were last set.
        /// </summary>
        public void StartAllAnimation()
        {
            textAnimation.Start();
            skyAnimation.Start();
            egyptAnimation.Start();

        }

        /// <summary>
        /// Freezes the three timeline storyboards. HandleInput calls this on every frame a page is
        /// halted.
        /// </summary>
        public void StopAllAnimation()
        {
            textAnimation.Stop();
            skyAnimation.Stop();
            egyptAnimation.Stop();
        }

        /// <summary>
        /// Moves the river 2 units right per call, so its speed follows the frame rate. Once x
        /// passes 5500 plus one width it wraps back to 5500; for example, with a width of 1000 it
        /// resets after x exceeds 6500.
        /// </summary>
        public void MoveRiver(GameTime gameTime)
        {
            river.Position += new Vector2(2, 0);

            if (river.Position.X > 5500 + river.Width)
            {
                river.Position = new Vector2(5500, 500);
            }
        }

        /// <summary>
        /// Picks the next poke delay from 7 to 14 whole seconds (the upper bound of Random.Next is
        /// exclusive), then replays kidPoke from the start.
        /// </summary>
        public void BeginPoke()
        {
            timeTilPoke = TimeSpan.FromSeconds(rand.Next(7, 15));

            kidPoke.PositionInTime = TimeSpan.Zero;
            kidPoke.Start();
        }

        /// <summary>
        /// Same as BeginPoke for the scuffle, with a next delay of 7 to 14 seconds.
        /// </summary>
        public void BeginWrestling()
        {
            timeTilWrestle = TimeSpan.FromSeconds(rand.Next(7, 15));

            boysWrestling.PositionInTime = TimeSpan.Zero;
            boysWrestling.Start();
        }

        /// <summary>
        /// Resets the countdown to 5 to 10 seconds. Only after the map has faded (past 14.5 s) does
        /// woman1 speak and the bubble fade replay from zero.
        /// </summary>
        public void ThereYet()
        {
            timeTilThereYet = TimeSpan.FromSeconds(rand.Next(5, 11));
            if (textAnimation.positionInTime > TimeSpan.FromSeconds(14.5))
            {
                woman1.Talk("There Yet");
                thereYetAnimation.positionInTime = TimeSpan.Zero;
                thereYetAnimation.Start();
            }
        }

        /// <summary>
        /// Resets the countdown to 7 to 12 seconds; past 14.5 s, kid1 speaks and the bathroom
        /// bubble replays.
        /// </summary>
        public void Bathroom()
        {
            timeTilBathroom = TimeSpan.FromSeconds(rand.Next(7, 13));
            if (textAnimation.positionInTime > TimeSpan.FromSeconds(14.5))
            {
                kid1.Talk("Bathroom");
                bathroomAnimation.positionInTime = TimeSpan.Zero;
                bathroomAnimation.Start();
            }
        }

        #endregion

        #region Event Storyboard Handlers

        /// <summary>
        /// kidPoke key at 0.5 s: kid3 steps 30 units left at y 480.
        /// </summary>
        public void WalkOverToPoke(object sender, EventArgs e)
        {
            kid3.Walk(0.5f, new Vector2(kid3.Position.X - 30, 480));
            // Stores kid3's position at this moment as the spot WalkBackPoke returns to.
            kidSpot3 = kid3.Position;
        }

        /// <summary>
        /// kidPoke key at 1.5 s: kid3 walks back to the spot saved at 0.5 s.
        /// </summary>
        public void WalkBackPoke(object sender, EventArgs e)
        {
            kid3.Walk(0.5f, kidSpot3);
        }

        /// <summary>
        /// kidPoke key at 1 s: kid3 pokes. kid4's line and bubble are only shown once the map has
        /// faded out past 14.5 s.
        /// </summary>
        public void Poke(object sender, EventArgs e)
        {
            kid3.Poke(true);

            if (textAnimation.positionInTime > TimeSpan.FromSeconds(14.5))
            {
                girlTalkAnimation.positionInTime = TimeSpan.Zero;
                kid4.Talk("Touched Me");
                girlTalkAnimation.Start();
            }
        }

        /// <summary>
        /// boysWrestling key at 0.5 s: kid1 moves 37 units toward kid2. Both starting spots are
        /// saved for the walk-backs at 2.1 s and 3.8 s.
        /// </summary>
        public void WalkTowardsBrother(object sender, EventArgs e)
        {
            kid1.Walk(2f, new Vector2(kid1.Position.X + 37, 480));

            kidSpot1 = kid1.Position;
            kidSpot2 = kid2.Position;
        }

        /// <summary>
        /// Key at 1 s: kid1 strikes and the stumble sound starts; it is stopped at 2.1 s.
        /// </summary>
        public void PunchBrother(object sender, EventArgs e)
        {
            kid1.Poke(false);
            GameManager.audio.PlaySound("Stumble");

        }

        /// <summary>
        /// Key at 1.2 s: kid2 stumbles.
        /// </summary>
        public void BrotherStumble(object sender, EventArgs e)
        {
            kid2.Stumble(false);
        }

        /// <summary>
        /// Key at 2.1 s: kid2 walks to its saved spot and the first stumble sound is cut off.
        /// </summary>
        public void WalkTowardsPuncher(object sender, EventArgs e)
        {
            kid2.Walk(2, kidSpot2);
            GameManager.audio.StopSound("Stumble", true);
        }

        /// <summary>
        /// Key at 2.7 s: kid2 hits back, with the sound started again.
        /// </summary>
        public void PunchPuncher(object sender, EventArgs e)
        {
            kid2.Poke(true);
            GameManager.audio.PlaySound("Stumble");
        }

        /// <summary>
        /// Key at 2.9 s: kid1 stumbles.
        /// </summary>
        public void PuncherStumble(object sender, EventArgs e)
        {
            kid1.Stumble(true);
        }

        /// <summary>
        /// Key at 3.8 s: kid1 walks to its saved spot, the sound stops, and kid1 is set back to
        /// smiling.
        /// </summary>
        public void PuncherWalksBack(object sender, EventArgs e)
        {
            kid1.Walk(2, kidSpot1);
            GameManager.audio.StopSound("Stumble", true);
            kid1.currExpression = Biblet.Expressions.smile;
        }

        /// <summary>
        /// Setting the zoom state to normal first keeps an unfinished ZoomInto from pulling the
        /// camera away from the position set here. This runs at 35 s, under the black fade.
        /// </summary>
        public void Egypt(object sender, EventArgs e)
        {
            cam.currState = Camera2D.ZoomStates.normal;
            cam.position = new Vector2(4480, 360);

            // Swapping in pharoahBack is also what turns on the river drawing in Draw.
            background = pharoahBack;

            // Disables the poke storyboard and both speech-bubble fades, so they do not act during
            // the Egypt view.
            kidPoke.enabled = false;
            bathroomAnimation.enabled = false;
            thereYetAnimation.enabled = false;

            greyDonkey.enabled = false;
            tanDonkey.enabled = false;

            // abram and sarai are shrunk to 0.15, matching the pharoah's scale, and placed beside
            // him near x 4165, facing up.
            abram.Position = new Vector2(4130, 370);
            abram.currActivity = Biblet.Activities.nothing;
            abram.currDirection = Biblet.Direction.Up;
            abram.Scale = new Vector2(0.15f);
            sarai.Position = new Vector2(4200, 370);
            sarai.currActivity = Biblet.Activities.nothing;
            sarai.currDirection = Biblet.Direction.Up;
            sarai.Scale = new Vector2(0.15f);

            // Setting every other character's activity to nothing cancels the walks started at the
            // third stop.
            lot.currActivity = Biblet.Activities.nothing;
            man1.currActivity = Biblet.Activities.nothing;
            man2.currActivity = Biblet.Activities.nothing;
            woman1.currActivity = Biblet.Activities.nothing;
            woman2.currActivity = Biblet.Activities.nothing;
            kid1.currActivity = Biblet.Activities.nothing;
            kid2.currActivity = Biblet.Activities.nothing;
            kid3.currActivity = Biblet.Activities.nothing;
            kid4.currActivity = Biblet.Activities.nothing;

            greyDonkey.Stop();
            tanDonkey.Stop();

        }

        /// <summary>
        /// Event at 54 s, under the second black fade. It brings the camera back to the third panel
        /// at x 3200 and rebuilds the desert background, which also turns off the river.
        /// </summary>
        public void ReturnFromEgypt(object sender, EventArgs e)
        {
            cam.currState = Camera2D.ZoomStates.normal;
            cam.position = new Vector2(3200, 360);

            // A new sprite is created and loaded here rather than kept from the field initialiser,
            // because the original background field now refers to pharoahBack.
            background = new Sprite("AreWeThereYet//desert background");
            background.LoadContent(GameManager.content);

            // Restores abram and sarai to full 0.35 scale at ground level, facing down, next to
            // the tent at x 3400.
            abram.Position = new Vector2(3340, 460);
            abram.currActivity = Biblet.Activities.nothing;
            abram.currDirection = Biblet.Direction.Down;
            abram.Scale = new Vector2(0.35f);
            sarai.Position = new Vector2(3370, 460);
            sarai.currActivity = Biblet.Activities.nothing;
            sarai.currDirection = Biblet.Direction.Down;
            sarai.Scale = new Vector2(0.35f);

            // Sends the group to the third-stop spots; abram is already at x 3340.
            abram.Walk(4.0f, new Vector2(3340, abram.Position.Y));
            sarai.Walk(4.0f, new Vector2(3270, sarai.Position.Y));

            lot.Walk(4.0f, new Vector2(2850, lot.Position.Y));
            man1.Walk(4.0f, new Vector2(2760, man1.Position.Y));
            man2.Walk(4.0f, new Vector2(3460, man2.Position.Y));
            woman1.Walk(4.0f, new Vector2(2930, woman1.Position.Y));
            woman2.Walk(4.0f, new Vector2(3010, woman2.Position.Y));
            kid1.Walk(4.0f, new Vector2(3420, kid1.Position.Y));
            kid2.Walk(4.0f, new Vector2(3497, kid2.Position.Y));
            kid3.Walk(4.0f, new Vector2(3050, kid3.Position.Y));
            kid4.Walk(4.0f, new Vector2(3080, kid4.Position.Y));

            greyDonkey.Stop();
            tanDonkey.Stop();
        }

        /// <summary>
        /// Event at 56.5 s, under the third black fade. It moves the camera to the first panel,
        /// switches to the land-choice background and shows the extension panel.
        /// </summary>
        public void ChooseLand(object sender, EventArgs e)
        {
            cam.position = new Vector2(640, 360);

            background = new Sprite("AreWeThereYet//choose land");
            background.LoadContent(GameManager.content);

            drawExtension = true;

            // Places abram and lot 500 units apart at y 250 for the land choice.
            abram.Position = new Vector2(400, 250);
            lot.Position = new Vector2(900, 250);

            // Hides the scenery and the other characters by opacity; they are still updated and
            // drawn.
            sign.Opacity = 0;
            tarah.Opacity = 0;
            altar.Opacity = 0;
            tent.Opacity = 0;

            sarai.Opacity = 0;
            man1.Opacity = 0;
            man2.Opacity = 0;
            woman1.Opacity = 0;
            woman2.Opacity = 0;
            kid1.Opacity = 0;
            kid2.Opacity = 0;
            kid3.Opacity = 0;
            kid4.Opacity = 0;
        }

        /// <summary>
        /// Event at 63 s: lot and abram walk apart, lot to x 1000 and abram to x 200, both toward y
        /// 777.
        /// </summary>
        public void LotGoes(object sender, EventArgs e)
        {
            lot.Walk(1, new Vector2(1000, 777));
            abram.Walk(1, new Vector2(200, 777));
        }

        /// <summary>
        /// Event at 69 s, three and a half seconds after the text20 page-turn starts the pan to x
        /// -640.
        /// </summary>
        public void TentsPopup(object sender, EventArgs e)
        {
            // Plays the tents strip at half a frame per second, so its 7 frames take 14 seconds.
            tents.FPS = 0.5f;
            tents.Play(1, false);

            // Shrinks abram to 0.0777 and moves him onto the extension panel at x -640, where the
            // camera now stands, stopping his walk from LotGoes.
            abram.Scale = new Vector2(0.0777f);
            abram.position = new Vector2(-640, 540);
            abram.currActivity = Biblet.Activities.nothing;
        }


        #endregion
    }
}
