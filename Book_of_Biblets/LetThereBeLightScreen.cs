/*
 * Plays a narrated, timed creation sequence: one shared timeline of sprite story boards fades a
 * space backdrop, earth, moon, sun and twenty text panels in and out, while a separate looping
 * story board pulses animal sprites. The constructor builds and starts every story board. Update
 * advances them each frame and calls HandleInput, which reads the timeline through text1Animation.
 * When the current text reaches full opacity, HandleInput halts the timeline boards, optionally
 * plays that text's narration cue and waits for the A button. Each A press seeks the timeline
 * boards to the pause point, restarts them and moves to the next phase; the press after the last
 * text leaves for the FirstChaps screen, unlocks content and may save. Draw renders four sprite
 * batches in order: paper backing, depth-sorted scene, text panels, then additive animals.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using XNALibrary;
namespace Book_of_Biblets
{
    /// <summary>
    /// The timeline boards share one clock. SetAllAnimations, StartAllAnimation and
    /// StopAllAnimation each touch the same 25 boards: space, earth, moon, sun, music and the
    /// twenty texts. A board added to the timeline must go into all three methods, or it drifts
    /// from the others after the first pause.
    /// </summary>
    public class LetThereBeLightScreen : Screen
    {

        /// <summary>
        /// Phase textN means the timeline is running toward, or paused at, the moment text N
        /// reaches full opacity. The end phase follows the last text and only waits for the press
        /// that leaves the screen. Phases advance through the explicit if-chains in HandleInput,
        /// not through the enum's numeric values.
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
            end
        }

        #region Animations and Story Boards
        /// <summary>
        /// Loops apart from the shared timeline. No Set, Start or StopAllAnimation call touches it,
        /// and ZoomAnimals rewinds it every four seconds, so the animals keep moving while the
        /// scene is paused.
        /// </summary>
        SpriteStoryBoard animalStory;
        /// <summary>
        /// No events are added to this board, but it is seeked, started and stopped with the
        /// timeline boards, so its position stays equal to theirs.
        /// </summary>
        EventStoryBoard music;

        // Space animation story board
        SpriteStoryBoard spaceAnimation;

        // Moon animation story board
        SpriteStoryBoard moonAnimation;

        // Sun animation story board
        SpriteStoryBoard sunAnimation;

        // Earth animation story board
        SpriteStoryBoard earthAnimation;

        #endregion

        #region Dialogue Animations
        // Text 1
        SpriteStoryBoard text1Animation;
        // Text 2
        SpriteStoryBoard text2Animation;
        // Text 3
        SpriteStoryBoard text3Animation;
        // Text 4
        SpriteStoryBoard text4Animation;
        // Text 5
        SpriteStoryBoard text5Animation;
        // Text 6
        SpriteStoryBoard text6Animation;
        // Text 7
        SpriteStoryBoard text7Animation;
        // Text 8
        SpriteStoryBoard text8Animation;
        // Text 9
        SpriteStoryBoard text9Animation;
        // Text 10
        SpriteStoryBoard text10Animation;
        // Text 11
        SpriteStoryBoard text11Animation;
        // Text 12
        SpriteStoryBoard text12Animation;
        // Text 13
        SpriteStoryBoard text13Animation;
        // Text 14
        SpriteStoryBoard text14Animation;
        // Text 15
        SpriteStoryBoard text15Animation;
        // Text 16
        SpriteStoryBoard text16Animation;
        // Text 17
        SpriteStoryBoard text17Animation;
        // Text 18
        SpriteStoryBoard text18Animation;
        // Text 19
        SpriteStoryBoard text19Animation;
        // Text 20
        SpriteStoryBoard text20Animation;
        #endregion

        /// <summary>
        /// Changed only by A presses in HandleInput, one step at a time from text1 to end. The
        /// threshold checked for each value must match the peak key of the matching text story
        /// board.
        /// </summary>
        public Phases currPhase = Phases.text1;

        #region Sound Cue and Variables
        public SoundCue wind = new SoundCue("Creation Wind");
        /// <summary>
        /// True from the call on which the timeline reaches the current phase's pause point until A
        /// is pressed. While true, the narration cue is not started again and HoldBack(0) is not
        /// called.
        /// </summary>
        bool waitForResponse = false;
        #endregion

        #region Sprites
        /// <summary>
        /// The constructor gives this depth 1, which puts it furthest back in the depth-sorted pass
        /// of Draw.
        /// </summary>
        Sprite background = new Sprite("LetThereBeLight//1 black screen");
        /// <summary>
        /// Drawn first, in its own batch, stretched to the full screen size, with its opacity tied
        /// to the screen transition.
        /// </summary>
        public Sprite paperBack = new Sprite("PaperBack");
        Sprite spaceBack = new Sprite("LetThereBeLight//2 space");
        /// <summary>
        /// Its position and depth are rewritten on every Update by RotateMoon.
        /// </summary>
        Sprite moon = new Sprite("LetThereBeLight//moon");
        /// <summary>
        /// 1 row by 12 columns of 200 by 200 frames, 12 frames at 5 frames a second.
        /// </summary>
        Sprite sun = new Sprite("sun animation", 1, 12, 200, 200, 12, 5);
        /// <summary>
        /// Read with the parameter order described on the sun, this is a 4 by 9 grid of 446-pixel
        /// frames, playing 35 of the 36 cells at 10 frames a second.
        /// </summary>
        Sprite earth = new Sprite("LetThereBeLight//earth", 4, 9, 446, 446, 35, 10);
        /// <summary>
        /// Read the same way, this is a 3 by 6 grid of 400-pixel frames with all 18 used, advancing
        /// one frame every two seconds at 0.5 frames a second.
        /// </summary>
        Sprite animals = new Sprite("LetThereBeLight//animals", 3, 6, 400, 400, 18, 0.5f);
        /// <summary>
        /// Each text panel is its own image. Text N is faded by textNAnimation and paused on
        /// through phase textN in HandleInput.
        /// </summary>
        Sprite text1 = new Sprite("LetThereBeLight//1");
        Sprite text2 = new Sprite("LetThereBeLight//2");
        Sprite text3 = new Sprite("LetThereBeLight//3");
        Sprite text4 = new Sprite("LetThereBeLight//4");
        Sprite text5 = new Sprite("LetThereBeLight//5");
        Sprite text6 = new Sprite("LetThereBeLight//6");
        Sprite text7 = new Sprite("LetThereBeLight//7");
        Sprite text8 = new Sprite("LetThereBeLight//8");
        Sprite text9 = new Sprite("LetThereBeLight//9");
        Sprite text10 = new Sprite("LetThereBeLight//10");
        Sprite text11 = new Sprite("LetThereBeLight//11");
        Sprite text12 = new Sprite("LetThereBeLight//12");
        Sprite text13 = new Sprite("LetThereBeLight//13");
        Sprite text14 = new Sprite("LetThereBeLight//14");
        Sprite text15 = new Sprite("LetThereBeLight//15");
        Sprite text16 = new Sprite("LetThereBeLight//16");
        Sprite text17 = new Sprite("LetThereBeLight//17");
        Sprite text18 = new Sprite("LetThereBeLight//18");
        Sprite text19 = new Sprite("LetThereBeLight//19");
        Sprite text20 = new Sprite("LetThereBeLight//20");

        #endregion

        /// <summary>
        /// Builds every story board by keying times in seconds from a shared start of zero, then
        /// starts each one, so the whole timeline begins advancing on the first Update.
        /// </summary>
        public LetThereBeLightScreen()
        {
            // HandleInput ignores all input and skips every pause check until this state becomes
            // Active.
            currentScreenState = ScreenState.TransitionOn;

            // The music board gets no keys or events here; it exists only to be kept on the shared
            // timeline.
            music = new EventStoryBoard();

            // The animal pulse runs on a four-second cycle. In the first second the sprite jumps
            // to full size at 0.05 seconds, then shrinks to nothing while sliding from x 940 to
            // the centre at 640.
            animalStory = new SpriteStoryBoard(animals);
            animalStory.AddScaleKey(TimeSpan.Zero, Vector2.Zero);
            animalStory.AddScaleKey(TimeSpan.FromSeconds(0.05f), Vector2.One);
            animalStory.AddScaleKey(TimeSpan.FromSeconds(1), Vector2.Zero);
            animalStory.AddPositionKey(TimeSpan.Zero, new Vector2(940, 450));
            animalStory.AddPositionKey(TimeSpan.FromSeconds(1), new Vector2(640, 450));


            // The second half mirrors the first from the left. Between 1 and 2 seconds the sprite
            // moves from 640 back to 340 while its scale is zero. Its scale returns to full
            // between 1.99 and 2.05 seconds, then shrinks by 3 seconds as it slides back to 640.
            animalStory.AddScaleKey(TimeSpan.FromSeconds(1.99f), Vector2.Zero);
            animalStory.AddScaleKey(TimeSpan.FromSeconds(2.05f), Vector2.One);
            animalStory.AddScaleKey(TimeSpan.FromSeconds(3), Vector2.Zero);
            animalStory.AddPositionKey(TimeSpan.FromSeconds(2), new Vector2(340, 450));
            animalStory.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(640, 450));
            

            animalStory.Start();

            // Space fades in over the first 10 seconds and holds. It fades out between 72 and 74,
            // at the same time as the earth, moon and sun, so text 20 ends up over the black
            // background alone.
            spaceAnimation = new SpriteStoryBoard(spaceBack);
            spaceAnimation.AddOpacityKey(TimeSpan.Zero, 0f);
            spaceAnimation.AddOpacityKey(TimeSpan.FromSeconds(10), 1f);
            spaceAnimation.AddOpacityKey(TimeSpan.FromSeconds(72), 1f);
            spaceAnimation.AddOpacityKey(TimeSpan.FromSeconds(74), 0f);
            spaceAnimation.Start();

            // Earth stays transparent for 18 seconds and reaches full opacity at 21.5, the peak of
            // text 5, so it is fully shown when the timeline pauses there.
            earthAnimation = new SpriteStoryBoard(earth);
            earthAnimation.AddOpacityKey(TimeSpan.Zero, 0f);
            earthAnimation.AddOpacityKey(TimeSpan.FromSeconds(18), 0f);
            earthAnimation.AddOpacityKey(TimeSpan.FromSeconds(21.5), 1f);
            earthAnimation.AddOpacityKey(TimeSpan.FromSeconds(72), 1f);
            earthAnimation.AddOpacityKey(TimeSpan.FromSeconds(74), 0f);
            earthAnimation.Start();

            

            // Moon and sun use identical keys: hidden until 30 seconds and fully visible at 32,
            // the peak of text 8.
            moonAnimation = new SpriteStoryBoard(moon);
            moonAnimation.AddOpacityKey(TimeSpan.Zero, 0f);
            moonAnimation.AddOpacityKey(TimeSpan.FromSeconds(30), 0f);
            moonAnimation.AddOpacityKey(TimeSpan.FromSeconds(32), 1f);
            moonAnimation.AddOpacityKey(TimeSpan.FromSeconds(72), 1f);
            moonAnimation.AddOpacityKey(TimeSpan.FromSeconds(74), 0f);
            moonAnimation.Start();

            sunAnimation = new SpriteStoryBoard(sun);
            sunAnimation.AddOpacityKey(TimeSpan.Zero, 0f);
            sunAnimation.AddOpacityKey(TimeSpan.FromSeconds(30), 0f);
            sunAnimation.AddOpacityKey(TimeSpan.FromSeconds(32), 1f);
            sunAnimation.AddOpacityKey(TimeSpan.FromSeconds(72), 1f);
            sunAnimation.AddOpacityKey(TimeSpan.FromSeconds(74), 0f);
            sunAnimation.Start();

            // Every text board follows the same four-key shape: transparent at zero, still
            // transparent 1.5 seconds before its peak, opaque at the peak, and transparent again
            // 1.5 seconds later. Text 1 peaks at 3 seconds, which is also the pause threshold of
            // phase text1 in HandleInput.
            text1Animation = new SpriteStoryBoard(text1);
            text1Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text1Animation.AddOpacityKey(TimeSpan.FromSeconds(1.5), 0f);
            text1Animation.AddOpacityKey(TimeSpan.FromSeconds(3), 1f);
            text1Animation.AddOpacityKey(TimeSpan.FromSeconds(4.5), 0f);
            text1Animation.Start();

            // Text 2 peaks at 8 seconds, 2 seconds after text 1 has faded out. From text 3 on,
            // each text starts 0.5 seconds after the previous one ends, with text 5 as the one
            // exception.
            text2Animation = new SpriteStoryBoard(text2);
            text2Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(6.5), 0f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(8), 1f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(9.5), 0f);
            text2Animation.Start();

            // Peak at 11.5 seconds. Each peak must equal both the threshold of its phase in
            // HandleInput and the seek time used when leaving that phase; otherwise the pause
            // would hold the text at partial opacity.
            text3Animation = new SpriteStoryBoard(text3);
            text3Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(10), 0f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(11.5), 1f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(13), 0f);
            text3Animation.Start();

            text4Animation = new SpriteStoryBoard(text4);
            text4Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(13.5), 0f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(15), 1f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(16.5), 0f);
            text4Animation.Start();

            // Text 5 starts 3.5 seconds after text 4 ends, which leaves room for the earth to fade
            // in from 18 seconds. Its peak at 21.5 is the moment the earth becomes fully opaque.
            text5Animation = new SpriteStoryBoard(text5);
            text5Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(20), 0f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(21.5), 1f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(23), 0f);
            text5Animation.Start();

            text6Animation = new SpriteStoryBoard(text6);
            text6Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(23.5), 0f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(25), 1f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(26.5), 0f);
            text6Animation.Start();

            text7Animation = new SpriteStoryBoard(text7);
            text7Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(27), 0f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(28.5), 1f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(30), 0f);
            text7Animation.Start();

            // Peak at 32 seconds, the same moment the moon and sun become fully opaque.
            text8Animation = new SpriteStoryBoard(text8);
            text8Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(30.5), 0f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(32), 1f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(33.5), 0f);
            text8Animation.Start();

            text9Animation = new SpriteStoryBoard(text9);
            text9Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(34), 0f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(35.5), 1f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(37), 0f);
            text9Animation.Start();

            text10Animation = new SpriteStoryBoard(text10);
            text10Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(37.5), 0f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(39), 1f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(40.5), 0f);
            text10Animation.Start();

            // Its peak at 42.5 seconds is the lower bound of the window in Draw during which the
            // animals are shown.
            text11Animation = new SpriteStoryBoard(text11);
            text11Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(41), 0f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(42.5), 1f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(44), 0f);
            text11Animation.Start();

            text12Animation = new SpriteStoryBoard(text12);
            text12Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(44.5), 0f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(46), 1f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(47.5), 0f);
            text12Animation.Start();

            text13Animation = new SpriteStoryBoard(text13);
            text13Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(48), 0f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(49.5), 1f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(51), 0f);
            text13Animation.Start();

            text14Animation = new SpriteStoryBoard(text14);
            text14Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(51.5), 0f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(53), 1f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(54.5), 0f);
            text14Animation.Start();

            // Its peak at 56.5 seconds is the upper bound of the animal window in Draw.
            text15Animation = new SpriteStoryBoard(text15);
            text15Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(55), 0f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(56.5), 1f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(58), 0f);
            text15Animation.Start();

            text16Animation = new SpriteStoryBoard(text16);
            text16Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(58.5), 0f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(60), 1f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(61.5), 0f);
            text16Animation.Start();

            text17Animation = new SpriteStoryBoard(text17);
            text17Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(62), 0f);
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(63.5), 1f);
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(65), 0f);
            text17Animation.Start();

            text18Animation = new SpriteStoryBoard(text18);
            text18Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(65.5), 0f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(67), 1f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(68.5), 0f);
            text18Animation.Start();

            // Fades out at 72 seconds, exactly when the space, earth, moon and sun begin their own
            // fade-out.
            text19Animation = new SpriteStoryBoard(text19);
            text19Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(69), 0f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(70.5), 1f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(72), 0f);
            text19Animation.Start();

            // The last text peaks at 74 seconds, when the scene behind it has fully faded. Its
            // fade-out at 75.5 plays only after the A press that enters the end phase resumes the
            // timeline from 74.
            text20Animation = new SpriteStoryBoard(text20);
            text20Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(72.5), 0f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(74), 1f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(75.5), 0f);
            text20Animation.Start();

            // Fixed transforms that no story board key changes. The moon position and depth set
            // here are overwritten by RotateMoon on every Update.
            sun.Scale = new Vector2(0.75f);
            moon.Scale = new Vector2(0.333f);
            moon.Position = new Vector2(640, 450);
            moon.Depth = 0f;
            // These depths order the BackToFront batch in Draw: background at 1 and space at 0.95
            // sit at the back, earth at 0.5, and the moon switches between 0 and 0.6 to pass in
            // front of and behind the earth.
            earth.Depth = .5f;
            // Rotation is in radians, so 0.15 is about 8.6 degrees.
            earth.Rotation = .15f;
            earth.Scale = new Vector2(0.777f);
            spaceBack.Depth = 0.95f;
            background.Depth = 1f;
            // Only text 20 is shrunk; Draw also places it lower than the other texts.
            text20.Scale = new Vector2(0.95f);

        }

        /// <summary>
        /// Runs when this screen is swapped in. It installs on-screen prompts for A and Start, each
        /// sliding in from x 0 to x 160, and starts the creation song when needed.
        /// </summary>
        public override void SwappedHandler()
        {
            (XNALibrary.GameManager.game as BOBGame).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
                new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));

            // Coming back from the pause screen leaves the song untouched instead of starting it
            // again; arriving from any other screen starts it.
            if (fromScreen.myName != "Pause1")
                GameManager.audio.PlaySong("Creation Music");
           

            base.SwappedHandler();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads each sprite drawn in Draw through the screen's content manager before base loading
        /// runs.
        /// </summary>
        public override void LoadContent()
        {
            background.LoadContent(content);
            paperBack.LoadContent(content);
            spaceBack.LoadContent(content);
            moon.LoadContent(content);
            earth.LoadContent(content);
            sun.LoadContent(content);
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
            animals.LoadContent(content);

            base.LoadContent();
        }
        /// <summary>
        /// Runs the pause-and-continue state machine on each call from Update, in two halves.
        /// First, if a response is awaited and A was pressed, it moves to the next phase, seeks
        /// every timeline board to the pause point just left and restarts them. Second, it compares
        /// the shared timeline position with the current phase's threshold; once that is reached,
        /// it stops the boards and sets waitForResponse.
        /// </summary>
        public override void HandleInput()
        {
            // Because the threshold checks below use >=, a late check still pauses. For example,
            // if the timeline had already passed 3 seconds when the screen became Active, phase
            // text1 pauses at once, and its A press then seeks back to 3.
            if (currentScreenState != ScreenState.Active)
                return;

            // Back on the keyboard or Start on the player's pad swaps to the pause screen. The
            // method does not return afterwards, so the rest of it still runs for this call.
            if (GameManager.input.KeyPressed(Keys.Back)
                || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))/*Pause menu handler*/
            {
                GameManager.screens.SwapScreen(myName, "Pause1");
            }

            (XNALibrary.GameManager.game as BOBGame).HoldBack();

            // HoldBack(0) is called only while the timeline runs; while waiting for A, only the
            // parameterless HoldBack call above is made.
            if (!waitForResponse)
                (XNALibrary.GameManager.game as BOBGame).HoldBack(0);

            // A press is honoured only while paused at a threshold; pressing A while the timeline
            // runs does nothing.
            if(waitForResponse)
            {
                if(GameManager.input.KeyPressed(Keys.A)
                    || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                {
                    // Every branch follows the same steps for its phase: clear the wait, advance
                    // currPhase, seek all timeline boards to the threshold of the phase being
                    // left, restart them, and stop that phase's narration cue. For text1 the seek
                    // goes to 3 seconds, which trims any overshoot the last Update added before
                    // the pause, for example 3.016 back to 3.
                    if(currPhase == Phases.text1)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text2;
                        SetAllAnimations(TimeSpan.FromSeconds(3));
                        StartAllAnimation();
                        GameManager.audio.StopSound("1", true);
                        // Returning here skips the threshold checks and base.HandleInput for this
                        // call, so the new phase is first checked on the next Update.
                        return;
                    }
                    else if(currPhase == Phases.text2)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text3;
                        SetAllAnimations(TimeSpan.FromSeconds(8));
                        StartAllAnimation();
                        GameManager.audio.StopSound("2", true);
                        return;
                    }
                    else if (currPhase == Phases.text3)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text4;
                        // Seeks to 11.5, the text3 peak, so the timeline next runs toward 15 for
                        // text 4.
                        SetAllAnimations(TimeSpan.FromSeconds(11.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("3", true);
                        return;
                    }
                    else if (currPhase == Phases.text4)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text5;
                        SetAllAnimations(TimeSpan.FromSeconds(15));
                        StartAllAnimation();
                        GameManager.audio.StopSound("4", true);
                        return;
                    }
                    else if (currPhase == Phases.text5)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text6;
                        SetAllAnimations(TimeSpan.FromSeconds(21.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("5", true);
                        return;
                    }
                    else if (currPhase == Phases.text6)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text7;
                        SetAllAnimations(TimeSpan.FromSeconds(25));
                        StartAllAnimation();
                        GameManager.audio.StopSound("6", true);
                        return;
                    }
                    else if (currPhase == Phases.text7)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text8;
                        SetAllAnimations(TimeSpan.FromSeconds(28.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("7", true);
                        return;
                    }
                    else if (currPhase == Phases.text8)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text9;
                        SetAllAnimations(TimeSpan.FromSeconds(32));
                        StartAllAnimation();
                        GameManager.audio.StopSound("8", true);
                        return;
                    }
                    else if (currPhase == Phases.text9)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text10;
                        SetAllAnimations(TimeSpan.FromSeconds(35.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("9", true);
                        return;
                    }
                    else if (currPhase == Phases.text10)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text11;
                        SetAllAnimations(TimeSpan.FromSeconds(39));
                        StartAllAnimation();
                        GameManager.audio.StopSound("10", true);
                        return;
                    }
                    else if (currPhase == Phases.text11)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text12;
                        SetAllAnimations(TimeSpan.FromSeconds(42.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("11", true);
                        return;
                    }
                    else if (currPhase == Phases.text12)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text13;
                        SetAllAnimations(TimeSpan.FromSeconds(46));
                        StartAllAnimation();
                        GameManager.audio.StopSound("12", true);
                        return;
                    }
                    else if (currPhase == Phases.text13)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text14;
                        SetAllAnimations(TimeSpan.FromSeconds(49.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("13", true);
                        return;
                    }
                    else if (currPhase == Phases.text14)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text15;
                        SetAllAnimations(TimeSpan.FromSeconds(53));
                        StartAllAnimation();
                        GameManager.audio.StopSound("14", true);
                        return;
                    }
                    else if (currPhase == Phases.text15)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text16;
                        SetAllAnimations(TimeSpan.FromSeconds(56.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("15", true);
                        return;
                    }
                    else if (currPhase == Phases.text16)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text17;
                        SetAllAnimations(TimeSpan.FromSeconds(60));
                        StartAllAnimation();
                        GameManager.audio.StopSound("16", true);
                        return;
                    }
                    else if (currPhase == Phases.text17)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text18;
                        SetAllAnimations(TimeSpan.FromSeconds(63.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("17", true);
                        return;
                    }
                    else if (currPhase == Phases.text18)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text19;
                        SetAllAnimations(TimeSpan.FromSeconds(67));
                        StartAllAnimation();
                        GameManager.audio.StopSound("18", true);
                        return;
                    }
                    else if (currPhase == Phases.text19)
                    {
                        waitForResponse = false;
                        currPhase = Phases.text20;
                        SetAllAnimations(TimeSpan.FromSeconds(70.5));
                        StartAllAnimation();
                        GameManager.audio.StopSound("19", true);
                        return;
                    }
                    else if (currPhase == Phases.text20)
                    {
                        // Leaving text20 seeks to 74 and resumes the timeline. The last text then
                        // fades out over the next 1.5 seconds while the end phase waits for one
                        // more press.
                        waitForResponse = false;
                        currPhase = Phases.end;
                        SetAllAnimations(TimeSpan.FromSeconds(74));
                        StartAllAnimation();
                        GameManager.audio.StopSound("20", true);
                        return;
                    }
                    else if(currPhase == Phases.end)
                    {
                        // Song and sounds are stopped before the swap, and the theme starts after
                        // it. Unlike the other branches this one does not return, so the threshold
                        // section below still runs in this call.
                        GameManager.audio.StopSong(true);
                        GameManager.audio.StopAllSounds(true);
                        // The swap names this screen LetThereBeLight directly, while the pause
                        // swap above uses myName.
                        GameManager.screens.SwapScreen("LetThereBeLight", "FirstChaps", "FirstChaps");
                        GameManager.audio.PlaySong("Theme");
                        // Both unlock flags are set on GameManager.data before the save call, so
                        // the data passed to SaveGame already includes them.
                        GameManager.data.games1Unlocked = true;
                        GameManager.data.story2Unlocked = true;

                        // Saving is skipped unless a storage device has been chosen and the
                        // current player is signed in. The unlock flags stay set in memory either
                        // way, under the player's gamertag when saved.
                        if (GameManager.devices.HasSelectedStorageDevice()
                            && GameManager.player.IsSignedIn(GameManager.player.Index))
                        GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                    }
                }

            }

            // Threshold section: each phase compares text1Animation's position with its text's
            // peak time. text1Animation works as the clock because every timeline board is seeked,
            // started and stopped together, so any of them holds the same position.
            if(currPhase == Phases.text1)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(3))
                {
                    // Narration plays only on the first call that reaches the threshold, because
                    // waitForResponse becomes true right after, and only when narration is enabled
                    // in the game data. Phase text1 has no earlier cue to stop.
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.PlaySound("1");
                    }
                    // Setting the flag and stopping the boards on every call past the threshold
                    // keeps the timeline frozen until A is pressed.
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if(currPhase == Phases.text2)
            {
                // From text2 on, the previous text's cue is stopped before the new one plays; the
                // A branch above also stops it when its phase is left.
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(8))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("1", true);
                        GameManager.audio.PlaySound("2");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text3)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(11.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("2", true);
                        GameManager.audio.PlaySound("3");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text4)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(15))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("3", true);
                        GameManager.audio.PlaySound("4");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text5)
            {
                // 21.5 seconds is also the moment the earth reaches full opacity, so this pause
                // shows the earth complete.
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(21.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("4", true);
                        GameManager.audio.PlaySound("5");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text6)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(25))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("5", true);
                        GameManager.audio.PlaySound("6");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text7)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(28.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("6", true);
                        GameManager.audio.PlaySound("7");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text8)
            {
                // 32 seconds is the moment the moon and sun finish fading in.
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(32))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("7", true);
                        GameManager.audio.PlaySound("8");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text9)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(35.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("8", true);
                        GameManager.audio.PlaySound("9");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text10)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(39))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("9", true);
                        GameManager.audio.PlaySound("10");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text11)
            {
                // From this pause at 42.5 seconds to the text15 pause at 56.5, Draw shows the
                // animals.
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(42.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("10", true);
                        GameManager.audio.PlaySound("11");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text12)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(46))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("11", true);
                        GameManager.audio.PlaySound("12");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text13)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(49.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("12", true);
                        GameManager.audio.PlaySound("13");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text14)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(53))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("13", true);
                        GameManager.audio.PlaySound("14");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text15)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(56.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("14", true);
                        GameManager.audio.PlaySound("15");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text16)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(60))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("15", true);
                        GameManager.audio.PlaySound("16");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text17)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(63.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("16", true);
                        GameManager.audio.PlaySound("17");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text18)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(67))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("17", true);
                        GameManager.audio.PlaySound("18");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text19)
            {
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(70.5))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("18", true);
                        GameManager.audio.PlaySound("19");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }
            else if (currPhase == Phases.text20)
            {
                // This pause comes at 74 seconds, after the backdrop, earth, moon and sun have
                // faded out, so text 20 is held over the black background alone.
                if (text1Animation.positionInTime >= TimeSpan.FromSeconds(74))
                {
                    if (GameManager.data.narration && !waitForResponse)
                    {
                        GameManager.audio.StopSound("19", true);
                        GameManager.audio.PlaySound("20");
                    }
                    waitForResponse = true;
                    StopAllAnimation();
                }
            }

            else if(currPhase == Phases.end)
            {
                // The end phase has no pause point. The flag is set at once, so the next A press
                // leaves the screen while the timeline keeps running.
                waitForResponse = true;
            }

            // Reached on every call that did not return from a phase change in the A branch.
            base.HandleInput();
        }

        /// <summary>
        /// Advances the timeline boards, then the animal sprite and its looping board, then the
        /// earth and sun sprites and the moon orbit, and finally runs HandleInput. Input therefore
        /// sees this frame's timeline position. The earth, sun and animal sprites are updated on
        /// every call, paused or not.
        /// </summary>
        public override void Update(GameTime gameTime)
        {

            spaceAnimation.Update(gameTime);
            earthAnimation.Update(gameTime);
            moonAnimation.Update(gameTime);
            sunAnimation.Update(gameTime);
            music.Update(gameTime);

            text1Animation.Update(gameTime);
            text2Animation.Update(gameTime);
            text3Animation.Update(gameTime);
            text4Animation.Update(gameTime);
            text5Animation.Update(gameTime);
            text6Animation.Update(gameTime);
            text7Animation.Update(gameTime);
            text8Animation.Update(gameTime);
            text9Animation.Update(gameTime);
            text10Animation.Update(gameTime);
            text11Animation.Update(gameTime);
            text12Animation.Update(gameTime);
            text13Animation.Update(gameTime);
            text14Animation.Update(gameTime);
            text15Animation.Update(gameTime);
            text16Animation.Update(gameTime);
            text17Animation.Update(gameTime);
            text18Animation.Update(gameTime);
            text19Animation.Update(gameTime);
            text20Animation.Update(gameTime);

            // The animal sprite and its board update regardless of the pause. ZoomAnimals then
            // rewinds the board right after it has advanced.
            animals.Update(gameTime);
            animalStory.Update(gameTime);
            ZoomAnimals(gameTime);

            earth.Update(gameTime);
            sun.Update(gameTime);
            RotateMoon(gameTime);
            // HandleInput is driven from here, once per Update.
            HandleInput();
            
            base.Update(gameTime);
        }

        /// <summary>
        /// Moves the moon on an ellipse centred at (640, 450) with half-widths of 220 pixels across
        /// and 77.7 down, one lap every 2π (about 6.28) seconds of total game time, so it orbits
        /// even while the timeline is paused. Example: at 1.571 seconds cos is 0 and sin is 1,
        /// giving (640, 527.7). That Y is above 480, so depth 0 draws the moon in front of the
        /// earth at 0.5. At 4.712 seconds Y is 372.3, and depth 0.6 puts it behind.
        /// </summary>
        public void RotateMoon(GameTime gameTime)
        {
            moon.Position = new Vector2(640 + (float)Math.Cos(gameTime.TotalGameTime.TotalSeconds) * 220,
                                        450 + (float)Math.Sin(gameTime.TotalGameTime.TotalSeconds) * 77.7f);
            // Y passes 480 when the sine exceeds 30 / 77.7, about 0.386, which holds for roughly
            // 37% of each lap along the lower part of the ellipse.
            if (moon.Position.Y > 480)
                moon.Depth = 0f;
            else
                moon.Depth = .6f;

        }

        /// <summary>
        /// Seeks the music board and every timeline board to the same time in one chained
        /// assignment; animalStory is left alone. HandleInput follows each call with
        /// StartAllAnimation.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            spaceAnimation.positionInTime =
            earthAnimation.positionInTime=
            moonAnimation.positionInTime =
            music.PositionInTime =
            sunAnimation.positionInTime =

            text1Animation.positionInTime =
            text2Animation.positionInTime =
            text3Animation.positionInTime =
            text4Animation.positionInTime =
            text5Animation.positionInTime =
            text6Animation.positionInTime =
            text7Animation.positionInTime =
            text8Animation.positionInTime =
            text9Animation.positionInTime =
            text10Animation.positionInTime =
            text11Animation.positionInTime =
            text12Animation.positionInTime =
            text13Animation.positionInTime =
            text14Animation.positionInTime =
            text15Animation.positionInTime =
            text16Animation.positionInTime =
            text17Animation.positionInTime =
            text18Animation.positionInTime =
            text19Animation.positionInTime =
            text20Animation.positionInTime = 
            time;
        }

        /// <summary>
        /// Starts the same 25 boards that SetAllAnimations seeks. Called after every seek when a
        /// phase is left.
        /// </summary>
        public void StartAllAnimation()
        {
            spaceAnimation.Start();
            earthAnimation.Start();
            moonAnimation.Start();
            music.Start();
            sunAnimation.Start();

            text1Animation.Start();
            text2Animation.Start();
            text3Animation.Start();
            text4Animation.Start();
            text5Animation.Start();
            text6Animation.Start();
            text7Animation.Start();
            text8Animation.Start();
            text9Animation.Start();
            text10Animation.Start();
            text11Animation.Start();
            text12Animation.Start();
            text13Animation.Start();
            text14Animation.Start();
            text15Animation.Start();
            text16Animation.Start();
            text17Animation.Start();
            text18Animation.Start();
            text19Animation.Start();
            text20Animation.Start();

        }

        /// <summary>
        /// Freezes the same boards when a pause threshold is reached. animalStory is not included,
        /// so the animal loop keeps running during the pause.
        /// </summary>
        public void StopAllAnimation()
        {
            spaceAnimation.Stop();
            earthAnimation.Stop();
            moonAnimation.Stop();
            music.Stop();
            sunAnimation.Stop();

            text1Animation.Stop();
            text2Animation.Stop();
            text3Animation.Stop();
            text4Animation.Stop();
            text5Animation.Stop();
            text6Animation.Stop();
            text7Animation.Stop();
            text8Animation.Stop();
            text9Animation.Stop();
            text10Animation.Stop();
            text11Animation.Stop();
            text12Animation.Stop();
            text13Animation.Stop();
            text14Animation.Stop();
            text15Animation.Stop();
            text16Animation.Stop();
            text17Animation.Stop();
            text18Animation.Stop();
            text19Animation.Stop();
            text20Animation.Stop();

        }

        /// <summary>
        /// Loops the animal board: once its position reaches 4 seconds it is set back to exactly
        /// zero. For example, an update landing at 4.01 drops the 0.01 overshoot. Its last key is
        /// at 3 seconds, so from 3 to 4 no key lies ahead before the rewind.
        /// </summary>
        public void ZoomAnimals(GameTime gameTime)
        {
            if(animalStory.positionInTime >= TimeSpan.FromSeconds(4))
            {
                animalStory.positionInTime = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Draws in four batches whose order sets the layering: paper backing first, then the
        /// depth-sorted scene, then the text panels on top of it, and the additive animals last.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null);

            // The paper backing's opacity follows the screen's transition position. It is drawn
            // stretched to the screen's full width and height in an immediate batch of its own.
            paperBack.Opacity = TransitionPosition;
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);

            spriteBatch.End();

            // BackToFront sorts these sprites by their Depth, so layering does not follow the
            // order of the calls below. Depths are set in the constructor and in RotateMoon.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            // Multiplying a Color by a float scales all four channels, so the background and space
            // fade together with the screen transition.
            background.Draw(spriteBatch, new Vector2(640, 360), Color.White * TransitionPosition);
            spaceBack.Draw(spriteBatch,
                            new Vector2(640, 360), spaceBack.Color * TransitionPosition);

            // Earth and moon use their own Color; the sun is drawn at (250, 350) in plain white.
            earth.Draw(spriteBatch, new Vector2(640, 450), earth.Color);
            moon.Draw(spriteBatch, moon.Color);
            sun.Draw(spriteBatch, new Vector2(250, 350), Color.White);

            
            spriteBatch.End();

            // All twenty texts are drawn every frame at the same point, the horizontal centre 175
            // pixels down. Their fade windows in the constructor never overlap.
            spriteBatch.Begin();
            text1.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text2.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            
            text3.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text4.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text5.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text6.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text7.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);


            text8.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text9.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text10.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text11.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text12.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text13.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text14.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text15.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text16.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text17.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text18.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            text19.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 175), Color.White);

            // Text 20 is drawn at y 360 instead, with the 0.95 scale set in the constructor.
            text20.Draw(spriteBatch, new Vector2(GameManager.screens.screenCenter.X, 360), Color.White);

            spriteBatch.End();

            // Additive blending adds each draw's colour onto what lies below, so four identical
            // draws build up brightness instead of covering each other.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);
            // The animals are shown only while the shared timeline is between 42.5 and 56.5
            // seconds inclusive, the peaks of text 11 and text 15, with text1Animation again
            // serving as the clock.
            if (text1Animation.positionInTime >= TimeSpan.FromSeconds(42.5) &&
               text1Animation.positionInTime <= TimeSpan.FromSeconds(56.5))
            {
                animals.Draw(spriteBatch);
                animals.Draw(spriteBatch);
                animals.Draw(spriteBatch);
                animals.Draw(spriteBatch);
            }
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

    }
}
