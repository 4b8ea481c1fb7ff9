/*
 * Plays a chapter of 33 timed story pages followed by an eight-line dialogue between Eve and Adam.
 * Twelve boards share one timeline measured in seconds. Update advances every board and sprite,
 * then calls HandleInput. HandleInput compares the text board's position with the stop second of
 * the current phase, plays that page's sound once, and halts every board until the player presses
 * A. An A press moves all boards to that stop second, restarts them and steps currPhase, so the
 * enum, the stop seconds and the board keys must stay in step. After the last line, one more press
 * unlocks content, saves the game and leaves the screen.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
#endregion

namespace Book_of_Biblets
{
    /// <summary>
    /// Plays the animated story pages and the short dialogue of this chapter,
    /// waiting for the player to continue after each page.
    /// </summary>
    public class TheBlameGameScreen : Screen
    {
        #region Fields and Animation
        /// <summary>
        /// Rasterizer state with scissor testing turned on. Initialize builds one, and Draw builds
        /// a new one every frame and passes it to the clipped sprite batches. Those batches are cut
        /// to the rectangle that starts at 128,72 and is 1022 by 575 pixels.
        /// </summary>
        RasterizerState scissorState;

        #region Animation
        /// <summary>
        /// Drives the opacity of the eight dialogue bubbles. Keys "1" to "4" are Eve's lines and
        /// "1a" to "4a" are Adam's. Each bubble peaks at one of the dialogue stop seconds, from
        /// 123.5 to 130.5.
        /// </summary>
        SpriteStoryBoard talkAnimation;
        /// <summary>
        /// Value board with a single "Adam" track. Update copies the track's value into
        /// adamBiblet.Opacity every frame, because the biblet is not driven by a sprite board.
        /// </summary>
        StoryBoard adamAnimation;
        /// <summary>
        /// Same arrangement as adamAnimation, with an "Eve" track whose value is copied into
        /// eveBiblet.Opacity every frame.
        /// </summary>
        StoryBoard eveAnimation;
        /// <summary>
        /// Fades the front plants in between 12 and 13.5 seconds, the same span in which story page
        /// 4 rises to its peak.
        /// </summary>
        SpriteStoryBoard frontVegAnimation;
        /// <summary>
        /// Fades the tree in between 8.5 and 10 seconds, while page 3 rises. Update copies the
        /// tree's opacity to the apples every frame, so the apples appear with it.
        /// </summary>
        SpriteStoryBoard treeOfKnowAnimation;
        /// <summary>
        /// Fades the snake tree in between 33 and 34.5 seconds, with page 10. It also holds the
        /// tree's tint at light green until 52 seconds and moves it to white by 57.
        /// </summary>
        SpriteStoryBoard snakeTreeAnimation;
        /// <summary>
        /// Fades the serpent in between 50.5 and 52 seconds. This falls inside the gap between page
        /// 14, which is gone by 50, and page 15, which starts at 57.
        /// </summary>
        SpriteStoryBoard serpentAnimation;
        /// <summary>
        /// Built around the apples sprite, but every key targets the connected "Single" sprite. The
        /// single apple shows from 26.5 to 72.2 seconds and is gone by 72.5.
        /// </summary>
        SpriteStoryBoard applesAnimation;
        /// <summary>
        /// Holds the 33 pages under keys "1" to "33". Its positionInTime is the clock that
        /// HandleInput tests for every phase, so it is the one board whose position decides when
        /// the screen stops.
        /// </summary>
        SpriteStoryBoard textAnimation;
        /// <summary>
        /// Tints the "back" sprite from black to white over the first 3 seconds. It keeps the
        /// "sword" sprite hidden until 120 seconds and fully visible by 121.5.
        /// </summary>
        SpriteStoryBoard backAnimation;
        /// <summary>
        /// Has no keys. It is still positioned, started and stopped together with the other boards.
        /// </summary>
        SpriteStoryBoard desertAnimation;
        /// <summary>
        /// Fires seven handlers at fixed seconds. The handlers change the characters' state:
        /// expressions, bodies and the camera target, rather than opacity.
        /// </summary>
        EventStoryBoard grabApple;
        #endregion

        /// <summary>
        /// Each textN value means the timeline is running toward page N's peak, and each eveN or
        /// adamN value means it is running toward that bubble's peak. HandleInput hard-codes one
        /// stop second per value and steps one value per A press. A new value therefore needs a
        /// stop check, an A branch and matching keys on the boards.
        /// </summary>
        public enum Phases
        {
            /// <summary>
            /// Stops at 3 seconds with page 1 fully opaque. Pages 1 to 33 use story assets and
            /// narration sounds numbered 21 to 53, so page N uses N + 20.
            /// </summary>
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
            text11,
            text12,
            text13,
            text14,
            text15,
            text16,
            text17,
            text18,
            text19,
            text20,
            text21,
            text22,
            text23,
            text24,
            text25,
            text26,
            text27,
            text28,
            text29,
            text30,
            text31,
            text32,
            text33,
            /// <summary>
            /// The dialogue phases alternate Eve and Adam, and each stops one second after the
            /// previous: 123.5, 124.5 and so on up to 130.5.
            /// </summary>
            eve1,
            adam1,
            eve2,
            adam2,
            eve3,
            adam3,
            eve4,
            adam4,
            /// <summary>
            /// Follows the last bubble. No stop second applies to it, and the next A press leaves
            /// the screen.
            /// </summary>
            end
        }
        /// <summary>
        /// Starts at text1. Only HandleInput changes it, one value per A press.
        /// </summary>
        public Phases currPhase = Phases.text1;
        /// <summary>
        /// True while every board is halted at a peak and the screen waits for A. It also acts as a
        /// once-only guard. A stop check's time test keeps passing on every frame after the stop
        /// second, so sounds and Talk calls run only on the frame the flag changes from false.
        /// </summary>
        bool waitForResponse = false;

        #region Objects
        /// <summary>
        /// Centred on 640,360, the point where the garden background is drawn. The Desert event
        /// moves it toward 1664,360. Only the background and foreground batches use its view.
        /// </summary>
        Camera2D cam = new Camera2D(new Vector2(640f, 360f), 1f, 0f);
        /// <summary>
        /// Eve stands at x 600 and Adam at x 750, both at y 400. The biblets are drawn in a batch
        /// without the camera's view, so they keep these screen positions when the camera moves.
        /// </summary>
        Biblet adamBiblet = new Biblet("TheBlameGame//Adam", "Misc//blue eye", new Vector2(750, 400));
        Biblet eveBiblet = new Biblet("TheBlameGame//Eve", "Misc//green eye", new Vector2(600, 400));
        /// <summary>
        /// Placed at x 1280, between the garden centre at 640 and the desert centre at 1664. Its
        /// glow and wings are drawn at its absolutePosition in the same camera batch.
        /// </summary>
        Biblet anglet = new Biblet("TheBlameGame//angel", "Misc//blue eye", new Vector2(1280, 400));

        #region Backgrounds
        /// <summary>
        /// Drawn centred at 640,360 under the camera view. Its colour is keyed on backAnimation
        /// under the name "back".
        /// </summary>
        Sprite background = new Sprite("TheBlameGame//1background");
        /// <summary>
        /// Stretched over the whole screen in an unclipped batch before anything else is drawn.
        /// </summary>
        Sprite paperBack = new Sprite("PaperBack");
        /// <summary>
        /// Drawn at 1664,360, which is 1024 pixels to the right of the garden background. The
        /// camera's move in the Desert event is what brings it to the centre.
        /// </summary>
        Sprite desertBackground = new Sprite("TheBlameGame//desert");
        Sprite snakeTree = new Sprite("TheBlameGame//1snake tree");
        /// <summary>
        /// Gets a fixed Position in the constructor. Draw passes no position for it, so that stored
        /// Position is used.
        /// </summary>
        Sprite singleApple = new Sprite("TheBlameGame//single apple");
        Sprite apples = new Sprite("TheBlameGame//apples");
        Sprite frontVeg = new Sprite("TheBlameGame//1front plants");
        Sprite treeOfKnowledge = new Sprite("TheBlameGame//Tree Glow", 1, 8, 350, 425, 2, 2f);
        #endregion

        #region Animated Items
        /// <summary>
        /// No board drives it. It is drawn at 330,140 with a grey tint and is updated every frame,
        /// including while the boards are halted.
        /// </summary>
        Sprite sun = new Sprite("sun animation", 1, 12, 200, 200, 12, 5f);
        Sprite snake = new Sprite("TheBlameGame//snake", 3, 11, 200, 225, 30, 10f);
        /// <summary>
        /// WaveSword overwrites its Position and Rotation every frame. Its visibility comes from
        /// backAnimation.
        /// </summary>
        Sprite sword = new Sprite("TheBlameGame//new sword", 1, 5, 60, 170, 5, 10f);
        Sprite glow = new Sprite("TheBlameGame//glow for angel");
        Sprite wings = new Sprite("TheBlameGame//angel wings");
        #endregion

        #region Dialogue
        /// <summary>
        /// All eight bubbles are drawn every frame. Only their opacity on talkAnimation decides
        /// which one is seen.
        /// </summary>
        Sprite eve1Talk = new Sprite("TheBlameGame//Conversation//Eve 1");
        Sprite adam1Talk = new Sprite("TheBlameGame//Conversation//Adam 1");
        Sprite eve2Talk = new Sprite("TheBlameGame//Conversation//Eve 2");
        Sprite adam2Talk = new Sprite("TheBlameGame//Conversation//Adam 2");
        Sprite eve3Talk = new Sprite("TheBlameGame//Conversation//Eve 3");
        Sprite adam3Talk = new Sprite("TheBlameGame//Conversation//Adam 3");
        Sprite eve4Talk = new Sprite("TheBlameGame//Conversation//Eve 4");
        Sprite adam4Talk = new Sprite("TheBlameGame//Conversation//Adam 4");
        #endregion

        #region Text
        /// <summary>
        /// All 33 pages are drawn every frame at the same spot. The fade windows on textAnimation
        /// never overlap, so at most one page has any opacity at a time.
        /// </summary>
        Sprite text1 = new Sprite("TheBlameGame//Story//21");
        Sprite text2 = new Sprite("TheBlameGame//Story//22");
        Sprite text3 = new Sprite("TheBlameGame//Story//23");
        Sprite text4 = new Sprite("TheBlameGame//Story//24");
        Sprite text5 = new Sprite("TheBlameGame//Story//25");
        Sprite text6 = new Sprite("TheBlameGame//Story//26");
        Sprite text7 = new Sprite("TheBlameGame//Story//27");
        Sprite text8 = new Sprite("TheBlameGame//Story//28");
        Sprite text9 = new Sprite("TheBlameGame//Story//29");
        Sprite text10 = new Sprite("TheBlameGame//Story//30");
        Sprite text11 = new Sprite("TheBlameGame//Story//31");
        Sprite text12 = new Sprite("TheBlameGame//Story//32");
        Sprite text13 = new Sprite("TheBlameGame//Story//33");
        Sprite text14 = new Sprite("TheBlameGame//Story//34");
        Sprite text15 = new Sprite("TheBlameGame//Story//35");
        Sprite text16 = new Sprite("TheBlameGame//Story//36");
        Sprite text17 = new Sprite("TheBlameGame//Story//37");
        Sprite text18 = new Sprite("TheBlameGame//Story//38");
        Sprite text19 = new Sprite("TheBlameGame//Story//39");
        Sprite text20 = new Sprite("TheBlameGame//Story//40");
        Sprite text21 = new Sprite("TheBlameGame//Story//41");
        Sprite text22 = new Sprite("TheBlameGame//Story//42");
        Sprite text23 = new Sprite("TheBlameGame//Story//43");
        Sprite text24 = new Sprite("TheBlameGame//Story//44");
        Sprite text25 = new Sprite("TheBlameGame//Story//45");
        Sprite text26 = new Sprite("TheBlameGame//Story//46");
        Sprite text27 = new Sprite("TheBlameGame//Story//47");
        Sprite text28 = new Sprite("TheBlameGame//Story//48");
        Sprite text29 = new Sprite("TheBlameGame//Story//49");
        Sprite text30 = new Sprite("TheBlameGame//Story//50");
        Sprite text31 = new Sprite("TheBlameGame//Story//51");
        Sprite text32 = new Sprite("TheBlameGame//Story//52");
        Sprite text33 = new Sprite("TheBlameGame//Story//53");
        #endregion

        #endregion

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public TheBlameGameScreen()
        {
            // The screen starts hidden. HandleInput ignores all input until the screen manager
            // makes it Active.
            currentScreenState = ScreenState.Hidden;

            #region Defaults
            // Scales and positions are set once here, before any texture is loaded. They must
            // therefore not depend on texture sizes.
            snake.Scale = new Vector2(0.8f);
            treeOfKnowledge.Scale = new Vector2(0.77f);
            apples.Scale = new Vector2(0.77f);
            // Draw calls the apples' overload without a position, so this value places them.
            apples.Position = new Vector2(500, 350);
            singleApple.Position = new Vector2(657f, 351f);
            eveBiblet.Scale = new Vector2(0.3f);
            adamBiblet.Scale = new Vector2(0.3f);
            anglet.Float(15);
            glow.Scale = new Vector2(0.5f);
            glow.Opacity = 0.9f;
            anglet.Scale = new Vector2(0.3f);
            wings.Scale = new Vector2(0.3f);
            sword.Scale = new Vector2(0.777f);
            #endregion

            #region Animation
            // The trailing numbers count the board's sprites (back, sword) and then its colour keys.
            backAnimation = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("back", background), //0
                                                    new KeyValuePair<string, Sprite>("sword", sword)); //1
            // The background goes from black at 0 seconds to white at 3, the second at which page
            // 1 stops. The scene is therefore fully lit at the first request for A.
            backAnimation.AddColorKey(TimeSpan.Zero, "back", Color.Black); //0
            backAnimation.AddColorKey(TimeSpan.FromSeconds(3), "back", Color.White); //1
            // The sword stays hidden through the camera move at 118 to 119.5 and fades in over 120
            // to 121.5, matching page 33's rise.
            backAnimation.AddOpacityKey("sword", 
                new Keyframe(TimeSpan.Zero, 0), 
                new Keyframe(TimeSpan.FromSeconds(120), 0), 
                new Keyframe(TimeSpan.FromSeconds(121.5), 1));
            backAnimation.Start();
            // No keys are added. The board is still started here and moved with the others.
            desertAnimation = new SpriteStoryBoard(desertBackground);
            desertAnimation.Start();
            frontVegAnimation = new SpriteStoryBoard(frontVeg);
            // Each fade uses three keys: 0 at time zero, 0 again when the fade begins so nothing
            // changes before it, and 1 at its end. Here the fade runs from 12 to 13.5 seconds.
            frontVegAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            frontVegAnimation.AddOpacityKey(TimeSpan.FromSeconds(12), 0);
            frontVegAnimation.AddOpacityKey(TimeSpan.FromSeconds(13.5), 1);
            frontVegAnimation.Start();
            snakeTreeAnimation = new SpriteStoryBoard(snakeTree);
            snakeTreeAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            snakeTreeAnimation.AddOpacityKey(TimeSpan.FromSeconds(33), 0);
            snakeTreeAnimation.AddOpacityKey(TimeSpan.FromSeconds(34.5), 1);
            // The tint holds at light green until 52 seconds, the moment the serpent reaches full
            // opacity, and becomes white by 57. That happens in the text-free stretch that ends
            // when page 15 opens.
            snakeTreeAnimation.AddColorKey(TimeSpan.Zero, Color.LightGreen);
            snakeTreeAnimation.AddColorKey(TimeSpan.FromSeconds(52), Color.LightGreen);
            snakeTreeAnimation.AddColorKey(TimeSpan.FromSeconds(57), Color.White);
            snakeTreeAnimation.Start();
            serpentAnimation = new SpriteStoryBoard(snake);
            // 0 until 50.5, then 1 by 52. The serpent appears during the run from page 14's stop
            // to page 15's stop.
            serpentAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            serpentAnimation.AddOpacityKey(TimeSpan.FromSeconds(50.5), 0);
            serpentAnimation.AddOpacityKey(TimeSpan.FromSeconds(52), 1);
            serpentAnimation.Start();
            treeOfKnowAnimation = new SpriteStoryBoard(treeOfKnowledge);
            // 0 until 8.5, then 1 by 10, which is page 3's stop second. The tree is fully shown
            // when the third press is asked for.
            treeOfKnowAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            treeOfKnowAnimation.AddOpacityKey(TimeSpan.FromSeconds(8.5), 0);
            treeOfKnowAnimation.AddOpacityKey(TimeSpan.FromSeconds(10), 1);
            treeOfKnowAnimation.Start();
            applesAnimation = new SpriteStoryBoard(apples);
            // Adds singleApple to the board under the name "Single". The keys below select that
            // sprite by this name.
            applesAnimation.ConnectSprite("Single", singleApple);
            applesAnimation.AddOpacityKey(TimeSpan.Zero, "Single", 0);
            applesAnimation.AddOpacityKey(TimeSpan.FromSeconds(25), "Single", 0);
            applesAnimation.AddOpacityKey(TimeSpan.FromSeconds(26.5), "Single", 1);
            // The single apple stays at 1 from 26.5 to 72.2 seconds, then drops to 0 within 0.3
            // seconds, by 72.5. 72.5 is also the second EveBites is keyed, and that handler sets
            // the opacity to 0 directly as well.
            applesAnimation.AddOpacityKey(TimeSpan.FromSeconds(72.2), "Single", 1);
            applesAnimation.AddOpacityKey(TimeSpan.FromSeconds(72.5), "Single", 0);
            applesAnimation.Start();
            adamAnimation = new StoryBoard();
            // The current opacity is passed as a float, so it is copied by value. The biblet
            // changes only when the result of UpdateValue is assigned back, as on the next line
            // and in Update.
            adamAnimation.ConnectValue("Adam", adamBiblet.Opacity);
            adamAnimation.AddFloatKey(TimeSpan.Zero, "Adam", 0);
            adamAnimation.AddFloatKey(TimeSpan.FromSeconds(15.5), "Adam", 0);
            adamAnimation.AddFloatKey(TimeSpan.FromSeconds(17), "Adam", 1);
            adamAnimation.Start();
            // Copies the track's starting value, 0 at time zero, into Adam at once, so he is
            // hidden even before the first Update.
            adamBiblet.Opacity = (float)adamAnimation.UpdateValue("Adam");

            eveAnimation = new StoryBoard();
            eveAnimation.ConnectValue("Eve", eveBiblet.Opacity);
            eveAnimation.AddFloatKey(TimeSpan.Zero, "Eve", 0);
            // 0 until 40 seconds, then 1 by 41.5. Eve appears in the span where page 12 rises to
            // its peak.
            eveAnimation.AddFloatKey(TimeSpan.FromSeconds(40), "Eve", 0);
            eveAnimation.AddFloatKey(TimeSpan.FromSeconds(41.5), "Eve", 1);
            eveAnimation.Start();
            eveBiblet.Opacity = (float)eveAnimation.UpdateValue("Eve");

            grabApple = new EventStoryBoard();
            // Event times line up with page stops: 72.5 is page 19's stop, 79.5 page 21's, 100.5
            // page 27's, 104 page 28's, 114.5 page 31's and 118 page 32's. 73.5 falls while page
            // 20 plays.
            grabApple.AddEventKey(TimeSpan.FromSeconds(72.5), new StoryBoardHandler(EveBites));
            grabApple.AddEventKey(TimeSpan.FromSeconds(73.5), new StoryBoardHandler(AdamBites));
            grabApple.AddEventKey(TimeSpan.FromSeconds(79.5), new StoryBoardHandler(BothShocked));
            grabApple.AddEventKey(TimeSpan.FromSeconds(100.5), new StoryBoardHandler(AdamSmirks));
            grabApple.AddEventKey(TimeSpan.FromSeconds(104), new StoryBoardHandler(BothSad));
            grabApple.AddEventKey(TimeSpan.FromSeconds(114.5), new StoryBoardHandler(Tunics));
            grabApple.AddEventKey(TimeSpan.FromSeconds(118), new StoryBoardHandler(Desert));
            grabApple.Start();

            // The key "N" names page N. HandleInput uses only this board's position for its stop
            // tests.
            textAnimation = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("1", text1),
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
                new KeyValuePair<string, Sprite>("23", text23),
                new KeyValuePair<string, Sprite>("24", text24),
                new KeyValuePair<string, Sprite>("25", text25),
                new KeyValuePair<string, Sprite>("26", text26),
                new KeyValuePair<string, Sprite>("27", text27),
                new KeyValuePair<string, Sprite>("28", text28),
                new KeyValuePair<string, Sprite>("29", text29),
                new KeyValuePair<string, Sprite>("30", text30),
                new KeyValuePair<string, Sprite>("31", text31),
                new KeyValuePair<string, Sprite>("32", text32),
                new KeyValuePair<string, Sprite>("33", text33));
            // Each page has four keys: 0 at zero, 0 when its fade begins, 1 at its peak 1.5
            // seconds later, and 0 another 1.5 seconds on. Page 1 peaks at 3 seconds, the stop
            // second of text1, so every pause shows a fully opaque page. A changed peak must also
            // change the matching stop check and A branch.
            textAnimation.AddOpacityKey("1", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(1.5), 0),
                new Keyframe(TimeSpan.FromSeconds(3), 1),
                new Keyframe(TimeSpan.FromSeconds(4.5), 0));
            textAnimation.AddOpacityKey("2", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(5), 0),
                new Keyframe(TimeSpan.FromSeconds(6.5), 1),
                new Keyframe(TimeSpan.FromSeconds(8), 0));
            textAnimation.AddOpacityKey("3", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(8.5), 0),
                new Keyframe(TimeSpan.FromSeconds(10), 1),
                new Keyframe(TimeSpan.FromSeconds(11.5), 0));
            textAnimation.AddOpacityKey("4", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(12), 0),
                new Keyframe(TimeSpan.FromSeconds(13.5), 1),
                new Keyframe(TimeSpan.FromSeconds(15), 0));
            textAnimation.AddOpacityKey("5", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(15.5), 0),
                new Keyframe(TimeSpan.FromSeconds(17), 1),
                new Keyframe(TimeSpan.FromSeconds(18.5), 0));
            textAnimation.AddOpacityKey("6", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(19), 0),
                new Keyframe(TimeSpan.FromSeconds(20.5), 1),
                new Keyframe(TimeSpan.FromSeconds(22), 0));
            textAnimation.AddOpacityKey("7", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(22.5), 0),
                new Keyframe(TimeSpan.FromSeconds(24), 1),
                new Keyframe(TimeSpan.FromSeconds(25.5), 0));
            textAnimation.AddOpacityKey("8", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(26), 0),
                new Keyframe(TimeSpan.FromSeconds(27.5), 1),
                new Keyframe(TimeSpan.FromSeconds(29), 0));
            textAnimation.AddOpacityKey("9", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(29.5), 0),
                new Keyframe(TimeSpan.FromSeconds(31), 1),
                new Keyframe(TimeSpan.FromSeconds(32.5), 0));
            textAnimation.AddOpacityKey("10", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(33), 0),
                new Keyframe(TimeSpan.FromSeconds(34.5), 1),
                new Keyframe(TimeSpan.FromSeconds(36), 0));
            textAnimation.AddOpacityKey("11", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(36.5), 0),
                new Keyframe(TimeSpan.FromSeconds(38), 1),
                new Keyframe(TimeSpan.FromSeconds(39.5), 0));
            textAnimation.AddOpacityKey("12", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(40), 0),
                new Keyframe(TimeSpan.FromSeconds(41.5), 1),
                new Keyframe(TimeSpan.FromSeconds(43), 0));
            textAnimation.AddOpacityKey("13", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(43.5), 0),
                new Keyframe(TimeSpan.FromSeconds(45), 1),
                new Keyframe(TimeSpan.FromSeconds(46.5), 0));
            textAnimation.AddOpacityKey("14", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(47), 0),
                new Keyframe(TimeSpan.FromSeconds(48.5), 1),
                new Keyframe(TimeSpan.FromSeconds(50), 0));
            // Page 15 does not open until 57 seconds, leaving 50 to 57 free of text for the
            // serpent and the tree's tint change. Pressing A on page 14 therefore runs the
            // timeline from 48.5 to 58.5, ten seconds instead of the usual 3.5.
            textAnimation.AddOpacityKey("15", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(57), 0),
                new Keyframe(TimeSpan.FromSeconds(58.5), 1),
                new Keyframe(TimeSpan.FromSeconds(60), 0));
            textAnimation.AddOpacityKey("16", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(60.5), 0),
                new Keyframe(TimeSpan.FromSeconds(62), 1),
                new Keyframe(TimeSpan.FromSeconds(63.5), 0));
            textAnimation.AddOpacityKey("17", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(64), 0),
                new Keyframe(TimeSpan.FromSeconds(65.5), 1),
                new Keyframe(TimeSpan.FromSeconds(67), 0));
            textAnimation.AddOpacityKey("18", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(67.5), 0),
                new Keyframe(TimeSpan.FromSeconds(69), 1),
                new Keyframe(TimeSpan.FromSeconds(70.5), 0));
            textAnimation.AddOpacityKey("19", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(71), 0),
                new Keyframe(TimeSpan.FromSeconds(72.5), 1),
                new Keyframe(TimeSpan.FromSeconds(74), 0));
            textAnimation.AddOpacityKey("20", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(74.5), 0),
                new Keyframe(TimeSpan.FromSeconds(76), 1),
                new Keyframe(TimeSpan.FromSeconds(77.5), 0));
            textAnimation.AddOpacityKey("21", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(78), 0),
                new Keyframe(TimeSpan.FromSeconds(79.5), 1),
                new Keyframe(TimeSpan.FromSeconds(81), 0));
            textAnimation.AddOpacityKey("22", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(81.5), 0),
                new Keyframe(TimeSpan.FromSeconds(83), 1),
                new Keyframe(TimeSpan.FromSeconds(84.5), 0));
            textAnimation.AddOpacityKey("23", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(85), 0),
                new Keyframe(TimeSpan.FromSeconds(86.5), 1),
                new Keyframe(TimeSpan.FromSeconds(88), 0));
            textAnimation.AddOpacityKey("24", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(88.5), 0),
                new Keyframe(TimeSpan.FromSeconds(90), 1),
                new Keyframe(TimeSpan.FromSeconds(91.5), 0));
            textAnimation.AddOpacityKey("25", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(92), 0),
                new Keyframe(TimeSpan.FromSeconds(93.5), 1),
                new Keyframe(TimeSpan.FromSeconds(95), 0));
            textAnimation.AddOpacityKey("26", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(95.5), 0),
                new Keyframe(TimeSpan.FromSeconds(97), 1),
                new Keyframe(TimeSpan.FromSeconds(98.5), 0));
            textAnimation.AddOpacityKey("27", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(99), 0),
                new Keyframe(TimeSpan.FromSeconds(100.5), 1),
                new Keyframe(TimeSpan.FromSeconds(102), 0));
            textAnimation.AddOpacityKey("28", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(102.5), 0),
                new Keyframe(TimeSpan.FromSeconds(104), 1),
                new Keyframe(TimeSpan.FromSeconds(105.5), 0));
            textAnimation.AddOpacityKey("29", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(106), 0),
                new Keyframe(TimeSpan.FromSeconds(107.5), 1),
                new Keyframe(TimeSpan.FromSeconds(109), 0));
            textAnimation.AddOpacityKey("30", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(109.5), 0),
                new Keyframe(TimeSpan.FromSeconds(111), 1),
                new Keyframe(TimeSpan.FromSeconds(112.5), 0));
            textAnimation.AddOpacityKey("31", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(113), 0),
                new Keyframe(TimeSpan.FromSeconds(114.5), 1),
                new Keyframe(TimeSpan.FromSeconds(116), 0));
            // Page 32 opens at 116, just as page 31 closes, and takes 2 seconds rather than 1.5 to
            // reach its peak at 118. Its stop therefore falls on the same second as the Desert
            // event.
            textAnimation.AddOpacityKey("32", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(116), 0),
                new Keyframe(TimeSpan.FromSeconds(118), 1),
                new Keyframe(TimeSpan.FromSeconds(119.5), 0));
            // Page 33 peaks at 121.5, the same second at which the sword becomes fully visible.
            textAnimation.AddOpacityKey("33", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(120), 0),
                new Keyframe(TimeSpan.FromSeconds(121.5), 1),
                new Keyframe(TimeSpan.FromSeconds(123), 0));
            textAnimation.Start();

            // The bubble scale is set apart from the other defaults. Every line and its sprite use
            // the same 0.8.
            eve1Talk.Scale = new Vector2(0.8f);
            eve2Talk.Scale = new Vector2(0.8f);
            eve3Talk.Scale = new Vector2(0.8f);
            eve4Talk.Scale = new Vector2(0.8f);
            adam1Talk.Scale = new Vector2(0.8f);
            adam2Talk.Scale = new Vector2(0.8f);
            adam3Talk.Scale = new Vector2(0.8f); 
            adam4Talk.Scale = new Vector2(0.8f);
            talkAnimation = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("1", eve1Talk),
                new KeyValuePair<string, Sprite>("1a", adam1Talk),
                new KeyValuePair<string, Sprite>("2", eve2Talk),
                new KeyValuePair<string, Sprite>("2a", adam2Talk),
                new KeyValuePair<string, Sprite>("3", eve3Talk),
                new KeyValuePair<string, Sprite>("3a", adam3Talk),
                new KeyValuePair<string, Sprite>("4", eve4Talk),
                new KeyValuePair<string, Sprite>("4a", adam4Talk));
            // Each bubble rises over half a second to its peak and drops to 0 a tenth of a second
            // later. The eve1 phase stops at 123.5 with bubble "1" fully shown. The next press
            // resumes from 123.5, so bubble "1" is gone by 123.6 and bubble "1a" rises from 124 to
            // its stop at 124.5.
            talkAnimation.AddOpacityKey("1", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(123), 0),
                new Keyframe(TimeSpan.FromSeconds(123.5), 1),
                new Keyframe(TimeSpan.FromSeconds(123.6f), 0));
            talkAnimation.AddOpacityKey("1a", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(124), 0),
                new Keyframe(TimeSpan.FromSeconds(124.5), 1),
                new Keyframe(TimeSpan.FromSeconds(124.6f), 0));
            talkAnimation.AddOpacityKey("2", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(125), 0),
                new Keyframe(TimeSpan.FromSeconds(125.5), 1),
                new Keyframe(TimeSpan.FromSeconds(125.6f), 0));
            talkAnimation.AddOpacityKey("2a", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(126), 0),
                new Keyframe(TimeSpan.FromSeconds(126.5), 1),
                new Keyframe(TimeSpan.FromSeconds(126.6f), 0));
            talkAnimation.AddOpacityKey("3", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(127), 0),
                new Keyframe(TimeSpan.FromSeconds(127.5), 1),
                new Keyframe(TimeSpan.FromSeconds(127.6f), 0));
            talkAnimation.AddOpacityKey("3a", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(128), 0),
                new Keyframe(TimeSpan.FromSeconds(128.5), 1),
                new Keyframe(TimeSpan.FromSeconds(128.6f), 0));
            talkAnimation.AddOpacityKey("4", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(129), 0),
                new Keyframe(TimeSpan.FromSeconds(129.5), 1),
                new Keyframe(TimeSpan.FromSeconds(129.6f), 0));
            talkAnimation.AddOpacityKey("4a", new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(130), 0),
                new Keyframe(TimeSpan.FromSeconds(130.5), 1),
                new Keyframe(TimeSpan.FromSeconds(130.6f), 0));
            // Like every board above, the talk board starts as soon as it is built, so the story
            // begins playing as soon as the screen is updated.
            talkAnimation.Start();

            #endregion
        }

        #endregion

        #region Screen Handlers
        /// <summary>
        /// Creates a new set of controls and starts the song unless returning from pause.
        /// </summary>
        public override void SwappedHandler()
        {
            // Installs two sliding controls, A for Continue and Start for Pause, each time this
            // screen is swapped in.
            BOBGame game = GameManager.game as BOBGame;
            game.ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", 
                new Vector2(0, 630), new Vector2(160, 630)),
                new SlideInControl(SlideInControl.ButtonType.start, "Pause", 
                new Vector2(0, 600), new Vector2(160, 600)));

            //If we came back from pause, we don't want to fart out and then start the song up over your pause noise
            if (fromScreen.myName != "Pause1") GameManager.audio.PlaySong("Chee Zee Beach");

            // The base handler runs after the controls and the music have been set.
            base.SwappedHandler();
        }
        #endregion

        #region Setting Services
        /// <summary>
        /// Turns on scissor clipping for the device as soon as the screen is initialized.
        /// </summary>
        public override void Initialize()
        {
            #region Clipping
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // 128 - 56 gives a top edge of 72. With a width of 1022 and a height of 575, the clip
            // covers x 128 to 1150 and y 72 to 647. Draw repeats these exact numbers, so a change
            // must be made in both places.
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 128 - 56, 1022, 575);
            #endregion

            base.Initialize();
        }
        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            // Every sprite that Draw uses is loaded here, including the eight bubbles and the 33
            // pages. A sprite added to Draw needs a matching line here.
            background.LoadContent(content);
            desertBackground.LoadContent(content);
            paperBack.LoadContent(content);
            snakeTree.LoadContent(content);
            singleApple.LoadContent(content);
            apples.LoadContent(content);
            frontVeg.LoadContent(content);
            treeOfKnowledge.LoadContent(content);
            sun.LoadContent(content);
            snake.LoadContent(content);
            eveBiblet.LoadContent(content);
            adamBiblet.LoadContent(content);
            anglet.LoadContent(content);
            sword.LoadContent(content);
            glow.LoadContent(content);
            wings.LoadContent(content);

            eve1Talk.LoadContent(content);
            adam1Talk.LoadContent(content);
            eve2Talk.LoadContent(content);
            adam2Talk.LoadContent(content);
            eve3Talk.LoadContent(content);
            adam3Talk.LoadContent(content);
            eve4Talk.LoadContent(content);
            adam4Talk.LoadContent(content);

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
            text23.LoadContent(content);
            text24.LoadContent(content);
            text25.LoadContent(content);
            text26.LoadContent(content);
            text27.LoadContent(content);
            text28.LoadContent(content);
            text29.LoadContent(content);
            text30.LoadContent(content);
            text31.LoadContent(content);
            text32.LoadContent(content);
            text33.LoadContent(content);

            base.LoadContent();
        }
        #endregion

        #region Updating and Drawing

        /// <summary>
        /// Runs the chapter's state machine. It handles pause, steps to the next phase on an A
        /// press while waiting, and halts the timeline when the current phase's stop second is
        /// reached. Update calls it after all boards have advanced.
        /// </summary>
        public override void HandleInput()
        {
            // Returns at once while the screen is not Active. In that state, pause, A presses and
            // the stop checks do not run, and no sound starts.
            if (currentScreenState != ScreenState.Active) return;
            // The Back key or the Start button opens the pause screen. The rest of the method
            // still runs for this frame.
            if (GameManager.input.KeyPressed(Keys.Back) || 
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "Pause1");

            (GameManager.game as BOBGame).HoldBack();
            // The zero-argument HoldBack call above runs on every active frame. HoldBack(0) runs
            // only while a page is playing, not while the screen waits for A.
            if (!waitForResponse) (GameManager.game as BOBGame).HoldBack(0);

            // A counts only while the timeline is halted, so a press in the middle of a page is
            // ignored.
            if (waitForResponse)
            {
                if (GameManager.input.KeyPressed(Keys.A) ||
                    GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                {
                    // Every branch follows the same order: clear the wait flag, step currPhase,
                    // put all boards at the stop second just reached, restart them, and stop the
                    // page's sound. Setting the position rather than simply resuming drops any
                    // overshoot from the frame on which the stop was detected. The return skips
                    // the stop checks and base.HandleInput for this frame.
                    if (currPhase == Phases.text1)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text2;
                        // 3 seconds is page 1's stop second. The boards resume from there and run
                        // toward 6.5, page 2's stop.
                        SetAllAnimations(TimeSpan.FromSeconds(3));
                        StartAllAnimation();
                        // "21" is page 1's sound. It is stopped on every press, whether or not
                        // narration is turned on.
                        GameManager.audio.StopSound("21", true);
                        return;
                    }
                    else if (currPhase == Phases.text2)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text3;
                        SetAllAnimations(TimeSpan.FromSeconds(6.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("22", true);
                        return;
                    }
                    else if (currPhase == Phases.text3)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text4;
                        SetAllAnimations(TimeSpan.FromSeconds(10));
                        StartAllAnimation();
                        GameManager.audio.StopSound("23", true);
                        return;
                    }
                    else if (currPhase == Phases.text4)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text5;
                        SetAllAnimations(TimeSpan.FromSeconds(13.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("24", true);
                        return;
                    }
                    else if (currPhase == Phases.text5)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text6;
                        SetAllAnimations(TimeSpan.FromSeconds(17));
                        StartAllAnimation();
                        GameManager.audio.StopSound("25", true);
                        return;
                    }
                    else if (currPhase == Phases.text6)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text7;
                        SetAllAnimations(TimeSpan.FromSeconds(20.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("26", true);
                        return;
                    }
                    else if (currPhase == Phases.text7)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text8;
                        SetAllAnimations(TimeSpan.FromSeconds(24));
                        StartAllAnimation();
                        GameManager.audio.StopSound("27", true);
                        return;
                    }
                    else if (currPhase == Phases.text8)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text9;
                        SetAllAnimations(TimeSpan.FromSeconds(27.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("28", true);
                        return;
                    }
                    else if (currPhase == Phases.text9)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text10;
                        SetAllAnimations(TimeSpan.FromSeconds(31));
                        StartAllAnimation();
                        GameManager.audio.StopSound("29", true);
                        return;
                    }
                    else if (currPhase == Phases.text10)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text11;
                        SetAllAnimations(TimeSpan.FromSeconds(34.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("30", true);
                        return;
                    }
                    else if (currPhase == Phases.text11)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text12;
                        SetAllAnimations(TimeSpan.FromSeconds(38));
                        StartAllAnimation();
                        GameManager.audio.StopSound("31", true);
                        return;
                    }
                    else if (currPhase == Phases.text12)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text13;
                        SetAllAnimations(TimeSpan.FromSeconds(41.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("32", true);
                        return;
                    }
                    else if (currPhase == Phases.text13)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text14;
                        SetAllAnimations(TimeSpan.FromSeconds(45));
                        StartAllAnimation();
                        GameManager.audio.StopSound("33", true);
                        return;
                    }
                    else if (currPhase == Phases.text14)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text15;
                        SetAllAnimations(TimeSpan.FromSeconds(48.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("34", true);
                        return;
                    }
                    else if (currPhase == Phases.text15)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text16;
                        // Resumes from page 14's stop at 48.5. The next stop is 58.5, which
                        // crosses the text-free stretch from 50 to 57.
                        SetAllAnimations(TimeSpan.FromSeconds(58.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("35", true);
                        return;
                    }
                    else if (currPhase == Phases.text16)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text17;
                        SetAllAnimations(TimeSpan.FromSeconds(62));
                        StartAllAnimation();
                        GameManager.audio.StopSound("36", true);
                        return;
                    }
                    else if (currPhase == Phases.text17)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text18;
                        SetAllAnimations(TimeSpan.FromSeconds(65.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("37", true);
                        return;
                    }
                    else if (currPhase == Phases.text18)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text19;
                        SetAllAnimations(TimeSpan.FromSeconds(69));
                        StartAllAnimation();
                        GameManager.audio.StopSound("38", true);
                        return;
                    }
                    else if (currPhase == Phases.text19)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text20;
                        SetAllAnimations(TimeSpan.FromSeconds(72.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("39", true);
                        return;
                    }
                    else if (currPhase == Phases.text20)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text21;
                        SetAllAnimations(TimeSpan.FromSeconds(76));
                        StartAllAnimation();
                        GameManager.audio.StopSound("40", true);
                        return;
                    }
                    else if (currPhase == Phases.text21)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text22;
                        SetAllAnimations(TimeSpan.FromSeconds(79.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("41", true);
                        return;
                    }
                    else if (currPhase == Phases.text22)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text23;
                        SetAllAnimations(TimeSpan.FromSeconds(83));
                        StartAllAnimation();
                        GameManager.audio.StopSound("42", true);
                        return;
                    }
                    else if (currPhase == Phases.text23)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text24;
                        SetAllAnimations(TimeSpan.FromSeconds(86.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("43", true);
                        return;
                    }
                    else if (currPhase == Phases.text24)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text25;
                        SetAllAnimations(TimeSpan.FromSeconds(90));
                        StartAllAnimation();
                        GameManager.audio.StopSound("44", true);
                        return;
                    }
                    else if (currPhase == Phases.text25)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text26;
                        SetAllAnimations(TimeSpan.FromSeconds(93.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("45", true);
                        return;
                    }
                    else if (currPhase == Phases.text26)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text27;
                        SetAllAnimations(TimeSpan.FromSeconds(97));
                        StartAllAnimation();
                        GameManager.audio.StopSound("46", true);
                        return;
                    }
                    else if (currPhase == Phases.text27)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text28;
                        SetAllAnimations(TimeSpan.FromSeconds(100.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("47", true);
                        return;
                    }
                    else if (currPhase == Phases.text28)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text29;
                        SetAllAnimations(TimeSpan.FromSeconds(104));
                        StartAllAnimation();
                        GameManager.audio.StopSound("48", true);
                        return;
                    }
                    else if (currPhase == Phases.text29)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text30;
                        SetAllAnimations(TimeSpan.FromSeconds(107.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("49", true);
                        return;
                    }
                    else if (currPhase == Phases.text30)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text31;
                        SetAllAnimations(TimeSpan.FromSeconds(111));
                        StartAllAnimation();
                        GameManager.audio.StopSound("50", true);
                        return;
                    }
                    else if (currPhase == Phases.text31)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text32;
                        SetAllAnimations(TimeSpan.FromSeconds(114.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("51", true);
                        return;
                    }
                    else if (currPhase == Phases.text32)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text33;
                        SetAllAnimations(TimeSpan.FromSeconds(118));
                        StartAllAnimation();
                        GameManager.audio.StopSound("52", true);
                        return;
                    }
                    else if (currPhase == Phases.text33)
                    {
                        waitForResponse = false;
                        currPhase = Phases.eve1;
                        // The last page branch. The boards run from 121.5 to 123.5, the first
                        // dialogue stop, and the final page sound "53" is stopped.
                        SetAllAnimations(TimeSpan.FromSeconds(121.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("53", true);
                        return;
                    }
                    else if (currPhase == Phases.eve1)
                    {
                        // The dialogue branches stop no sound themselves. Each dialogue stop check
                        // below stops the previous line's sound when it starts the next one.
                        waitForResponse = false;
                        currPhase = Phases.adam1;
                        SetAllAnimations(TimeSpan.FromSeconds(123.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.adam1)
                    {
                        waitForResponse = false;
                        currPhase = Phases.eve2;
                        SetAllAnimations(TimeSpan.FromSeconds(124.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.eve2)
                    {
                        waitForResponse = false;
                        currPhase = Phases.adam2;
                        SetAllAnimations(TimeSpan.FromSeconds(125.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.adam2)
                    {
                        waitForResponse = false;
                        currPhase = Phases.eve3;
                        SetAllAnimations(TimeSpan.FromSeconds(126.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.eve3)
                    {
                        waitForResponse = false;
                        currPhase = Phases.adam3;
                        SetAllAnimations(TimeSpan.FromSeconds(127.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.adam3)
                    {
                        waitForResponse = false;
                        currPhase = Phases.eve4;
                        SetAllAnimations(TimeSpan.FromSeconds(128.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.eve4)
                    {
                        waitForResponse = false;
                        currPhase = Phases.adam4;
                        SetAllAnimations(TimeSpan.FromSeconds(129.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.adam4)
                    {
                        waitForResponse = false;
                        currPhase = Phases.end;
                        // 130.5 is Adam's last stop. The boards run on from here, and nothing
                        // halts them again.
                        SetAllAnimations(TimeSpan.FromSeconds(130.5));
                        StartAllAnimation();
                        return;
                    }
                    else if (currPhase == Phases.end)
                    {
                        // Stops the music and all sounds, swaps this screen for the chapter
                        // screen, and starts the theme. This branch has no return, so the end
                        // block below still runs in this frame.
                        GameManager.audio.StopSong(true);
                        GameManager.audio.StopAllSounds(true);
                        GameManager.screens.SwapScreen("TheBlameGame", "FirstChaps", "FirstChaps");
                        GameManager.audio.PlaySong("Theme");
                        // Both unlock flags are set before the save, so the saved data contains
                        // them. The save runs only when a storage device has been chosen and the
                        // player is signed in.
                        GameManager.data.games2Unlocked = true;
                        GameManager.data.story3Unlocked = true;
                        if (GameManager.devices.HasSelectedStorageDevice() &&
                            GameManager.player.IsSignedIn(GameManager.player.Index))
                            GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                    }
                }
            }

            // Each check asks whether the text board has reached the current phase's stop second.
            // If it has, it plays the sound on the first such frame only and halts every board.
            // Only the check matching currPhase can pass, because each tests a different phase.
            if (currPhase == Phases.text1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(3))
            {
                // Narration depends on GameManager.data.narration. When it is off, the page still
                // stops and waits for A.
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.PlaySound("21"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(6.5))
            {
                // The A-press branch has normally stopped the previous page's sound already; it is
                // stopped again here as the next one starts.
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("21", true); GameManager.audio.PlaySound("22"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(10))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("22", true); GameManager.audio.PlaySound("23"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(13.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("23", true); GameManager.audio.PlaySound("24"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text5 && textAnimation.positionInTime >= TimeSpan.FromSeconds(17))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("24", true); GameManager.audio.PlaySound("25"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text6 && textAnimation.positionInTime >= TimeSpan.FromSeconds(20.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("25", true); GameManager.audio.PlaySound("26"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text7 && textAnimation.positionInTime >= TimeSpan.FromSeconds(24))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("26", true); GameManager.audio.PlaySound("27"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text8 && textAnimation.positionInTime >= TimeSpan.FromSeconds(27.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("27", true); GameManager.audio.PlaySound("28"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text9 && textAnimation.positionInTime >= TimeSpan.FromSeconds(31))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("28", true); GameManager.audio.PlaySound("29"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text10 && textAnimation.positionInTime >= TimeSpan.FromSeconds(34.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("29", true); GameManager.audio.PlaySound("30"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text11 && textAnimation.positionInTime >= TimeSpan.FromSeconds(38))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("30", true); GameManager.audio.PlaySound("31"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text12 && textAnimation.positionInTime >= TimeSpan.FromSeconds(41.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("31", true); GameManager.audio.PlaySound("32"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text13 && textAnimation.positionInTime >= TimeSpan.FromSeconds(45))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("32", true); GameManager.audio.PlaySound("33"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text14 && textAnimation.positionInTime >= TimeSpan.FromSeconds(48.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("33", true); GameManager.audio.PlaySound("34"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            // 58.5 seconds is page 15's peak, reached after the stretch from 50 to 57 with no
            // text.
            if (currPhase == Phases.text15 && textAnimation.positionInTime >= TimeSpan.FromSeconds(58.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("34", true); GameManager.audio.PlaySound("35"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text16 && textAnimation.positionInTime >= TimeSpan.FromSeconds(62))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("35", true); GameManager.audio.PlaySound("36"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text17 && textAnimation.positionInTime >= TimeSpan.FromSeconds(65.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("36", true); GameManager.audio.PlaySound("37"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text18 && textAnimation.positionInTime >= TimeSpan.FromSeconds(69))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("37", true); GameManager.audio.PlaySound("38"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text19 && textAnimation.positionInTime >= TimeSpan.FromSeconds(72.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("38", true); GameManager.audio.PlaySound("39"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text20 && textAnimation.positionInTime >= TimeSpan.FromSeconds(76))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("39", true); GameManager.audio.PlaySound("40"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text21 && textAnimation.positionInTime >= TimeSpan.FromSeconds(79.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("40", true); GameManager.audio.PlaySound("41"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text22 && textAnimation.positionInTime >= TimeSpan.FromSeconds(83))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("41", true); GameManager.audio.PlaySound("42"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text23 && textAnimation.positionInTime >= TimeSpan.FromSeconds(86.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("42", true); GameManager.audio.PlaySound("43"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text24 && textAnimation.positionInTime >= TimeSpan.FromSeconds(90))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("43", true); GameManager.audio.PlaySound("44"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text25 && textAnimation.positionInTime >= TimeSpan.FromSeconds(93.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("44", true); GameManager.audio.PlaySound("45"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text26 && textAnimation.positionInTime >= TimeSpan.FromSeconds(97))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("45", true); GameManager.audio.PlaySound("46"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text27 && textAnimation.positionInTime >= TimeSpan.FromSeconds(100.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("46", true); GameManager.audio.PlaySound("47"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text28 && textAnimation.positionInTime >= TimeSpan.FromSeconds(104))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("47", true); GameManager.audio.PlaySound("48"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text29 && textAnimation.positionInTime >= TimeSpan.FromSeconds(107.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("48", true); GameManager.audio.PlaySound("49"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text30 && textAnimation.positionInTime >= TimeSpan.FromSeconds(111))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("49", true); GameManager.audio.PlaySound("50"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.text31 && textAnimation.positionInTime >= TimeSpan.FromSeconds(114.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("50", true); GameManager.audio.PlaySound("51"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            // 118 seconds is both page 32's stop and the Desert event's second, so the camera
            // starts moving at this page.
            if (currPhase == Phases.text32 && textAnimation.positionInTime >= TimeSpan.FromSeconds(118))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("51", true); GameManager.audio.PlaySound("52"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            // 121.5 seconds is page 33's peak, with the sword fully shown by the same second.
            if (currPhase == Phases.text33 && textAnimation.positionInTime >= TimeSpan.FromSeconds(121.5))
            {
                if (GameManager.data.narration && !waitForResponse) { GameManager.audio.StopSound("52", true); GameManager.audio.PlaySound("53"); }
                waitForResponse = true;
                StopAllAnimation();
            }
            // Dialogue stops ignore the narration setting. Each one stops the previous sound,
            // plays its own line and calls Talk on the speaker. Eve's first line stops "53", the
            // last page sound.
            if (currPhase == Phases.eve1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(123.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("53", true);
                    GameManager.audio.PlaySound("Eve 1");
                    // Talk gets the same name as the sound just played.
                    eveBiblet.Talk("Eve 1");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.adam1 && textAnimation.positionInTime >= TimeSpan.FromSeconds(124.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Eve 1", true);
                    GameManager.audio.PlaySound("Adam 1");
                    adamBiblet.Talk("Adam 1");
                } 
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.eve2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(125.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Adam 1", true);
                    GameManager.audio.PlaySound("Eve 2");
                    eveBiblet.Talk("Eve 2");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.adam2 && textAnimation.positionInTime >= TimeSpan.FromSeconds(126.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Eve 2", true);
                    GameManager.audio.PlaySound("Adam 2");
                    adamBiblet.Talk("Adam 2");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.eve3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(127.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Adam 2", true);
                    GameManager.audio.PlaySound("Eve 3");
                    eveBiblet.Talk("Eve 3");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.adam3 && textAnimation.positionInTime >= TimeSpan.FromSeconds(128.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Eve 3", true);
                    GameManager.audio.PlaySound("Adam 3");
                    adamBiblet.Talk("Adam 3");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            if (currPhase == Phases.eve4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(129.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Adam 3", true);
                    GameManager.audio.PlaySound("Eve 4");
                    eveBiblet.Talk("Eve 4");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            // 130.5 seconds is bubble "4a"'s peak, the last stop that halts the boards.
            if (currPhase == Phases.adam4 && textAnimation.positionInTime >= TimeSpan.FromSeconds(130.5))
            {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Eve 4", true);
                    GameManager.audio.PlaySound("Adam 4");
                    adamBiblet.Talk("Adam 4");
                }
                waitForResponse = true;
                StopAllAnimation();
            }
            // This block has no time test and does not halt the boards. On the frame after the
            // final A press it stops "Adam 4" once and sets the wait flag. The boards keep running
            // from 130.5, so bubble "4a" drops to 0 by 130.6.
            if (currPhase == Phases.end) {
                if (!waitForResponse) {
                    GameManager.audio.StopSound("Adam 4", true);
                }
                waitForResponse = true;
            }

            // The base handler runs on every frame that reaches this point. Frames that return
            // from an A branch skip it.
            base.HandleInput();
        }
        /// <summary>
        /// Updates the state of this screen.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Sprites and biblets are updated every frame regardless of the boards, so their own
            // Update calls keep running while a page waits.
            sun.Update(gameTime);
            snake.Update(gameTime);
            eveBiblet.Update(gameTime);
            adamBiblet.Update(gameTime);
            anglet.Update(gameTime);

            // The tracks are read here, before adamAnimation.Update and eveAnimation.Update run
            // further down in this method.
            adamBiblet.Opacity = (float)adamAnimation.UpdateValue("Adam");

            eveBiblet.Opacity = (float)eveAnimation.UpdateValue("Eve");

            backAnimation.Update(gameTime);
            desertAnimation.Update(gameTime);
            frontVegAnimation.Update(gameTime);
            treeOfKnowAnimation.Update(gameTime);
            snakeTreeAnimation.Update(gameTime);
            serpentAnimation.Update(gameTime);
            applesAnimation.Update(gameTime);
            adamAnimation.Update(gameTime);
            grabApple.Update(gameTime);
            // Runs after treeOfKnowAnimation has been updated, so the apples match the tree's
            // opacity for this frame. Between 8.5 and 10 seconds both fade in together.
            apples.Opacity = treeOfKnowledge.Opacity;
            eveAnimation.Update(gameTime);
            sword.Update(gameTime);
            // Runs after sword.Update, so its position and rotation are the ones drawn.
            WaveSword(gameTime);
            // The text board advances here. Its new position is what HandleInput tests a few lines
            // down.
            textAnimation.Update(gameTime);
            talkAnimation.Update(gameTime);
            cam.UpdateCamera(gameTime);

            // HandleInput runs after every board has advanced. A stop check therefore sees this
            // frame's position and halts the boards on the frame that crosses the stop second.
            HandleInput();
            base.Update(gameTime);
        }
        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            #region Clipping
            // A new state and the scissor rectangle are set on every draw, with the same values as
            // Initialize. The batches below that receive scissorState are clipped to that
            // rectangle.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 128 - 56, 1022, 575);
            #endregion

            #region Static UI
            // A null rasterizer state gives SpriteBatch its default state, which has no scissor
            // test. The paper backing therefore fills the whole screen outside the clip.
            spriteBatch.Begin(SpriteSortMode.Immediate, null);
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();
            #endregion

            // Passes the camera view as the batch transform, so the backgrounds and background
            // props move with the camera and are clipped.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null, cam.view);
                #region Background
                // Background layers are scaled by TransitionPosition. The text and bubble layers
                // further down are not.
                background.Draw(spriteBatch, new Vector2(640f, 360f), Color.White * TransitionPosition);
                // At x 1664 the desert sits beside the garden in the same camera space and becomes
                // central as the camera moves toward 1664,360.
                desertBackground.Draw(spriteBatch, new Vector2(1664f, 360f), Color.White * TransitionPosition);
                #endregion

                #region Other BG Sprites
                // The sun is tinted grey at 200,200,200 rather than white.
                sun.Draw(spriteBatch, new Vector2(330, 140), new Color(200, 200, 200) * TransitionPosition);
                treeOfKnowledge.Draw(spriteBatch, new Vector2(655, 320), Color.White * TransitionPosition);
                // Both apple sprites use their own stored Position. The single apple's visibility
                // comes from applesAnimation and EveBites.
                apples.Draw(spriteBatch, Color.White * TransitionPosition);
                singleApple.Draw(spriteBatch, Color.White * TransitionPosition);
                #endregion
            spriteBatch.End();
            // No camera view is passed, so the biblets keep their screen positions and are still
            // clipped.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState);
                #region Bibblets
                eveBiblet.Draw(spriteBatch);
                adamBiblet.Draw(spriteBatch);
                #endregion
            spriteBatch.End();
            // Foreground props are drawn in a second camera batch after the biblets, so they cover
            // them.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null, cam.view);
                #region Other FG Sprites
                frontVeg.Draw(spriteBatch, new Vector2(640, 510), Color.White * TransitionPosition);
                // The snake tree is tinted by its own Color, which its board moves from light
                // green to white, instead of by plain white.
                snakeTree.Draw(spriteBatch, new Vector2(975, 400), snakeTree.Color * TransitionPosition);
                snake.Draw(spriteBatch, new Vector2(900, 450), Color.White * TransitionPosition);
                // Immediate sort mode draws in call order, so the glow and wings at the angel's
                // position lie beneath the angel drawn after them.
                glow.Draw(spriteBatch, anglet.absolutePosition, Color.White * TransitionPosition);
                wings.Draw(spriteBatch, anglet.absolutePosition, Color.White * TransitionPosition);
                anglet.Draw(spriteBatch);
                // The sword uses the Position and Rotation that WaveSword sets every frame.
                sword.Draw(spriteBatch, Color.White * TransitionPosition);
                #endregion
            spriteBatch.End();
            // Text and bubbles are drawn without the camera view, so they stay at the same screen
            // spots during the camera move.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState);
                #region Text
                // All pages are drawn at 645,130, and their board opacities decide which one
                // shows.
                text1.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text2.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text3.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text4.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text5.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text6.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text7.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text8.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text9.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text10.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text11.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text12.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text13.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text14.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text15.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text16.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text17.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text18.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text19.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text20.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text21.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text22.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text23.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text24.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text25.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text26.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text27.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text28.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text29.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text30.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text31.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text32.Draw(spriteBatch, new Vector2(645, 130), Color.White);
                text33.Draw(spriteBatch, new Vector2(645, 130), Color.White);

                //speech
                adam1Talk.Draw(spriteBatch, new Vector2(900, 350 - adam1Talk.Origin.Y), Color.White);
                adam2Talk.Draw(spriteBatch, new Vector2(900, 350 - adam2Talk.Origin.Y), Color.White);
                adam3Talk.Draw(spriteBatch, new Vector2(900, 350 - adam3Talk.Origin.Y), Color.White);
                adam4Talk.Draw(spriteBatch, new Vector2(900, 350 - adam4Talk.Origin.Y), Color.White);
                // Eve's bubbles sit at x 500 and Adam's at x 900. Each is raised from 350 by its
                // own origin's Y.
                eve1Talk.Draw(spriteBatch, new Vector2(500, 350 - eve1Talk.Origin.Y), Color.White);
                eve2Talk.Draw(spriteBatch, new Vector2(500, 350 - eve2Talk.Origin.Y), Color.White);
                eve3Talk.Draw(spriteBatch, new Vector2(500, 350 - eve3Talk.Origin.Y), Color.White);
                eve4Talk.Draw(spriteBatch, new Vector2(500, 350 - eve4Talk.Origin.Y), Color.White);
                #endregion
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        #region Misc
        /// <summary>
        /// Moves all twelve boards to one second, so they share a single timeline. The A branches
        /// call it just before StartAllAnimation.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            backAnimation.positionInTime = time;
            desertAnimation.positionInTime = time;
            frontVegAnimation.positionInTime = time;
            treeOfKnowAnimation.positionInTime = time;
            snakeTreeAnimation.positionInTime = time;
            serpentAnimation.positionInTime = time;
            applesAnimation.positionInTime = time;
            adamAnimation.positionInTime = time;
            eveAnimation.positionInTime = time;
            talkAnimation.positionInTime = time;
            textAnimation.positionInTime = time;
            // The event board's property is spelled PositionInTime, unlike the other boards.
            grabApple.PositionInTime = time;
        }
        /// <summary>
        /// Restarts the same twelve boards that SetAllAnimations positioned.
        /// </summary>
        public void StartAllAnimation()
        {
            backAnimation.Start();
            desertAnimation.Start();
            frontVegAnimation.Start();
            treeOfKnowAnimation.Start();
            snakeTreeAnimation.Start();
            serpentAnimation.Start();
            applesAnimation.Start();
            adamAnimation.Start();
            eveAnimation.Start();
            talkAnimation.Start();
            textAnimation.Start();
            grabApple.Start();
        }
        /// <summary>
        /// Halts the same twelve boards. Sprite and biblet updates, and the sword's swing, go on
        /// while the boards are halted.
        /// </summary>
        public void StopAllAnimation()
        {
            backAnimation.Stop();
            desertAnimation.Stop();
            frontVegAnimation.Stop();
            treeOfKnowAnimation.Stop();
            snakeTreeAnimation.Stop();
            serpentAnimation.Stop();
            applesAnimation.Stop();
            adamAnimation.Stop();
            eveAnimation.Stop();
            talkAnimation.Stop();
            textAnimation.Stop();
            grabApple.Stop();
        }
        /// <summary>
        /// Swings the sword from total game time, so it keeps moving even while every board is
        /// halted.
        /// </summary>
        public void WaveSword(GameTime gameTime)
        {
            // Resets the position every frame to 1200,445, whatever the sprite held before.
            sword.Position = new Vector2(1200, 445);
            // sin(2t)/2 keeps the angle within ±0.5 radians, and one full swing takes π seconds.
            // For example, at t = 0.785 s, sin(1.57) = 1, giving 0.5.
            sword.Rotation = (float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds * 2f) / 2f;
        }
        /// <summary>
        /// Keyed at 72.5 seconds, page 19's stop second.
        /// </summary>
        public void EveBites(object sender, EventArgs e)
        {
            eveBiblet.EatApple(false);
            // Hides the single apple at once. Its board keys also reach 0 at 72.5.
            singleApple.Opacity = 0;
        }
        /// <summary>
        /// Keyed at 73.5 seconds, one second after EveBites, while page 20 plays.
        /// </summary>
        public void AdamBites(object sender, EventArgs e)
        {
            adamBiblet.EatApple(true);
        }
        /// <summary>
        /// Keyed at 79.5 seconds, page 21's stop second. Both characters switch to the shocked
        /// expression.
        /// </summary>
        public void BothShocked(object sender, EventArgs e)
        {
            adamBiblet.currExpression = Biblet.Expressions.shocked;
            eveBiblet.currExpression = Biblet.Expressions.shocked;
        }
        /// <summary>
        /// Keyed at 100.5 seconds, page 27's stop second. Adam smiles while Eve turns sad.
        /// </summary>
        public void AdamSmirks(object sender, EventArgs e)
        {
            adamBiblet.currExpression = Biblet.Expressions.smile;
            eveBiblet.currExpression = Biblet.Expressions.sad;
        }
        /// <summary>
        /// Keyed at 104 seconds, page 28's stop second. Both characters end up sad.
        /// </summary>
        public void BothSad(object sender, EventArgs e)
        {
            adamBiblet.currExpression = Biblet.Expressions.sad;
            eveBiblet.currExpression = Biblet.Expressions.sad;
        }
        /// <summary>
        /// Keyed at 114.5 seconds, page 31's stop second. Each biblet's body is replaced with a
        /// "with skin" asset.
        /// </summary>
        public void Tunics(object sender, EventArgs e)
        {
            adamBiblet.SetBodyDown("TheBlameGame//Adam with skin");
            eveBiblet.SetBodyDown("TheBlameGame//Eve with skin");
        }
        /// <summary>
        /// Keyed at 118 seconds, page 32's stop second, just before the sword appears.
        /// </summary>
        public void Desert(object sender, EventArgs e)
        {
            // Targets 1664,360, the desert background's centre, over 1.5 seconds. Only the batches
            // that use the camera's view follow the move.
            cam.ZoomInto(new Vector2(1664, 360), 1f, TimeSpan.FromSeconds(1.5));
        }
        #endregion

        #endregion
    }
}
