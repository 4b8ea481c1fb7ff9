/*
 * Plays a narrated flood story as one scripted timeline of about 130 seconds that stops at each of
 * 36 captions until the player presses A. The constructor keys sprite fades, wave rises, bird
 * flights and scene events to seconds on that timeline. SetAllAnimations, StartAllAnimation and
 * StopAllAnimation keep most storyboards in step, and text1Animation's position is the clock that
 * HandleInput reads. Each frame Update advances sprites and storyboards, then calls HandleInput.
 * When the current caption reaches full opacity, HandleInput stops everything and starts that
 * caption's narration; an A press then moves currPhase on and resumes from that caption's peak.
 * Draw paints the paper backing unclipped and every scene layer inside a scissor rectangle; after
 * the last caption a further press stops the audio, records unlocks outside trial mode, returns to
 * the chapter screen and saves when it can.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using XNALibrary;
#endregion

namespace Book_of_Biblets
{
    /// <summary>
    /// The constructor builds every sprite and storyboard, and LoadContent loads their textures.
    /// The base Screen supplies currentScreenState, TransitionPosition, content, myName and
    /// fromScreen, which the methods here read. The scene's progress is held in three places that
    /// must change together: currPhase, waitForResponse, and the shared position in time of the
    /// storyboards. Changing one without the others leaves the pause checks waiting for the wrong
    /// peak or ignoring A presses.
    /// </summary>
    public class WaterLoggedScreen : Screen
    {
        /// <summary>
        /// Phases advance in declaration order through the A-button chain in HandleInput, text5a
        /// aside (text5 goes on to text6); each textN phase waits on caption N. end is reached after text36 and leaves the screen
        /// on the next press.
        /// </summary>
        public enum Phases { text1, text2 ,text3, text4, text5, text5a, text6, text7, text8, text9, text10, text11, text12, text13, text14, text15, text16, text17, text18, text19, text20, text21, text22, text23, text24, text25, text26, text27, text28, text29, text30, text31, text32, text33, text34, text35, text36, end }
        /// <summary>
        /// Within this class only the A-press branches in HandleInput change it, one step per
        /// press. It picks which caption peak the clock must reach before the scene stops, and
        /// which branch the next press takes. It starts at text1, so the first stop comes when the
        /// clock reaches 1.5 s, the moment text1 is fully opaque.
        /// </summary>
        public Phases currPhase = Phases.text1;

        /// <summary>
        /// Drawn over the full screen width and height in a batch with no scissor rasterizer, so it
        /// frames the clipped scene. It is also drawn at plain white, not multiplied by
        /// TransitionPosition.
        /// </summary>
        public Sprite paperBack = new Sprite("PaperBack");
        /// <summary>
        /// Scene layers. clouds and reverseClouds load the same texture; the constructor mirrors
        /// clouds, and Update scrolls the two strips in opposite directions. ark has several
        /// frames, and arkAnimation's frame keys choose among them. sky and ararat start
        /// transparent and appear only when ArkLands sets them to full opacity at 77.7 s.
        /// </summary>
        public Sprite background = new Sprite("Water-Logged//background"),
            clouds = new Sprite("Water-Logged//clouds for animation"),
            reverseClouds = new Sprite("Water-Logged//clouds for animation"),
            ark = new Sprite("Water-Logged//ark", 1, 5, 360, 420, 5, 0f),
            rainbow = new Sprite("Water-Logged//rainbow"),
            blackScreen = new Sprite("Water-Logged//black screen"),
            ararat = new Sprite("Water-Logged//mt ararat mountains"),
            sky = new Sprite("Water-Logged//mt ararat sky"),
            frontWave = new Sprite("Water-Logged//front wave"),
            backWave = new Sprite("Water-Logged//back wave"),
            midWave = new Sprite("Water-Logged//middle wave"),
            donkey = new Sprite("Water-Logged//donkey", 1, 15, 260, 230, 15, 10f);

        /// <summary>
        /// Disabled in the constructor, enabled by Storm at 19 s and disabled again by ArkLands at
        /// 77.7 s. Update and Draw call it on every frame whatever its Enabled state.
        /// </summary>
        public Lightning lightning1 = new Lightning();

        /// <summary>
        /// One sprite per caption, loaded from numbered assets. The narration cue that HandleInput
        /// plays for each caption uses the same number: text1 pairs with "54" and text36 with "89".
        /// A caption and its cue therefore have to be renumbered together.
        /// </summary>
        public Sprite text1 = new Sprite("Water-Logged//Text//54"),
            text2 = new Sprite("Water-Logged//Text//55"),
            text3 = new Sprite("Water-Logged//Text//56"),
            text4 = new Sprite("Water-Logged//Text//57"),
            text5 = new Sprite("Water-Logged//Text//58"),
            text6 = new Sprite("Water-Logged//Text//59"),
            text7 = new Sprite("Water-Logged//Text//60"),
            text8 = new Sprite("Water-Logged//Text//61"),
            text9 = new Sprite("Water-Logged//Text//62"),
            text10 = new Sprite("Water-Logged//Text//63"),
            text11 = new Sprite("Water-Logged//Text//64"),
            text12 = new Sprite("Water-Logged//Text//65"),
            text13 = new Sprite("Water-Logged//Text//66"),
            text14 = new Sprite("Water-Logged//Text//67"),
            text15 = new Sprite("Water-Logged//Text//68"),
            text16 = new Sprite("Water-Logged//Text//69"),
            text17 = new Sprite("Water-Logged//Text//70"),
            text18 = new Sprite("Water-Logged//Text//71"),
            text19 = new Sprite("Water-Logged//Text//72"),
            text20 = new Sprite("Water-Logged//Text//73"),
            text21 = new Sprite("Water-Logged//Text//74"),
            text22 = new Sprite("Water-Logged//Text//75"),
            text23 = new Sprite("Water-Logged//Text//76"),
            text24 = new Sprite("Water-Logged//Text//77"),
            text25 = new Sprite("Water-Logged//Text//78"),
            text26 = new Sprite("Water-Logged//Text//79"),
            text27 = new Sprite("Water-Logged//Text//80"),
            text28 = new Sprite("Water-Logged//Text//81"),
            text29 = new Sprite("Water-Logged//Text//82"),
            text30 = new Sprite("Water-Logged//Text//83"),
            text31 = new Sprite("Water-Logged//Text//84"),
            text32 = new Sprite("Water-Logged//Text//85"),
            text33 = new Sprite("Water-Logged//Text//86"),
            text34 = new Sprite("Water-Logged//Text//87"),
            text35 = new Sprite("Water-Logged//Text//88"),
            text36 = new Sprite("Water-Logged//Text//89");

        /// <summary>
        /// Opacity storyboards, one per caption, plus the wave, black-screen, rainbow and ark
        /// tracks. Each one the constructor builds here takes its keys in seconds of the same
        /// timeline. The three helper methods position, start and stop them as a unit, so each
        /// needs a line in all three helpers.
        /// </summary>
        public SpriteStoryBoard text1Animation, text2Animation, text3Animation, text4Animation, text5Animation, text5aAnimation,
            text6Animation, text7Animation, text8Animation, text9Animation, text10Animation, text11Animation, text12Animation, text13Animation, text14Animation,
            text15Animation, text16Animation, text17Animation, text18Animation, text19Animation, text20Animation, text21Animation, text22Animation, text23Animation,
            text24Animation, text25Animation, text26Animation, text27Animation, text28Animation, text29Animation, text30Animation, text31Animation, text32Animation,
            text33Animation, text34Animation, text35Animation, text36Animation, frontWavesAnimation, midWavesAnimation, backWavesAnimation, blackScreenAnimation, rainbowAnimation, arkAnimation;

        /// <summary>
        /// Event storyboards that call scene handlers at fixed seconds of the shared timeline. For
        /// example, bibletEventsAnimation runs WifeComes at 1.5 s and ArkLands at 77.7 s. They
        /// expose PositionInTime with a capital P, which is the spelling SetAllAnimations uses for
        /// them.
        /// </summary>
        public EventStoryBoard bibletEventsAnimation,
            rainAnimation,
            rockArkAnimation;

        /// <summary>
        /// Holds one float track named "Default". While the storyboard's enabled flag is set,
        /// Update copies that value into the opacity of all eight biblets. The track is 0 at 0 s, 1
        /// at 1.5 s, held to 61 s, and 0 at 61.5 s. Its own event at 107 s clears the flag, so
        /// Update never copies the keys after that.
        /// </summary>
        public StoryBoard bibletAnimation;

        /// <summary>
        /// ravenAnimation runs on its own clock. It is left out of SetAllAnimations,
        /// StartAllAnimation and StopAllAnimation, and it is started only when the player leaves
        /// text24. Update still advances it every frame, so the raven keeps flying while a caption
        /// waits. DoveAnimation is on the shared timeline like the captions.
        /// </summary>
        public SpriteStoryBoard ravenAnimation,
            DoveAnimation;

        /// <summary>
        /// rockArk switches on the ark's bobbing in RockWaves; StartRocking sets it at 64 s and
        /// ArkLands clears it. waitForResponse is true while the scene is stopped on a caption.
        /// HandleInput accepts A only while it is true, and its change from false to true is what
        /// starts each narration cue exactly once.
        /// </summary>
        public bool raining = false,
            rockArk = false,
            sawSound = true,
            waitForResponse = false;

        /// <summary>
        /// The birds and rain are drawn every frame, and their visibility is set by storyboard
        /// opacity keys. doveWithoutBranch is DoveAnimation's "Default" sprite and dove its "Dove"
        /// sprite. raven belongs to ravenAnimation, and rain is driven by frontWavesAnimation under
        /// the name "Rain".
        /// </summary>
        public Sprite dove = new Sprite("Water-Logged//dove with branch", 1, 2, 80, 95, 2, 10f),
            doveWithoutBranch = new Sprite("Water-logged//dove without branch", 1, 2, 80, 95, 2, 10f),
            raven = new Sprite("Water-Logged//raven", 1, 2, 80, 95, 2, 10f),
            rain = new Sprite("Water-Logged//rain");

        /// <summary>
        /// Noah, his wife, the three sons and their wives. The constructor places Noah on stage and
        /// everyone else off the left edge. Event handlers then walk them in, set them building,
        /// and send Noah and the wives toward the ark.
        /// </summary>
        public Biblet noah, shem, ham, japheth, shemWife, hamWife, jepethWife, noahWife;

        /// <summary>
        /// A rasterizer state with scissor testing enabled. Draw passes it to every scene batch, so
        /// those batches are clipped to the rectangle set on the graphics device.
        /// </summary>
        private RasterizerState scissorState;

        /// <summary>
        /// Configures the whole scene before LoadContent runs, as keyframes in seconds on one
        /// shared timeline; only the raven's storyboard keeps its own clock. Each block ends by
        /// starting its storyboard, so the shared timeline runs from 0 s as soon as Update is first
        /// called.
        /// </summary>
        public WaterLoggedScreen()
        {
            // The rain's home position. ScrollRain moves the rain down from here and puts it back
            // here each time it reaches y 720.
            rain.Position = new Vector2(640, 360);

            // The Ararat backdrop stays invisible until ArkLands sets both layers to 1 at 77.7 s.
            // At that moment the black screen is fully opaque, so the change of scenery is hidden.
            sky.Opacity = 0;
            ararat.Opacity = 0;

            lightning1.Enabled = false;

            #region Bibletes Assignment
            // The men are built with the constructor that takes separate front, back and sleeve
            // images; the wives use the form with a single image. Only Noah starts inside the
            // visible area, at x 730. The sons start at negative x and are walked in by BoysCome.
            noah = new Biblet("Water-Logged//Noah's front", "Water-Logged//Noah's backside", "Water-Logged//Noah sleeve", "Misc//brown eye",
                new Vector2(730, 475));
            noah.Scale = new Vector2(0.2f);

            shem = new Biblet("Water-Logged//Shem", "Water-Logged//Shem's back", "Water-Logged//Shem sleeve", "Misc//blue eye",
                new Vector2(-100, 475));
            shem.Scale = new Vector2(0.2f);

            ham = new Biblet("Water-Logged//Ham", "Water-Logged//Ham's back", "Water-Logged//Hams sleeve", "Misc//brown eye",
                new Vector2(-200, 475));
            ham.Scale = new Vector2(0.2f);

            japheth = new Biblet("Water-Logged//Japheth", "Water-Logged//Japheth's back", "Water-Logged//Japheth's sleeve", "Misc//green eye",
                new Vector2(-30, 475));
            japheth.Scale = new Vector2(0.2f);

            // The wives start further left than the sons, between x −600 and −730. The wives of
            // Shem, Ham and Japheth stand at y 461, 14 px higher than the men at 475.
            noahWife = new Biblet("Water-Logged//Noah's wife", "Misc//green eye", new Vector2(-600, 475));
            noahWife.Scale = new Vector2(0.2f);

            shemWife = new Biblet("Water-Logged//Shem's wife", "Misc//blue eye", new Vector2(-680, 461));
            shemWife.Scale = new Vector2(0.2f);

            hamWife = new Biblet("Water-Logged//Ham's wife", "Misc//brown eye", new Vector2(-630, 461));
            hamWife.Scale = new Vector2(0.2f);

            jepethWife = new Biblet("Water-Logged//Japheth's wife", "Misc//green eye", new Vector2(-730, 461));
            jepethWife.Scale = new Vector2(0.2f);
            #endregion
            // Starting in TransitionOn lets the base Screen fade the scene in. Many layers are
            // drawn with Color.White * TransitionPosition.
            currentScreenState = ScreenState.TransitionOn;

            donkey.Position = new Vector2(200, 500);
            
            #region Clouds
            // Both cloud strips start centred at x 640. Update moves them 13 px per second in
            // opposite directions and resets each to 640 after 1022 px of travel, about 78.6 s
            // (1022 / 13). Draw adds a second copy one scaled width behind each strip, to cover
            // the space it leaves as it moves.
            clouds.Position = new Vector2(640, 207);
            // Mirroring one strip makes the two layers look different even though both load the
            // same texture.
            clouds.Effect = SpriteEffects.FlipHorizontally;
            reverseClouds.Position = new Vector2(640, 207);

            clouds.Scale = new Vector2(0.8f);
            reverseClouds.Scale = new Vector2(0.8f);
            #endregion

            #region all text animations
            ark.Scale = new Vector2(1);
            ark.Position = new Vector2(850, 450);
            // Inside this storyboard the clouds are named "Lightning" and the reverse clouds
            // "LightningR". Opacity keys given those names act on the cloud sprites, not on the
            // ark. Both strips fade from 0 at 0 s to 1 at 19 s, so the sky is fully clouded when
            // Storm enables the lightning.
            arkAnimation = new SpriteStoryBoard(ark);
            arkAnimation.ConnectSprite("Lightning", clouds);
            arkAnimation.AddOpacityKey(TimeSpan.Zero, "Lightning", 0);
            arkAnimation.AddOpacityKey(TimeSpan.FromSeconds(19), "Lightning", 1);
            arkAnimation.ConnectSprite("LightningR", reverseClouds);
            arkAnimation.AddOpacityKey(TimeSpan.Zero, "LightningR", 0);
            arkAnimation.AddOpacityKey(TimeSpan.FromSeconds(19), "LightningR", 1);

            // The ark stays hidden until 14 s and is fully visible at 15.5 s, the text5 peak.
            arkAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            arkAnimation.AddOpacityKey(TimeSpan.FromSeconds(14), 0);
            arkAnimation.AddOpacityKey(TimeSpan.FromSeconds(15.5), 1);
            // Frame keys step the ark through its sprite frames as the shared clock advances. It
            // starts on frame 0, reaches frame 2 by 45 s and holds it until 50 s. It then reaches
            // frame 4 by 62 s and holds it to 110 s.
            arkAnimation.AddFrameKey(TimeSpan.Zero, 0);
            arkAnimation.AddFrameKey(TimeSpan.FromSeconds(45), 2);
            arkAnimation.AddFrameKey(TimeSpan.FromSeconds(50), 2);
            arkAnimation.AddFrameKey(TimeSpan.FromSeconds(62), 4);
            arkAnimation.AddFrameKey(TimeSpan.FromSeconds(110), 4);
            arkAnimation.Start();

            // Draw places every caption at (640, 200), so scale is the only layout setting that
            // differs between captions.
            text1.Scale = new Vector2(0.8f);
            text2.Scale = new Vector2(0.8f);
            text3.Scale = new Vector2(0.8f);
            text4.Scale = new Vector2(0.8f);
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
            text23.Scale = new Vector2(0.8f);
            // From text24 on the captions are drawn at full scale; text1 to text23 use 0.8.
            text24.Scale = new Vector2(1);
            text25.Scale = new Vector2(1);
            text31.Scale = new Vector2(1);
            text35.Scale = new Vector2(1);
            text36.Scale = new Vector2(1);

            // Every caption follows the same pattern. Its opacity is 0 until 1.5 s before its
            // peak, 1 at the peak, and 0 again 1.5 s after. text1 peaks at 1.5 s and each later
            // caption 3.5 s after the previous one. For example, text2 is 0 at 3.5 s, 1 at 5 s and
            // 0 at 6.5 s. HandleInput stops exactly at these peaks, so a peak moved here must also
            // be moved in that caption's pause check and in its A-press branch.
            text1Animation = new SpriteStoryBoard(text1);
            text1Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text1Animation.AddOpacityKey(TimeSpan.FromSeconds(1.5), 1f);
            text1Animation.AddOpacityKey(TimeSpan.FromSeconds(3), 0f);
            text1Animation.Start();

            text2Animation = new SpriteStoryBoard(text2);
            text2Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(3.5), 0f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(5), 1f);
            text2Animation.AddOpacityKey(TimeSpan.FromSeconds(6.5), 0f);
            text2Animation.Start();

            // text3 peaks at 8.5 s. The A press that leaves text3 puts the sons on their building
            // spots before StartBuilding fires at 11 s.
            text3Animation = new SpriteStoryBoard(text3);
            text3Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(7), 0f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(8.5), 1f);
            text3Animation.AddOpacityKey(TimeSpan.FromSeconds(10), 0f);
            text3Animation.Start();

            // text4 peaks at 12 s, one second after StartBuilding has set the family to work.
            text4Animation = new SpriteStoryBoard(text4);
            text4Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(10.5), 0f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(12), 1f);
            text4Animation.AddOpacityKey(TimeSpan.FromSeconds(13.5), 0f);
            text4Animation.Start();

            // text5 peaks at 15.5 s. At that same second the ark becomes fully visible and
            // rainAnimation fires StartRaining.
            text5Animation = new SpriteStoryBoard(text5);
            text5Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(14), 0f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(15.5), 1f);
            text5Animation.AddOpacityKey(TimeSpan.FromSeconds(17), 0f);
            text5Animation.Start();

            // text6 peaks at 19 s, the moment the clouds reach full opacity and Storm enables the
            // lightning.
            text6Animation = new SpriteStoryBoard(text6);
            text6Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(17.5), 0f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(19), 1f);
            text6Animation.AddOpacityKey(TimeSpan.FromSeconds(20.5), 0f);
            text6Animation.Start();

            text7Animation = new SpriteStoryBoard(text7);
            text7Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(21), 0f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(22.5), 1f);
            text7Animation.AddOpacityKey(TimeSpan.FromSeconds(24), 0f);
            text7Animation.Start();

            text8Animation = new SpriteStoryBoard(text8);
            text8Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(24.5), 0f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(26), 1f);
            text8Animation.AddOpacityKey(TimeSpan.FromSeconds(27.5), 0f);
            text8Animation.Start();

            text9Animation = new SpriteStoryBoard(text9);
            text9Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(28), 0f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(29.5), 1f);
            text9Animation.AddOpacityKey(TimeSpan.FromSeconds(31), 0f);
            text9Animation.Start();

            text10Animation = new SpriteStoryBoard(text10);
            text10Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(31.5), 0f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(33), 1f);
            text10Animation.AddOpacityKey(TimeSpan.FromSeconds(34.5), 0f);
            text10Animation.Start();

            text11Animation = new SpriteStoryBoard(text11);
            text11Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(35), 0f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(36.5), 1f);
            text11Animation.AddOpacityKey(TimeSpan.FromSeconds(38), 0f);
            text11Animation.Start();

            text12Animation = new SpriteStoryBoard(text12);
            text12Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(38.5), 0f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(40), 1f);
            text12Animation.AddOpacityKey(TimeSpan.FromSeconds(41.5), 0f);
            text12Animation.Start();

            text13Animation = new SpriteStoryBoard(text13);
            text13Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(42), 0f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(43.5), 1f);
            text13Animation.AddOpacityKey(TimeSpan.FromSeconds(45), 0f);
            text13Animation.Start();

            text14Animation = new SpriteStoryBoard(text14);
            text14Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(45.5), 0f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(47), 1f);
            text14Animation.AddOpacityKey(TimeSpan.FromSeconds(48.5), 0f);
            text14Animation.Start();

            text15Animation = new SpriteStoryBoard(text15);
            text15Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(49), 0f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(50.5), 1f);
            text15Animation.AddOpacityKey(TimeSpan.FromSeconds(52), 0f);
            text15Animation.Start();

            // text16 peaks at 54 s, the same second that DoneSawing fires and the rain reaches
            // full opacity.
            text16Animation = new SpriteStoryBoard(text16);
            text16Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(52.5), 0f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(54), 1f);
            text16Animation.AddOpacityKey(TimeSpan.FromSeconds(55.5), 0f);
            text16Animation.Start();

            text17Animation = new SpriteStoryBoard(text17);
            text17Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            // From here on the schedule is shifted. text17 starts at 61 s instead of 56 s, leaving
            // time for sawing to stop at 54 s, building to end at 56 s and the family to enter at
            // 60 s. After the Continue press on text16 (at 54 s) the scene plays on to the text17 pause at
            // 62.5 s.
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(61), 0f);
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(62.5), 1f);
            text17Animation.AddOpacityKey(TimeSpan.FromSeconds(64), 0f);
            text17Animation.Start();

            // After the shift at text17, the 3.5 s spacing resumes: 62.5, 66, 69.5 and so on, up
            // to 129 s for text36 (62.5 + 19 × 3.5).
            text18Animation = new SpriteStoryBoard(text18);
            text18Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(64.5), 0f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(66), 1f);
            text18Animation.AddOpacityKey(TimeSpan.FromSeconds(67.5), 0f);
            text18Animation.Start();

            text19Animation = new SpriteStoryBoard(text19);
            text19Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(68), 0f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(69.5), 1f);
            text19Animation.AddOpacityKey(TimeSpan.FromSeconds(71), 0f);
            text19Animation.Start();

            text20Animation = new SpriteStoryBoard(text20);
            text20Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(71.5), 0f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(73), 1f);
            text20Animation.AddOpacityKey(TimeSpan.FromSeconds(74.5), 0f);
            text20Animation.Start();

            text21Animation = new SpriteStoryBoard(text21);
            text21Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text21Animation.AddOpacityKey(TimeSpan.FromSeconds(75), 0f);
            text21Animation.AddOpacityKey(TimeSpan.FromSeconds(76.5), 1f);
            text21Animation.AddOpacityKey(TimeSpan.FromSeconds(78), 0f);
            text21Animation.Start();

            // text22 fades in from 78.5 s to 80 s. That is just after ArkLands at 77.7 s and the
            // black screen clearing at 78 s, so the caption appears over the Ararat scenery.
            text22Animation = new SpriteStoryBoard(text22);
            text22Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text22Animation.AddOpacityKey(TimeSpan.FromSeconds(78.5), 0f);
            text22Animation.AddOpacityKey(TimeSpan.FromSeconds(80), 1f);
            text22Animation.AddOpacityKey(TimeSpan.FromSeconds(81.5), 0f);
            text22Animation.Start();

            text23Animation = new SpriteStoryBoard(text23);
            text23Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text23Animation.AddOpacityKey(TimeSpan.FromSeconds(82), 0f);
            text23Animation.AddOpacityKey(TimeSpan.FromSeconds(83.5), 1f);
            text23Animation.AddOpacityKey(TimeSpan.FromSeconds(85), 0f);
            text23Animation.Start();

            text24Animation = new SpriteStoryBoard(text24);
            text24Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text24Animation.AddOpacityKey(TimeSpan.FromSeconds(85.5), 0f);
            text24Animation.AddOpacityKey(TimeSpan.FromSeconds(87), 1f);
            text24Animation.AddOpacityKey(TimeSpan.FromSeconds(88.5), 0f);
            text24Animation.Start();

            // text25 peaks at 90.5 s, where DoveAnimation's first keys begin. The raven flies
            // during this caption because the A press that leaves text24 starts its storyboard.
            text25Animation = new SpriteStoryBoard(text25);
            text25Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text25Animation.AddOpacityKey(TimeSpan.FromSeconds(89), 0f);
            text25Animation.AddOpacityKey(TimeSpan.FromSeconds(90.5), 1f);
            text25Animation.AddOpacityKey(TimeSpan.FromSeconds(92), 0f);
            text25Animation.Start();

            text26Animation = new SpriteStoryBoard(text26);
            text26Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text26Animation.AddOpacityKey(TimeSpan.FromSeconds(92.5), 0f);
            text26Animation.AddOpacityKey(TimeSpan.FromSeconds(94), 1f);
            text26Animation.AddOpacityKey(TimeSpan.FromSeconds(95.5), 0f);
            text26Animation.Start();

            text27Animation = new SpriteStoryBoard(text27);
            text27Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text27Animation.AddOpacityKey(TimeSpan.FromSeconds(96), 0f);
            text27Animation.AddOpacityKey(TimeSpan.FromSeconds(97.5), 1f);
            text27Animation.AddOpacityKey(TimeSpan.FromSeconds(99), 0f);
            text27Animation.Start();

            text28Animation = new SpriteStoryBoard(text28);
            text28Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text28Animation.AddOpacityKey(TimeSpan.FromSeconds(99.5), 0f);
            text28Animation.AddOpacityKey(TimeSpan.FromSeconds(101), 1f);
            text28Animation.AddOpacityKey(TimeSpan.FromSeconds(102.5), 0f);
            text28Animation.Start();

            text29Animation = new SpriteStoryBoard(text29);
            text29Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text29Animation.AddOpacityKey(TimeSpan.FromSeconds(103), 0f);
            text29Animation.AddOpacityKey(TimeSpan.FromSeconds(104.5), 1f);
            text29Animation.AddOpacityKey(TimeSpan.FromSeconds(106), 0f);
            text29Animation.Start();

            text30Animation = new SpriteStoryBoard(text30);
            text30Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text30Animation.AddOpacityKey(TimeSpan.FromSeconds(106.5), 0f);
            text30Animation.AddOpacityKey(TimeSpan.FromSeconds(108), 1f);
            text30Animation.AddOpacityKey(TimeSpan.FromSeconds(109.5), 0f);
            text30Animation.Start();

            text31Animation = new SpriteStoryBoard(text31);
            text31Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text31Animation.AddOpacityKey(TimeSpan.FromSeconds(110), 0f);
            text31Animation.AddOpacityKey(TimeSpan.FromSeconds(111.5), 1f);
            text31Animation.AddOpacityKey(TimeSpan.FromSeconds(113), 0f);
            text31Animation.Start();

            text32Animation = new SpriteStoryBoard(text32);
            text32Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text32Animation.AddOpacityKey(TimeSpan.FromSeconds(113.5), 0f);
            text32Animation.AddOpacityKey(TimeSpan.FromSeconds(115), 1f);
            text32Animation.AddOpacityKey(TimeSpan.FromSeconds(116.5), 0f);
            text32Animation.Start();

            text33Animation = new SpriteStoryBoard(text33);
            text33Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text33Animation.AddOpacityKey(TimeSpan.FromSeconds(117), 0f);
            text33Animation.AddOpacityKey(TimeSpan.FromSeconds(118.5), 1f);
            text33Animation.AddOpacityKey(TimeSpan.FromSeconds(120), 0f);
            text33Animation.Start();

            text34Animation = new SpriteStoryBoard(text34);
            text34Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text34Animation.AddOpacityKey(TimeSpan.FromSeconds(120.5), 0f);
            text34Animation.AddOpacityKey(TimeSpan.FromSeconds(122), 1f);
            text34Animation.AddOpacityKey(TimeSpan.FromSeconds(123.5), 0f);
            text34Animation.Start();

            text35Animation = new SpriteStoryBoard(text35);
            text35Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text35Animation.AddOpacityKey(TimeSpan.FromSeconds(124), 0f);
            text35Animation.AddOpacityKey(TimeSpan.FromSeconds(125.5), 1f);
            text35Animation.AddOpacityKey(TimeSpan.FromSeconds(127), 0f);
            text35Animation.Start();

            // text36 peaks at 129 s, as the rainbow reaches full opacity. The A press that leaves
            // it resumes from 129 s, and no later pause is scheduled after that.
            text36Animation = new SpriteStoryBoard(text36);
            text36Animation.AddOpacityKey(TimeSpan.Zero, 0f);
            text36Animation.AddOpacityKey(TimeSpan.FromSeconds(127.5), 0f);
            text36Animation.AddOpacityKey(TimeSpan.FromSeconds(129), 1f);
            text36Animation.AddOpacityKey(TimeSpan.FromSeconds(130.5), 0f);
            text36Animation.Start();
            #endregion

            #region rainAnimation
            rainAnimation = new EventStoryBoard();
            // Fires StartRaining at 15.5 s, the text5 peak.
            rainAnimation.AddEventKey(TimeSpan.FromSeconds(15.5), new StoryBoardHandler(StartRaining));
            #endregion
            #region ark and rocking the ark
            rockArkAnimation = new EventStoryBoard();
            // The ark starts bobbing at 64 s, the moment the middle wave reaches y 599 and the
            // back wave is rising toward 450.
            rockArkAnimation.AddEventKey(TimeSpan.FromSeconds(64), new StoryBoardHandler(StartRocking));
            #endregion
            #region bibletEventsAnimation
            // These times tie the family's actions to the captions. The wife arrives at 1.5 s (the
            // text1 peak) and the sons at 4 s. Building starts at 11 s; sawing stops at 54 s and
            // building at 56 s. Boarding starts at 60 s, and the ark lands at 77.7 s under the
            // black screen.
            bibletEventsAnimation = new EventStoryBoard();
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(1.5), new StoryBoardHandler(WifeComes));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(4), new StoryBoardHandler(BoysCome));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(11), new StoryBoardHandler(StartBuilding));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(17), new StoryBoardHandler(MoveUp));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(19), new StoryBoardHandler(Storm));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(54), new StoryBoardHandler(DoneSawing));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(56), new StoryBoardHandler(DoneBuilding));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(60), new StoryBoardHandler(GoInArk));
            bibletEventsAnimation.AddEventKey(TimeSpan.FromSeconds(77.7f), new StoryBoardHandler(ArkLands));
            bibletEventsAnimation.Start();
            #endregion
            #region waves animations
            // The front wave waits below the screen at y 850 until 63 s, then rises to y 650 by
            // 63.5 s. Rain uses this storyboard under the name "Rain": it fades in from 51 s to 54
            // s, stays at 1 until 77.7 s, and is gone by 78 s.
            frontWavesAnimation = new SpriteStoryBoard(frontWave);
            frontWavesAnimation.ConnectSprite("Rain", rain);
            frontWavesAnimation.AddPositionKey(TimeSpan.Zero, new Vector2(640, 850));
            frontWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63), new Vector2(640, 850));
            frontWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63.5), new Vector2(640, 650));
            // When the clock reaches 77.7 s, the landing, the handler adds a key that sends the
            // front wave back down to y 850 at 112 s. It then puts this storyboard into its Pause
            // state.
            frontWavesAnimation.AddEvent(TimeSpan.FromSeconds(77.7f), new StoryBoardHandler(delegate(object sender, EventArgs e) 
                {
                    frontWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(112), new Vector2(640, 850));
                    frontWavesAnimation.currState = StoryBoard.States.Pause;
                }));
            frontWavesAnimation.AddOpacityKey("Rain", new Keyframe(TimeSpan.Zero, 0), new Keyframe(TimeSpan.FromSeconds(51), 0),
                                                        new Keyframe(TimeSpan.FromSeconds(54), 1), new Keyframe(TimeSpan.FromSeconds(77.7f), 1), 
                                                        new Keyframe(TimeSpan.FromSeconds(78), 0));
            frontWavesAnimation.Start();
            // The middle wave stays at y 850 until 63.5 s and rises to y 599 by 64 s, half a
            // second after the front wave. The repeated key at 63.5 s is what holds it down for
            // that extra half second.
            midWavesAnimation = new SpriteStoryBoard(midWave);
            midWavesAnimation.AddPositionKey(TimeSpan.Zero, new Vector2(640, 850));
            midWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63), new Vector2(640, 850));
            midWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63.5), new Vector2(640, 850));
            midWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(64), new Vector2(640, 599));
            midWavesAnimation.Start();
            // The back wave rises in steps between 63 s and 64.5 s: from 850 to 760, then 680,
            // then 450. It ends higher on screen than the other two waves, and Draw paints it
            // behind the ark.
            backWavesAnimation = new SpriteStoryBoard(backWave);
            backWavesAnimation.AddPositionKey(TimeSpan.Zero, new Vector2(640, 850));
            backWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63), new Vector2(640, 850));
            backWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(63.5), new Vector2(640, 760));
            backWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(64), new Vector2(640, 680));
            backWavesAnimation.AddPositionKey(TimeSpan.FromSeconds(64.5), new Vector2(640, 450));
            backWavesAnimation.Start();
            #endregion
            #region bibletAnimation
            // Keys on "Default" fade the family in over 0 to 1.5 s and hold them visible. They
            // fade everyone out between 61 s and 61.5 s, a second after GoInArk starts the walk to
            // the ark, then hold 0 until 107 s.
            bibletAnimation = new StoryBoard(new KeyValuePair<string, object>("Noah", noah.Opacity));
            bibletAnimation.AddFloatKey(TimeSpan.Zero, "Default", 0f);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(1.5), "Default", 1f);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(61), "Default", 1f);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(61.5), "Default", 0f);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(107), "Default", 0f);
            bibletAnimation.AddFloatKey(TimeSpan.FromSeconds(108), "Default", 1f);
            // At 107 s, just before the text30 peak at 108 s, the family is placed in a row at y
            // 450. They stand 50 px apart from x 350 to 700 and are made opaque. Clearing enabled
            // stops Update from overwriting the opacities set here with the float track.
            bibletAnimation.AddEvent(TimeSpan.FromSeconds(107), new StoryBoardHandler(delegate(object sender, EventArgs e)
                {
                    noah.position = new Vector2(350, 450);
                    noah.Opacity = 1;
                    noahWife.position = new Vector2(400, 450);
                    noahWife.Opacity = 1;
                    shem.position = new Vector2(450, 450);
                    shem.Opacity = 1;
                    shemWife.position = new Vector2(500, 450);
                    shemWife.Opacity = 1;
                    japheth.position = new Vector2(550, 450);
                    japheth.Opacity = 1;
                    jepethWife.position = new Vector2(600, 450);
                    jepethWife.Opacity = 1;
                    ham.position = new Vector2(650, 450);
                    ham.Opacity = 1;
                    hamWife.position = new Vector2(700, 450);
                    hamWife.Opacity = 1;
                    bibletAnimation.enabled = false;
                }));
            // Noah is hidden before the first frame; the float track fades him in from 0 s to
            // 1.5 s.
            noah.Opacity = 0;
            bibletAnimation.Start();
            #endregion
            #region blackscreen animation
            // The black screen fades in over 12.7 s, from 0 at 65 s to full at 77.7 s, then drops
            // back to 0 by 78 s. ArkLands swaps the scenery at 77.7 s, while the screen is fully
            // black.
            blackScreenAnimation = new SpriteStoryBoard(blackScreen);
            blackScreenAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            blackScreenAnimation.AddOpacityKey(TimeSpan.FromSeconds(65), 0);
            blackScreenAnimation.AddOpacityKey(TimeSpan.FromSeconds(77.7f), 1);
            blackScreenAnimation.AddOpacityKey(TimeSpan.FromSeconds(78), 0);
            blackScreenAnimation.Start();
            #endregion
            #region rainbow animation
            // The rainbow stays hidden until 128 s and is fully opaque at 129 s, the text36 peak.
            rainbowAnimation = new SpriteStoryBoard(rainbow);
            rainbowAnimation.AddOpacityKey(TimeSpan.Zero, 0);
            rainbowAnimation.AddOpacityKey(TimeSpan.FromSeconds(128), 0);
            rainbowAnimation.AddOpacityKey(TimeSpan.FromSeconds(129), 1);
            rainbowAnimation.Start();
            #endregion

            raven.Scale = new Vector2(0.5f);
            doveWithoutBranch.Scale = new Vector2(0.5f);
            dove.Scale = new Vector2(0.5f);

            // doveWithoutBranch is the storyboard's "Default" sprite and dove is added under the
            // name "Dove". Keys given without a name act on the default sprite.
            DoveAnimation = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("Default", doveWithoutBranch), new KeyValuePair<string, Sprite>("Dove", dove));
            // Opacity of the default dove: visible from 91 s to 96.5 s and faded out by 97 s. It
            // is back at 98 s and hidden from 99.1 s to 101 s. It is visible again from 101.5 s.
            DoveAnimation.AddOpacityKey(new Keyframe(TimeSpan.FromSeconds(90.5), 0), new Keyframe(TimeSpan.FromSeconds(91), 1), new Keyframe(TimeSpan.FromSeconds(96.5), 1),
                new Keyframe(TimeSpan.FromSeconds(97), 0), new Keyframe(TimeSpan.FromSeconds(97.5), 0), new Keyframe(TimeSpan.FromSeconds(98), 1), new Keyframe(TimeSpan.FromSeconds(99), 1),
                new Keyframe(TimeSpan.FromSeconds(99.1f), 0), new Keyframe(TimeSpan.FromSeconds(101), 0), new Keyframe(TimeSpan.FromSeconds(101.5), 1));
            // Flights of the default dove along y 300. It goes right from x 500 to 1300 between
            // 90.5 s and 94 s and is back at 500 by 97 s. It goes right again to 1300 by 99 s,
            // then starts from 500 at 101 s and reaches 1300 by 104.5 s.
            DoveAnimation.AddPositionKey(new Keyframe(TimeSpan.FromSeconds(90.5), new Vector2(500, 300)), new Keyframe(TimeSpan.FromSeconds(94), new Vector2(1300, 300)),
                new Keyframe(TimeSpan.FromSeconds(97), new Vector2(500, 300)), new Keyframe(TimeSpan.FromSeconds(97.5), new Vector2(500, 300)), new Keyframe(TimeSpan.FromSeconds(99), new Vector2(1300, 300)),
                new Keyframe(TimeSpan.FromSeconds(101), new Vector2(500, 300)), new Keyframe(TimeSpan.FromSeconds(104.5), new Vector2(1300, 300)));

            // These two events mirror the sprite for the 94–97 s leg, when it moves from x 1300
            // back to 500, and then restore it.
            DoveAnimation.AddEvent(TimeSpan.FromSeconds(94), new StoryBoardHandler(delegate(object sender, EventArgs e) { doveWithoutBranch.Effect = SpriteEffects.FlipHorizontally; }));
            DoveAnimation.AddEvent(TimeSpan.FromSeconds(97), new StoryBoardHandler(delegate(object sender, EventArgs e) { doveWithoutBranch.Effect = SpriteEffects.None; }));

            // While the default dove is hidden, the "Dove" sprite flies the 99–101 s leg from x
            // 1300 back to 500, mirrored by the event at 99 s. Both of its opacity keys are at 101
            // s.
            DoveAnimation.AddOpacityKey("Dove", new Keyframe(TimeSpan.FromSeconds(101), 1), new Keyframe(TimeSpan.FromSeconds(101), 0));
            DoveAnimation.AddPositionKey("Dove", new Keyframe(TimeSpan.FromSeconds(99), new Vector2(1300, 300)), new Keyframe(TimeSpan.FromSeconds(101), new Vector2(500, 300)));
            DoveAnimation.AddEvent(TimeSpan.FromSeconds(99), new StoryBoardHandler(delegate(object sender, EventArgs e) { dove.Effect = SpriteEffects.FlipHorizontally; }));
            
            DoveAnimation.Start();

            // The raven's keys run on ravenAnimation's own clock, counted from when it is started.
            // It fades in over 0.5 s, flies right to x 1300 by 3 s, left to −20 by 6 s, and right
            // to 1300 again by 9 s. The events at 3.1 s and 6.1 s mirror it for the leftward leg
            // and then restore it.
            ravenAnimation = new SpriteStoryBoard(raven);
            ravenAnimation.AddOpacityKey(new Keyframe(TimeSpan.Zero, 0),
                new Keyframe(TimeSpan.FromSeconds(0.5), 1));

            ravenAnimation.AddPositionKey(TimeSpan.Zero, new Vector2(500, 200));
            ravenAnimation.AddPositionKey(TimeSpan.FromSeconds(3), new Vector2(1300, 200));
            ravenAnimation.AddEvent(TimeSpan.FromSeconds(3.1f), new StoryBoardHandler(delegate(object sender, EventArgs e) { raven.Effect = SpriteEffects.FlipHorizontally; }));
            ravenAnimation.AddPositionKey(TimeSpan.FromSeconds(6), new Vector2(-20, 200));
            ravenAnimation.AddEvent(TimeSpan.FromSeconds(6.1f), new StoryBoardHandler(delegate(object sender, EventArgs e) { raven.Effect = SpriteEffects.None; }));
            ravenAnimation.AddPositionKey(TimeSpan.FromSeconds(9), new Vector2(1300, 200));

            // Loops the 3–9 s segment with a count of −1. The A press that leaves text26 calls
            // Loop again with 0 on the same segment and adds keys that fade the raven out.
            ravenAnimation.Loop(-1, TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(9));
        }

        /// <summary>
        /// Runs when this screen is swapped in. It starts the scene's song unless the previous
        /// screen was "Pause1", so returning from pause leaves the music as it was. The control
        /// prompts are set on every arrival: A for Continue and Start for Pause, the same buttons
        /// HandleInput reads.
        /// </summary>
        public override void SwappedHandler()
        {
            if (fromScreen.myName != "Pause1")
            {
                GameManager.audio.PlaySong("BookOfTheMonkey");
            }

            ((BOBGame)GameManager.game).ChangeControls(
                new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)),
                new SlideInControl(SlideInControl.ButtonType.start, "Pause", new Vector2(0, 600), new Vector2(160, 600)));
            
            base.SwappedHandler(); //Call the base function.
        }

        /// <summary>
        /// The scissor rectangle starts at (128, 72) and is 1022 × 575 px, so it covers x 128–1150
        /// and y 72–647. Draw sets the same rectangle again on every frame.
        /// </summary>
        public override void Initialize() // Required for scissor state
        {
            scissorState = new RasterizerState(); // Required for scissor state
            scissorState.ScissorTestEnable = true; // Required for scissor state
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState; // Required for scissor state
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575); // Where to show and not to show stuff
            base.Initialize();
        }

        /// <summary>
        /// Loads the texture of every sprite and biblet that Draw uses, after the constructor has
        /// set their positions, scales and storyboards. A layer added to Draw needs its LoadContent
        /// call here as well.
        /// </summary>
        public override void LoadContent()
        {
            donkey.LoadContent(content);

            background.LoadContent(content);
            paperBack.LoadContent(content);
            ararat.LoadContent(content);
            sky.LoadContent(content);
            ark.LoadContent(content);
            blackScreen.LoadContent(content);
            rainbow.LoadContent(content);
            raven.LoadContent(content);
            dove.LoadContent(content);
            rain.LoadContent(content);
            doveWithoutBranch.LoadContent(content);
            noah.LoadContent(content);
            shem.LoadContent(content);
            ham.LoadContent(content);
            japheth.LoadContent(content);
            noahWife.LoadContent(content);
            shemWife.LoadContent(content);
            hamWife.LoadContent(content);
            jepethWife.LoadContent(content);
            clouds.LoadContent(content);
            reverseClouds.LoadContent(content);
            lightning1.LoadContent(content);
            frontWave.LoadContent(content);
            midWave.LoadContent(content);
            backWave.LoadContent(content);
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
            text34.LoadContent(content);
            text35.LoadContent(content);
            text36.LoadContent(content);
            base.LoadContent();
        }

        /// <summary>
        /// Called by Update after the storyboards advance. It acts only while the screen is Active,
        /// so no input is read during the fade-in. Order matters here: an A press that advances the
        /// phase returns before the pause checks. The clock it just reset is therefore not tested
        /// again until the next frame.
        /// </summary>
        public override void HandleInput()
        {
            if (currentScreenState == ScreenState.Active)
            {
                // Back on the keyboard or Start on the player's pad opens the pause screen, and
                // the rest of this frame's input handling is skipped.
                if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                {
                    GameManager.screens.SwapScreen(myName, "Pause1");
                }

                else
                {
                    ((BOBGame)GameManager.game).HoldBack();
                    // HoldBack is called on every active frame that does not open the pause
                    // screen. The overload with 0 is added only while the scene is playing, not
                    // while it waits on a caption.
                    if (!waitForResponse)
                        ((BOBGame)GameManager.game).HoldBack(0);
                    // A presses count only while the scene is stopped on a caption; pressing A
                    // during playback does nothing.
                    if (waitForResponse)
                    {
                        
                        // Each branch below takes the same steps. It clears waitForResponse, moves
                        // currPhase to the next caption, and sets every shared storyboard to the
                        // peak time of the caption just read. It then restarts them and stops that
                        // caption's narration. Resetting to the exact peak drops any overshoot
                        // from the frame that stopped the scene: a stop detected at 5.016 s
                        // resumes from 5.0 s.
                        if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                        {
                            // Leaving text1 keeps the clock at its 1.5 s peak and lets playback
                            // run on toward the text2 stop at 5 s.
                            if (currPhase == Phases.text1)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text2;
                                SetAllAnimations(TimeSpan.FromSeconds(1.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("54", true);
                                return;
                            }
                            else if (currPhase == Phases.text2)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text3;
                                SetAllAnimations(TimeSpan.FromSeconds(5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("55", true);
                                return;
                            }
                            else if (currPhase == Phases.text3)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text4;
                                // Places the three sons on the same spots BoysCome walks them to.
                                // This way they stand there before StartBuilding at 11 s whether
                                // or not their walks have finished.
                                shem.position = new Vector2(900, 475);
                                japheth.position = new Vector2(970, 475);
                                ham.position = new Vector2(800, 475);
                                SetAllAnimations(TimeSpan.FromSeconds(8.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("56", true);
                                return;
                            }
                            else if (currPhase == Phases.text4)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text5;
                                SetAllAnimations(TimeSpan.FromSeconds(12));
                                StartAllAnimation();
                                GameManager.audio.StopSound("57", true);
                                return;
                            }
                            else if (currPhase == Phases.text5)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text6;
                                SetAllAnimations(TimeSpan.FromSeconds(15.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("58", true);
                                return;
                            }
                            else if (currPhase == Phases.text6)
                            {
                                // Leaving text6 resumes at 19 s, the second at which Storm fires.
                                // The storm therefore plays out during the run toward the text7
                                // stop at 22.5 s.
                                waitForResponse = false;
                                currPhase = Phases.text7;
                                SetAllAnimations(TimeSpan.FromSeconds(19));
                                StartAllAnimation();
                                GameManager.audio.StopSound("59", true);
                                return;
                            }
                            else if (currPhase == Phases.text7)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text8;
                                SetAllAnimations(TimeSpan.FromSeconds(22.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("60", true);
                                return;
                            }
                            else if (currPhase == Phases.text8)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text9;
                                SetAllAnimations(TimeSpan.FromSeconds(26));
                                StartAllAnimation();
                                GameManager.audio.StopSound("61", true);
                                return;
                            }
                            else if (currPhase == Phases.text9)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text10;
                                SetAllAnimations(TimeSpan.FromSeconds(29.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("62", true);
                                return;
                            }
                            else if (currPhase == Phases.text10)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text11;
                                SetAllAnimations(TimeSpan.FromSeconds(33));
                                StartAllAnimation();
                                GameManager.audio.StopSound("63", true);
                                return;
                            }
                            else if (currPhase == Phases.text11)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text12;
                                SetAllAnimations(TimeSpan.FromSeconds(36.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("64", true);
                                return;
                            }
                            else if (currPhase == Phases.text12)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text13;
                                SetAllAnimations(TimeSpan.FromSeconds(40));
                                StartAllAnimation();
                                GameManager.audio.StopSound("65", true);
                                return;
                            }
                            else if (currPhase == Phases.text13)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text14;
                                SetAllAnimations(TimeSpan.FromSeconds(43.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("66", true);
                                return;
                            }
                            else if (currPhase == Phases.text14)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text15;
                                SetAllAnimations(TimeSpan.FromSeconds(47));
                                StartAllAnimation();
                                GameManager.audio.StopSound("67", true);
                                return;
                            }
                            else if (currPhase == Phases.text15)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text16;
                                SetAllAnimations(TimeSpan.FromSeconds(50.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("68", true);
                                return;
                            }
                            else if (currPhase == Phases.text16)
                            {
                                // Leaving text16 resumes at 54 s, and the next stop is not until
                                // 62.5 s. In that stretch sawing stops, building ends at 56 s, and
                                // the family walks toward the ark at 60 s, all without a stop.
                                waitForResponse = false;
                                currPhase = Phases.text17;
                                SetAllAnimations(TimeSpan.FromSeconds(54));
                                StartAllAnimation();
                                GameManager.audio.StopSound("69", true);
                                return;
                            }
                            else if (currPhase == Phases.text17)
                            {
                                // Leaving text17 resumes at 62.5 s. During the run to the text18
                                // stop at 66 s, the waves rise between 63 s and 64.5 s, rocking
                                // starts at 64 s, and the black screen begins to fade in at 65 s.
                                waitForResponse = false;
                                currPhase = Phases.text18;
                                SetAllAnimations(TimeSpan.FromSeconds(62.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("70", true);
                                return;
                            }
                            else if (currPhase == Phases.text18)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text19;
                                SetAllAnimations(TimeSpan.FromSeconds(66));
                                StartAllAnimation();
                                GameManager.audio.StopSound("71", true);
                                return;
                            }
                            else if (currPhase == Phases.text19)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text20;
                                SetAllAnimations(TimeSpan.FromSeconds(69.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("72", true);
                                return;
                            }
                            else if (currPhase == Phases.text20)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text21;
                                SetAllAnimations(TimeSpan.FromSeconds(73));
                                StartAllAnimation();
                                GameManager.audio.StopSound("73", true);
                                return;
                            }
                            else if (currPhase == Phases.text21)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text22;
                                SetAllAnimations(TimeSpan.FromSeconds(76.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("74", true);
                                return;
                            }
                            else if (currPhase == Phases.text22)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text23;
                                SetAllAnimations(TimeSpan.FromSeconds(80));
                                StartAllAnimation();
                                GameManager.audio.StopSound("75", true);
                                return;
                            }
                            else if (currPhase == Phases.text23)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text24;
                                SetAllAnimations(TimeSpan.FromSeconds(83.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("76", true);
                                return;
                            }
                            else if (currPhase == Phases.text24)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text25;
                                SetAllAnimations(TimeSpan.FromSeconds(87));
                                StartAllAnimation();
                                // Starts the raven's own storyboard here rather than in
                                // StartAllAnimation. Its keys therefore count from this press, and
                                // it flies during text25.
                                ravenAnimation.Start();
                                GameManager.audio.StopSound("77", true);
                                return;
                            }
                            else if (currPhase == Phases.text25)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text26;
                                SetAllAnimations(TimeSpan.FromSeconds(90.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("78", true);
                                return;
                            }
                            else if (currPhase == Phases.text26)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text27;
                                SetAllAnimations(TimeSpan.FromSeconds(94));
                                StartAllAnimation();
                                // Ends the raven's loop and adds two opacity keys at its current
                                // time: 1 now and 0 one second later. This fades the raven out
                                // wherever it is in its flight, on its own clock rather than the
                                // shared one.
                                ravenAnimation.Loop(0, TimeSpan.FromSeconds(3), TimeSpan.FromSeconds(9));
                                ravenAnimation.AddOpacityKey(ravenAnimation.positionInTime, 1);
                                ravenAnimation.AddOpacityKey(ravenAnimation.positionInTime + TimeSpan.FromSeconds(1), 0);
                                GameManager.audio.StopSound("79", true);
                                return;
                            }
                            else if (currPhase == Phases.text27)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text28;
                                SetAllAnimations(TimeSpan.FromSeconds(97.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("80", true);
                                return;
                            }
                            else if (currPhase == Phases.text28)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text29;
                                SetAllAnimations(TimeSpan.FromSeconds(101));
                                StartAllAnimation();
                                GameManager.audio.StopSound("81", true);
                                return;
                            }
                            else if (currPhase == Phases.text29)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text30;
                                SetAllAnimations(TimeSpan.FromSeconds(104.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("82", true);
                                return;
                            }
                            else if (currPhase == Phases.text30)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text31;
                                SetAllAnimations(TimeSpan.FromSeconds(108));
                                StartAllAnimation();
                                GameManager.audio.StopSound("83", true);
                                return;
                            }
                            else if (currPhase == Phases.text31)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text32;
                                SetAllAnimations(TimeSpan.FromSeconds(111.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("84", true);
                                return;
                            }
                            else if (currPhase == Phases.text32)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text33;
                                SetAllAnimations(TimeSpan.FromSeconds(115));
                                StartAllAnimation();
                                GameManager.audio.StopSound("85", true);
                                return;
                            }
                            else if (currPhase == Phases.text33)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text34;
                                SetAllAnimations(TimeSpan.FromSeconds(118.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("86", true);
                                return;
                            }
                            else if (currPhase == Phases.text34)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text35;
                                SetAllAnimations(TimeSpan.FromSeconds(122));
                                StartAllAnimation();
                                GameManager.audio.StopSound("87", true);
                                return;
                            }
                            else if (currPhase == Phases.text35)
                            {
                                waitForResponse = false;
                                currPhase = Phases.text36;
                                SetAllAnimations(TimeSpan.FromSeconds(125.5));
                                StartAllAnimation();
                                GameManager.audio.StopSound("88", true);
                                return;
                            }
                            else if (currPhase == Phases.text36)
                            {
                                // Leaving text36 sets the phase to end and resumes from 129 s. No
                                // pause check matches end, so the scene keeps playing while the
                                // check at the bottom sets waitForResponse again for the closing
                                // press.
                                waitForResponse = false;
                                currPhase = Phases.end;
                                SetAllAnimations(TimeSpan.FromSeconds(129));
                                StartAllAnimation();
                                GameManager.audio.StopSound("89", true);
                                return;
                            }
                            else if (currPhase == Phases.end)
                            {
                                // The closing press stops the song and all sounds, records
                                // unlocks, returns to the chapter screen with the theme song, and
                                // saves. There is no return here, so the checks below still run on
                                // this frame.
                                GameManager.audio.StopSong(true);
                                GameManager.audio.StopAllSounds(true);
                                // Guide.IsTrialMode is the XNA trial flag. The two unlock flags
                                // are set only in the full game and are written with the rest of
                                // GameManager.data by the save below.
                                if(!Guide.IsTrialMode)
                                {
                                    GameManager.data.games3Unlocked = true;
                                GameManager.data.story4Unlocked = true;
                                }
                                GameManager.screens.SwapScreen("WaterLogged", "FirstChaps", "FirstChaps");
                                GameManager.audio.PlaySong("Theme");
                                // The save is attempted only when a storage device has been
                                // selected and the current player is signed in, and it is filed
                                // under that player's gamertag.
                                if(GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                        GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                            }
                        }
                     }
                    //if its time for a pause
                    if (currPhase == Phases.text1 && text1Animation.positionInTime >= TimeSpan.FromSeconds(1.5))
                    {
                        // Pause checks treat text1Animation's time as the clock for the whole
                        // scene; SetAllAnimations keeps the shared storyboards at the same time.
                        // The checks use >=, so a peak passed while input was not read, such as
                        // during the fade-in, still stops the scene on the first active frame. The
                        // !waitForResponse guard starts the cue only on the first frame at the
                        // peak. The block then runs again every frame while waiting.
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.PlaySound("54");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    // Every later caption follows the same pattern. Phase textN stops at textN's
                    // peak and plays cue 53 + N after stopping cue 52 + N. For text2 that means
                    // stopping "54" and playing "55"; for text36 it means stopping "88" and
                    // playing "89". With narration off, the scene still stops and waits.
                    if (currPhase == Phases.text2 && text1Animation.positionInTime >= TimeSpan.FromSeconds(5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("54", true);
                            GameManager.audio.PlaySound("55");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text3 && text1Animation.positionInTime >= TimeSpan.FromSeconds(8.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("55", true);
                            GameManager.audio.PlaySound("56");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text4 && text1Animation.positionInTime >= TimeSpan.FromSeconds(12))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("56", true);
                            GameManager.audio.PlaySound("57");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text5 && text1Animation.positionInTime >= TimeSpan.FromSeconds(15.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("57", true);
                            GameManager.audio.PlaySound("58");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text6 && text1Animation.positionInTime >= TimeSpan.FromSeconds(19))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("58", true);
                            GameManager.audio.PlaySound("59");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text7 && text1Animation.positionInTime >= TimeSpan.FromSeconds(22.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("59", true);
                            GameManager.audio.PlaySound("60");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text8 && text1Animation.positionInTime >= TimeSpan.FromSeconds(26))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("60", true);
                            GameManager.audio.PlaySound("61");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text9 && text1Animation.positionInTime >= TimeSpan.FromSeconds(29.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("61", true);
                            GameManager.audio.PlaySound("62");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text10 && text1Animation.positionInTime >= TimeSpan.FromSeconds(33))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("62", true);
                            GameManager.audio.PlaySound("63");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text11 && text1Animation.positionInTime >= TimeSpan.FromSeconds(36.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("63", true);
                            GameManager.audio.PlaySound("64");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text12 && text1Animation.positionInTime >= TimeSpan.FromSeconds(40))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("64", true);
                            GameManager.audio.PlaySound("65");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text13 && text1Animation.positionInTime >= TimeSpan.FromSeconds(43.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("65", true);
                            GameManager.audio.PlaySound("66");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text14 && text1Animation.positionInTime >= TimeSpan.FromSeconds(47))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("66", true);
                            GameManager.audio.PlaySound("67");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text15 && text1Animation.positionInTime >= TimeSpan.FromSeconds(50.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("67", true);
                            GameManager.audio.PlaySound("68");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    // text16's stop at 54 s lands on the same second as the DoneSawing event and
                    // the rain reaching full opacity.
                    if (currPhase == Phases.text16 && text1Animation.positionInTime >= TimeSpan.FromSeconds(54))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("68", true);
                            GameManager.audio.PlaySound("69");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    // text17's stop is at 62.5 s, 8.5 s after text16's rather than 3.5 s, matching
                    // the shifted keys on text17Animation.
                    if (currPhase == Phases.text17 && text1Animation.positionInTime >= TimeSpan.FromSeconds(62.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("69", true);
                            GameManager.audio.PlaySound("70");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text18 && text1Animation.positionInTime >= TimeSpan.FromSeconds(66))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("70", true);
                            GameManager.audio.PlaySound("71");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text19 && text1Animation.positionInTime >= TimeSpan.FromSeconds(69.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("71", true);
                            GameManager.audio.PlaySound("72");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text20 && text1Animation.positionInTime >= TimeSpan.FromSeconds(73))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("72", true);
                            GameManager.audio.PlaySound("73");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text21 && text1Animation.positionInTime >= TimeSpan.FromSeconds(76.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("73", true);
                            GameManager.audio.PlaySound("74");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text22 && text1Animation.positionInTime >= TimeSpan.FromSeconds(80))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("74", true);
                            GameManager.audio.PlaySound("75");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text23 && text1Animation.positionInTime >= TimeSpan.FromSeconds(83.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("75", true);
                            GameManager.audio.PlaySound("76");
                        }
                        waitForResponse = true;
                        StopAllAnimation();

                    }
                    if (currPhase == Phases.text24 && text1Animation.positionInTime >= TimeSpan.FromSeconds(87))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("76", true);
                            GameManager.audio.PlaySound("77");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    // text25 stops at 90.5 s while the raven is still flying on its own clock,
                    // since ravenAnimation is not stopped with the others.
                    if (currPhase == Phases.text25 && text1Animation.positionInTime >= TimeSpan.FromSeconds(90.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("77", true);
                            GameManager.audio.PlaySound("78");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text26 && text1Animation.positionInTime >= TimeSpan.FromSeconds(94))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("78", true);
                            GameManager.audio.PlaySound("79");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text27 && text1Animation.positionInTime >= TimeSpan.FromSeconds(97.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("79", true);
                            GameManager.audio.PlaySound("80");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text28 && text1Animation.positionInTime >= TimeSpan.FromSeconds(101))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("80", true);
                            GameManager.audio.PlaySound("81");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text29 && text1Animation.positionInTime >= TimeSpan.FromSeconds(104.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("81", true);
                            GameManager.audio.PlaySound("82");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text30 && text1Animation.positionInTime >= TimeSpan.FromSeconds(108))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("82", true);
                            GameManager.audio.PlaySound("83");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text31 && text1Animation.positionInTime >= TimeSpan.FromSeconds(111.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("83", true);
                            GameManager.audio.PlaySound("84");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text32 && text1Animation.positionInTime >= TimeSpan.FromSeconds(115))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("84", true);
                            GameManager.audio.PlaySound("85");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text33 && text1Animation.positionInTime >= TimeSpan.FromSeconds(118.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("85", true);
                            GameManager.audio.PlaySound("86");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text34 && text1Animation.positionInTime >= TimeSpan.FromSeconds(122))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("86", true);
                            GameManager.audio.PlaySound("87");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text35 && text1Animation.positionInTime >= TimeSpan.FromSeconds(125.5))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("87", true);
                            GameManager.audio.PlaySound("88");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    if (currPhase == Phases.text36 && text1Animation.positionInTime >= TimeSpan.FromSeconds(129))
                    {
                        if (GameManager.data.narration && !waitForResponse)
                        {
                            GameManager.audio.StopSound("88", true);
                            GameManager.audio.PlaySound("89");
                        }
                        waitForResponse = true;
                        StopAllAnimation();
                    }
                    // The end phase has no peak to wait for. Setting the flag on each frame lets
                    // the next A press reach the closing branch.
                    if (currPhase == Phases.end)
                    {
                        waitForResponse = true;
                    }
                    // The base class's input handling runs only on frames that neither opened the
                    // pause screen nor advanced a phase, because both of those paths skip this
                    // line.
                    base.HandleInput();
                }
            }
        }

        /// <summary>
        /// Advances the biblets, sprites and storyboards by gameTime. It then applies the shared
        /// biblet opacity and calls HandleInput last, so the pause checks compare against this
        /// frame's clock.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            #region bibliturffs update
            noah.Update(gameTime);
            shem.Update(gameTime);
            ham.Update(gameTime);
            japheth.Update(gameTime);
            noahWife.Update(gameTime);
            shemWife.Update(gameTime);
            hamWife.Update(gameTime);
            jepethWife.Update(gameTime);
            #endregion
            #region donkey
            donkey.Update(gameTime);
            donkey.Scale = new Vector2(0.35f);
            donkey.Position += new Vector2(0.4f, 0);
            #endregion
            #region rocking waves
            // RockWaves and ScrollRain move things by a fixed step per call, so their speed
            // follows the update rate rather than elapsed time.
            RockWaves(gameTime);
            #endregion
            #region scrolling rain
            ScrollRain(gameTime);
            #endregion
            #region Ark animation
            ark.Update(gameTime);
            #endregion
            #region update Clouds
            // Clouds move 13 px per second of elapsed game time. Both bounds, 1280 + 382 on the
            // right and −382 on the left, give 1022 px of travel from x 640 before the jump back.
            clouds.Position += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 13f,
                0);
            if (clouds.Position.X > 1280 + 382)
                clouds.Position = new Vector2(640, 207);

            reverseClouds.Position -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 13f,
                0);
            if (reverseClouds.Position.X < -382)
                reverseClouds.Position = new Vector2(640, 207);

            lightning1.Update(gameTime);
            #endregion

            #region all animations

            #region all text animations
            // All storyboards are updated on every frame, whether they are playing or stopped.
            // Holding the scene still during a caption therefore depends on the Stop calls made by
            // StopAllAnimation, not on skipping these updates.
            arkAnimation.Update(gameTime);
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
            text21Animation.Update(gameTime);
            text22Animation.Update(gameTime);
            text23Animation.Update(gameTime);
            text24Animation.Update(gameTime);
            text25Animation.Update(gameTime);
            text26Animation.Update(gameTime);
            text27Animation.Update(gameTime);
            text28Animation.Update(gameTime);
            text29Animation.Update(gameTime);
            text30Animation.Update(gameTime);
            text31Animation.Update(gameTime);
            text32Animation.Update(gameTime);
            text33Animation.Update(gameTime);
            text34Animation.Update(gameTime);
            text35Animation.Update(gameTime);
            text36Animation.Update(gameTime);
            #endregion

            rainAnimation.Update(gameTime);
            rainbowAnimation.Update(gameTime);
            rockArkAnimation.Update(gameTime);
            frontWavesAnimation.Update(gameTime);
            midWavesAnimation.Update(gameTime);
            backWavesAnimation.Update(gameTime);
            bibletEventsAnimation.Update(gameTime);
            blackScreenAnimation.Update(gameTime);
            // ravenAnimation is updated here even though it is not in the three helper methods.
            // Once started, it keeps moving through caption stops.
            ravenAnimation.Update(gameTime);
            DoveAnimation.Update(gameTime);

            raven.Update(gameTime);
            dove.Update(gameTime);
            doveWithoutBranch.Update(gameTime);

            bibletAnimation.Update(gameTime);

            // While enabled, all eight biblets get the same opacity from the float track on every
            // frame, overriding opacity set anywhere else. The 107 s event clears enabled so that
            // the opacities it sets stay as they are.
            if (bibletAnimation.enabled)
            {
                noah.Opacity = (float)bibletAnimation.UpdateValue("Default");
                noahWife.Opacity = (float)bibletAnimation.UpdateValue("Default");
                shem.Opacity = (float)bibletAnimation.UpdateValue("Default");
                ham.Opacity = (float)bibletAnimation.UpdateValue("Default");
                japheth.Opacity = (float)bibletAnimation.UpdateValue("Default");
                shemWife.Opacity = (float)bibletAnimation.UpdateValue("Default");
                hamWife.Opacity = (float)bibletAnimation.UpdateValue("Default");
                jepethWife.Opacity = (float)bibletAnimation.UpdateValue("Default");
            }
            #endregion

            // HandleInput runs after every storyboard update, so this frame's clock is what the
            // pause checks compare against.
            HandleInput();
            base.Update(gameTime); //Calls update on Screen.cs so that transitions are updated.
        }

        /// <summary>
        /// Puts every shared storyboard at the same time so they behave as one timeline; the event
        /// storyboards take PositionInTime. ravenAnimation is not included and keeps its own time.
        /// Any storyboard added to the scene needs a line here and in StartAllAnimation and
        /// StopAllAnimation, or it will run out of step with the others after the first stop.
        /// </summary>
        public void SetAllAnimations(TimeSpan time)
        {
            text1Animation.positionInTime = time;
            text2Animation.positionInTime = time;
            text3Animation.positionInTime = time;
            text4Animation.positionInTime = time;
            text5Animation.positionInTime = time;
            text6Animation.positionInTime = time;
            text7Animation.positionInTime = time;
            text8Animation.positionInTime = time;
            text9Animation.positionInTime = time;
            text10Animation.positionInTime = time;
            text11Animation.positionInTime = time;
            text12Animation.positionInTime = time;
            text13Animation.positionInTime = time;
            text14Animation.positionInTime = time;
            text15Animation.positionInTime = time;
            text16Animation.positionInTime = time;
            text17Animation.positionInTime = time;
            text18Animation.positionInTime = time;
            text19Animation.positionInTime = time;
            text20Animation.positionInTime = time;
            text21Animation.positionInTime = time;
            text22Animation.positionInTime = time;
            text23Animation.positionInTime = time;
            text24Animation.positionInTime = time;
            text25Animation.positionInTime = time;
            text26Animation.positionInTime = time;
            text27Animation.positionInTime = time;
            text28Animation.positionInTime = time;
            text29Animation.positionInTime = time;
            text30Animation.positionInTime = time;
            text31Animation.positionInTime = time;
            text32Animation.positionInTime = time;
            text33Animation.positionInTime = time;
            text34Animation.positionInTime = time;
            text35Animation.positionInTime = time;
            text36Animation.positionInTime = time;
            arkAnimation.positionInTime = time;
            rainAnimation.PositionInTime = time;
            rainbowAnimation.positionInTime = time;
            rockArkAnimation.PositionInTime = time;
            frontWavesAnimation.positionInTime = time;
            midWavesAnimation.positionInTime = time;
            backWavesAnimation.positionInTime = time;
            bibletEventsAnimation.PositionInTime = time;
            bibletAnimation.positionInTime = time;
            blackScreenAnimation.positionInTime = time;
            DoveAnimation.positionInTime = time;
        }
        /// <summary>
        /// Each A-press branch calls this right after SetAllAnimations; together the two calls
        /// resume the scene from the peak of the caption just read.
        /// </summary>
        public void StartAllAnimation()
        {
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
            text21Animation.Start();
            text22Animation.Start();
            text23Animation.Start();
            text24Animation.Start();
            text25Animation.Start();
            text26Animation.Start();
            text27Animation.Start();
            text28Animation.Start();
            text29Animation.Start();
            text30Animation.Start();
            text31Animation.Start();
            text32Animation.Start();
            text33Animation.Start();
            text34Animation.Start();
            text35Animation.Start();
            text36Animation.Start();
            arkAnimation.Start();
            rainAnimation.Start();
            rainbowAnimation.Start();
            rockArkAnimation.Start();
            frontWavesAnimation.Start();
            midWavesAnimation.Start();
            backWavesAnimation.Start();
            bibletEventsAnimation.Start();
            bibletAnimation.Start();
            blackScreenAnimation.Start();
            DoveAnimation.Start();
        }
        /// <summary>
        /// Called from every matching pause check, so it runs on each frame a caption waits, not
        /// just once.
        /// </summary>
        public void StopAllAnimation()
        {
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
            text21Animation.Stop();
            text22Animation.Stop();
            text23Animation.Stop();
            text24Animation.Stop();
            text25Animation.Stop();
            text26Animation.Stop();
            text27Animation.Stop();
            text28Animation.Stop();
            text29Animation.Stop();
            text30Animation.Stop();
            text31Animation.Stop();
            text32Animation.Stop();
            text33Animation.Stop();
            text34Animation.Stop();
            text35Animation.Stop();
            text36Animation.Stop();
            arkAnimation.Stop();
            rainAnimation.Stop();
            rainbowAnimation.Stop();
            rockArkAnimation.Stop();
            frontWavesAnimation.Stop();
            midWavesAnimation.Stop();
            backWavesAnimation.Stop();
            bibletEventsAnimation.Stop();
            bibletAnimation.Stop();
            blackScreenAnimation.Stop();
            DoveAnimation.Stop();
        }

        /// <summary>
        /// Moves the rain down 10 px per call and returns it to y 360 once it reaches 720. It
        /// covers that 360 px span every 36 calls, and Draw adds a copy 720 px higher. The gameTime
        /// argument is not used.
        /// </summary>
        private void ScrollRain(GameTime gameTime)
        {
            rain.Position += new Vector2(0, 10);
            if (rain.Position.Y >= 720)
                rain.Position = new Vector2(640, 360);
        }

        /// <summary>
        /// Shifts each wave sideways by the sine of total game time, between −1 and 1 px per call.
        /// The front and back waves move one way and the middle wave the other. The direction of
        /// drift reverses every π seconds, and because the step is added per call, the sway is
        /// larger at higher update rates.
        /// </summary>
        public void RockWaves(GameTime gameTime)
        {
            frontWave.Position += new Vector2((float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds), 0);
            midWave.Position -= new Vector2((float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds), 0);
            backWave.Position += new Vector2((float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds), 0);

            // While rockArk is set, the ark also drifts up and down by sin/7 px per call. Its
            // rotation is assigned rather than added, at sin/5, so it tilts at most 0.2 radians
            // either way.
            if(rockArk)
            {
                ark.Position += new Vector2(0, (float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds) / 7);
                ark.Rotation = (float)Math.Sin((float)gameTime.TotalGameTime.TotalSeconds) / 5;
            }
        }

        /// <summary>
        /// Draws back to front in separate immediate-mode batches. The order is: paper backing
        /// unclipped, then backdrop, clouds, lightning, and the waves with the ark, family and
        /// birds between them. The front cloud strip, the rain, and finally the black screen and
        /// captions follow on top. Backdrop, cloud, ark and wave layers are multiplied by
        /// TransitionPosition so they fade in with the screen; the biblets, birds, rain, black
        /// screen and captions are not.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            #region scissor state stuff
            // The rasterizer state is rebuilt and applied to the device at the start of every
            // Draw. Each scene batch below passes scissorState so that clipping applies to it.
            scissorState = new RasterizerState(); // Required for scissor state
            scissorState.ScissorTestEnable = true; // Required for scissor state
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState; // Required for scissor state
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575); // Where to show and not to show stuff
            
            #endregion

            // Passing null makes SpriteBatch use its default rasterizer state, which has no
            // scissor test. The paper backing therefore fills the whole screen around the clipped
            // area.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null);
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth,
                    GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);
            background.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * TransitionPosition);
            sky.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White * TransitionPosition);
            rainbow.Draw(spriteBatch, new Vector2(800, 400), Color.White * TransitionPosition);
            ararat.Draw(spriteBatch, new Vector2(640, 550), Color.White * TransitionPosition);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);
            // The second copy of the cloud strip sits one scaled width to the left, trailing the
            // strip as it moves right. It fills the space uncovered behind the strip until the
            // reset at x 1662.
            Vector2 size = new Vector2(clouds.Width * clouds.Scale.X, 0);
            clouds.Draw(spriteBatch, clouds.Position, Color.White * TransitionPosition);
            clouds.Draw(spriteBatch, clouds.Position - size, Color.White * TransitionPosition);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, scissorState, null);
            lightning1.Draw(spriteBatch);
            spriteBatch.End();

            // Draw order here is depth order: back wave, ark, family, middle wave, front wave,
            // birds. As the waves rise, the middle and front waves are painted over the lower part
            // of the ark and the family.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, scissorState, null);
            backWave.Draw(spriteBatch, Color.White * TransitionPosition);
            ark.Draw(spriteBatch, Color.White * TransitionPosition);
            noah.Draw(spriteBatch);
            shem.Draw(spriteBatch);
            ham.Draw(spriteBatch);
            shemWife.Draw(spriteBatch);
            hamWife.Draw(spriteBatch);
            jepethWife.Draw(spriteBatch);
            noahWife.Draw(spriteBatch);
            japheth.Draw(spriteBatch);
            midWave.Draw(spriteBatch, Color.White * TransitionPosition);
            frontWave.Draw(spriteBatch, Color.White * TransitionPosition);
            raven.Draw(spriteBatch);
            dove.Draw(spriteBatch);
            doveWithoutBranch.Draw(spriteBatch);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, scissorState, null);
            // The front cloud strip moves left, so its copy goes one scaled width to the right,
            // behind its motion. This strip is painted over the waves, the family and the birds.
            size = new Vector2(reverseClouds.Width * reverseClouds.Scale.X, 0);
            reverseClouds.Draw(spriteBatch, reverseClouds.Position, Color.White * TransitionPosition);
            reverseClouds.Draw(spriteBatch, reverseClouds.Position + size, Color.White * TransitionPosition);
            spriteBatch.End();

            // Rain is drawn additively at 0.777 brightness. It is drawn once at its position and
            // once 720 px higher, so the two copies together cover the band it scrolls through.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, scissorState);
            rain.Draw(spriteBatch, rain.Position - new Vector2(0, 720), Color.White * .777f);
            rain.Draw(spriteBatch, Color.White * .777f);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, scissorState, null);
            // The black screen and captions come last and at plain white, so the fade to black and
            // the caption text cover the whole clipped scene. Each caption's storyboard opacity
            // decides whether it shows.
            blackScreen.Draw(spriteBatch, GameManager.screens.screenCenter, Color.White);
            text1.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text2.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text3.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text4.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text5.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text6.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text7.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text8.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text9.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text10.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text11.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text12.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text13.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text14.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text15.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text16.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text17.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text18.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text19.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text20.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text21.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text22.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text23.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text24.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text25.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text26.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text27.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text28.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text29.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text30.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text31.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text32.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text33.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text34.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text35.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            text36.Draw(spriteBatch, new Vector2(640, 200), Color.White);
            spriteBatch.End();

            base.Draw(spriteBatch, primBatch);
        }

        /// <summary>
        /// At 1.5 s, the text1 peak, Noah's wife walks from x −600 to 400, to the left of Noah at
        /// 730.
        /// </summary>
        public void WifeComes(object sender, EventArgs e)
        {
            noahWife.Walk(2, new Vector2(400, 475));
        }
        /// <summary>
        /// At 4 s the three sons walk to x 800–970 near Noah, while their wives stop further left
        /// at x 270–370. The A press that leaves text3 later places the sons directly on these same
        /// targets.
        /// </summary>
        public void BoysCome(object sender, EventArgs e)
        {
            shem.Walk(1.7f, new Vector2(900, 475));
            shemWife.Walk(1.777f, new Vector2(320, 461));
            japheth.Walk(2.3f, new Vector2(970, 475));
            hamWife.Walk(1.5f, new Vector2(370, 461));
            ham.Walk(1.8f, new Vector2(800, 475));
            jepethWife.Walk(1.9f, new Vector2(270, 461));
        }
        public void StartRaining(object sender, EventArgs e)
        {
            raining = true;
        }
        /// <summary>
        /// Fired by rockArkAnimation at 64 s. RockWaves reads the flag on every frame until
        /// ArkLands clears it.
        /// </summary>
        public void StartRocking(object sender, EventArgs e)
        {
            rockArk = true;
        }
        /// <summary>
        /// At 54 s Noah turns Down and stops his activity, and the looping "Sawing" sound is
        /// stopped.
        /// </summary>
        public void DoneSawing(object sender, EventArgs e)
        {
            noah.currDirection = Biblet.Direction.Down;
            noah.currActivity = Biblet.Activities.nothing;
            sawSound = false;
            GameManager.audio.StopSound("Sawing", true);
        }
        public void StartBuilding(object sender, EventArgs e)
        {
            // Each son builds at his own speed (Build's argument is the arm storyboards' rate) until
            // DoneBuilding at 56 s.
            shem.Build(7);
            // All four face Up while building. DoneSawing turns Noah back Down at 54 s, and
            // DoneBuilding does the same for the sons at 56 s.
            shem.currDirection = Biblet.Direction.Up;
            ham.Build(4);
            ham.currDirection = Biblet.Direction.Up;
            japheth.Build(5.1f);
            japheth.currDirection = Biblet.Direction.Up;
            noah.Build(7.77f);
            noah.currDirection = Biblet.Direction.Up;
        }
        /// <summary>
        /// At 17 s Shem and Ham are moved straight from y 475 to 320 without walking; their x
        /// positions stay at 900 and 800.
        /// </summary>
        public void MoveUp(object sender, EventArgs e)
        {
            shem.Position = new Vector2(900, 320);
            ham.Position = new Vector2(800, 320);
        }
        /// <summary>
        /// Noah is handled by DoneSawing two seconds earlier, so only the sons are reset here.
        /// </summary>
        public void DoneBuilding(object sender, EventArgs e)
        {
            shem.currActivity = Biblet.Activities.nothing;
            shem.currDirection = Biblet.Direction.Down;

            ham.currActivity = Biblet.Activities.nothing;
            ham.currDirection = Biblet.Direction.Down;

            japheth.currActivity = Biblet.Activities.nothing;
            japheth.currDirection = Biblet.Direction.Down;
        }
        /// <summary>
        /// At 60 s Noah and the four wives walk to points around (845–853, 515); the sons are not
        /// moved. The float track fades everyone out between 61 s and 61.5 s, about a second after
        /// they set off.
        /// </summary>
        public void GoInArk(object sender, EventArgs e)
        {
            noahWife.Walk(2, new Vector2(853, 515));
            shemWife.Walk(1.2f, new Vector2(853, 515));
            hamWife.Walk(1.3f, new Vector2(852, 515));
            jepethWife.Walk(1, new Vector2(852, 515));
            noah.Walk(2, new Vector2(845, 515));
        }
        /// <summary>
        /// At 77.7 s, with the black screen fully opaque, the scene switches to the landing.
        /// Rocking stops and rotation is reset to 0, the ark moves to (393, 430), and the Ararat
        /// sky and mountains appear. The back and middle waves, both cloud strips and the lightning
        /// are hidden. The front wave and rain are handled by frontWavesAnimation's own keys and
        /// event at 77.7 s.
        /// </summary>
        public void ArkLands(object sender, EventArgs e)
        {
            rockArk = false;
            ark.Rotation = 0;
            ark.Position = new Vector2(393, 430);
            ararat.Opacity = 1;
            sky.Opacity = 1;
            raining = false;
            backWave.Opacity = 0;
            midWave.Opacity = 0;
            clouds.Opacity = 0;
            reverseClouds.Opacity = 0;
            lightning1.Enabled = false;
        }
        /// <summary>
        /// At 19 s, the text6 peak, the lightning starts; ArkLands turns it off again at the
        /// landing.
        /// </summary>
        public void Storm(object sender, EventArgs e)
        {
            lightning1.Enabled = true;
        }
    }
}
