/*
 * Runs a Farseer physics level. The constructor builds a world with downward gravity, sloped ledge
 * polygons and side walls, three Character objects, and a PlanetManager. Each Update reads input,
 * moves the camera, advances physics by a capped step, and then updates the characters. A
 * character whose Update returns false is removed, adds a point if it reports released, and hands
 * control to the next one. When none are left, the best score is stored, saved if possible, and
 * the game moves to the "Stars3" screen. Draw paints a full-screen paper backdrop, then draws the
 * scene through the camera, clipped to a scissor rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;

using XNALibrary;

namespace Book_of_Biblets
{
    public class JacobsLadderGameScreen : Screen
    {
        #region Variables
        XNALibrary.Sprite background = new XNALibrary.Sprite("JacobsLadder//Game//background");
        XNALibrary.Sprite paperBack = new XNALibrary.Sprite("PaperBack");
        /// <summary>
        /// Its view matrix is the transform for the second spriteBatch.Begin in Draw, so the
        /// background, characters and planets move with it while paperBack does not.
        /// </summary>
        XNALibrary.Camera2D farCam = new XNALibrary.Camera2D(new Vector2(640f, 360f), 1f, 0f);
        /// <summary>
        /// Guards the end-of-level block (saving and swapping to "Stars3") so it runs at most once.
        /// </summary>
        bool gameWon = false;
        RasterizerState scissorState;
        List<Character> angels;
        World world;
        /// <summary>
        /// Counts the characters whose Update reported released; it is compared with best when the
        /// level ends.
        /// </summary>
        int score = 0;
        PlanetManager planets;
        /// <summary>
        /// Set from GameManager.data.JacobsScore in SwappedHandler, and raised to score when a run
        /// beats it.
        /// </summary>
        int best = 0;
        #endregion

        #region Constructor
        public JacobsLadderGameScreen()
            : base()
        {
            // Starts in the transition-on state, so HandleInput ignores input until the screen
            // reaches the Active state.
            currentScreenState = ScreenState.TransitionOn;
            #region Initializing graphics
            background.Scale = new Vector2(.8f);
            #endregion
            #region Setup world for physics
            // Positive y points down the screen in display units, so bodies fall toward larger y.
            Vector2 gravity = new Vector2(0, 7f);
            world = new World(gravity);
            #endregion
            #region Setup angels
            angels = new List<Character>();
            // The three characters start on the same row, 45 pixels apart.
            angels.Add(new Character(world, new Vector2(935f, 530f)));
            angels.Add(new Character(world, new Vector2(980f, 530f)));
            angels.Add(new Character(world, new Vector2(1025f, 530f)));
            // Only the first character gets control; Update passes it to whichever character is
            // first after a removal.
            angels[0].hasControl = true;
            #endregion
            #region Build walls
            // Each ledge is a quadrilateral given in pixels and converted to simulation units. It
            // goes on its own body created with default settings, which in Farseer is static,
            // unlike Planet, which sets Dynamic explicitly.
            Vector2[] wallVertTop =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(893f, 559f)),
                        ConvertUnits.ToSimUnits(new Vector2(1040f, 565f)),
                        ConvertUnits.ToSimUnits(new Vector2(1040f, 573f)),
                        ConvertUnits.ToSimUnits(new Vector2(893f, 568f))
                    };
            Fixture wall1 = FixtureFactory.AttachPolygon(new Vertices(wallVertTop), 1.0f, BodyFactory.CreateBody(world));
            // Tags the fixture with the string "Wall", the same way Planet tags its own fixture
            // "Planet".
            wall1.UserData = "Wall";

            // This long ledge slopes down to the right: its top edge drops 22 pixels, from y 533
            // at x 238 to y 555 at x 796.
            Vector2[] wallVertBottom1 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(238f, 533f)),
                        ConvertUnits.ToSimUnits(new Vector2(796f, 555f)),
                        ConvertUnits.ToSimUnits(new Vector2(796f, 565f)),
                        ConvertUnits.ToSimUnits(new Vector2(238f, 541f))
                    };
            Fixture wall3 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom1), 1.0f, BodyFactory.CreateBody(world));
            wall3.UserData = "Wall";

            // A short ledge piece 29 pixels wide at the left edge. It leaves a gap before the next
            // ledge, which starts at x 309.
            Vector2[] wallVertBottom2 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(238f, 446f)),
                        ConvertUnits.ToSimUnits(new Vector2(267f, 445f)),
                        ConvertUnits.ToSimUnits(new Vector2(267f, 457f)),
                        ConvertUnits.ToSimUnits(new Vector2(238f, 459f))
                    };
            Fixture wall5 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom2), 1.0f, BodyFactory.CreateBody(world));
            wall5.UserData = "Wall";

            Vector2[] wallVertBottom3 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(309f, 442f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 415f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 425f)),
                        ConvertUnits.ToSimUnits(new Vector2(309f, 455f))
                    };
            Fixture wall6 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom3), 1.0f, BodyFactory.CreateBody(world));
            wall6.UserData = "Wall";

            Vector2[] wallVertBottom4 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(1008f, 338f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 339f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 350f)),
                        ConvertUnits.ToSimUnits(new Vector2(1008f, 350f))
                    };
            Fixture wall7 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom4), 1.0f, BodyFactory.CreateBody(world));
            wall7.UserData = "Wall";

            Vector2[] wallVertBottom5 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(890f, 334f)),
                        ConvertUnits.ToSimUnits(new Vector2(973f, 335f)),
                        ConvertUnits.ToSimUnits(new Vector2(973f, 347f)),
                        ConvertUnits.ToSimUnits(new Vector2(890f, 345f))
                    };
            Fixture wall8 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom5), 1.0f, BodyFactory.CreateBody(world));
            wall8.UserData = "Wall";


            Vector2[] wallVertBottom6 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(238f, 308f)),
                        ConvertUnits.ToSimUnits(new Vector2(797f, 331f)),
                        ConvertUnits.ToSimUnits(new Vector2(797f, 345f)),
                        ConvertUnits.ToSimUnits(new Vector2(238f, 321f))
                    };
            Fixture wall10 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom6), 1.0f, BodyFactory.CreateBody(world));
            wall10.UserData = "Wall";

            Vector2[] wallVertBottom7 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(238f, 227f)),
                        ConvertUnits.ToSimUnits(new Vector2(267f, 225f)),
                        ConvertUnits.ToSimUnits(new Vector2(267f, 237f)),
                        ConvertUnits.ToSimUnits(new Vector2(238f, 237f))
                    };
            Fixture wall12 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom7), 1.0f, BodyFactory.CreateBody(world));
            wall12.UserData = "Wall";

            Vector2[] wallVertBottom8 =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(308f, 226f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 225f)),
                        ConvertUnits.ToSimUnits(new Vector2(1041f, 237f)),
                        ConvertUnits.ToSimUnits(new Vector2(308f, 237f))
                    };
            Fixture wall13 = FixtureFactory.AttachPolygon(new Vertices(wallVertBottom8), 1.0f, BodyFactory.CreateBody(world));
            wall13.UserData = "Wall";

            // The side walls carry no UserData, unlike the ledges.
            Vector2[] wallLeft =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(126f, 71f)),
                        ConvertUnits.ToSimUnits(new Vector2(235f, 71f)),
                        ConvertUnits.ToSimUnits(new Vector2(233f, 643f)),
                        ConvertUnits.ToSimUnits(new Vector2(126f, 643f))
                    };
            Fixture leftWall = FixtureFactory.AttachPolygon(new Vertices(wallLeft), 1.0f, BodyFactory.CreateBody(world));


            // Uses the same pixel vertices as wallLeft. Its body is placed at an offset of (917,
            // 0), so the wall spans x 1043 to 1152 instead of 126 to 235.
            Vector2[] wallRight =
                    {
                        ConvertUnits.ToSimUnits(new Vector2(126f, 71f)),
                        ConvertUnits.ToSimUnits(new Vector2(235f, 71f)),
                        ConvertUnits.ToSimUnits(new Vector2(233f, 643f)),
                        ConvertUnits.ToSimUnits(new Vector2(126f, 643f))
                    };

            Fixture rightWall = FixtureFactory.AttachPolygon(new Vertices(wallRight), 1.0f, BodyFactory.CreateBody(world, ConvertUnits.ToSimUnits(new Vector2(917f, 0f))));
            #endregion
            #region Setup planets
            planets = new PlanetManager(world);
            #endregion
        }
        #endregion
        #region Transitions
        /// <summary>
        /// Sets a single Start control labelled "Pause/Instructions". The song is restarted and
        /// best reloaded only when the previous screen was not "JLInstruct", so coming back from
        /// pause keeps the music and the best score as they were.
        /// </summary>
        public override void SwappedHandler()
        {
            ((BOBGame)GameManager.game).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions",
                new Vector2(0f, 630f), new Vector2(160f, 630f)));
            if (fromScreen.myName != "JLInstruct")
            {
                GameManager.audio.PlaySong("Tabuk");
                best = GameManager.data.JacobsScore;
            }
            base.SwappedHandler();
        }
        #endregion
        #region Methods
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads the background, the paper backdrop, every character and the planets from the
        /// screen's content manager before the base load runs.
        /// </summary>
        public override void LoadContent()
        {
            #region sprite content goes here
            background.LoadContent(content);
            paperBack.LoadContent(content);
            foreach (Character angel in angels)
                angel.LoadContent(content);
            planets.LoadContent(content);

            #endregion

            base.LoadContent();
        }

        /// <summary>
        /// Ignored until the screen is Active. Back on the keyboard or Start on the pad swaps to
        /// "JLInstruct", which returns here when resumed. Then each character reads its own input.
        /// </summary>
        public override void HandleInput()
        {
            if (currentScreenState != ScreenState.Active)
                return;
            #region get sprite input goes here
            // Back (Start on a pad) opens the pause and instructions screen over this one.
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
                GameManager.screens.SwapScreen(myName, "JLInstruct");

            foreach (Character angel in angels)
                angel.HandleInput();
            #endregion

            base.HandleInput();
        }

        public override void Update(GameTime gameTime)
        {

            // Input is polled from inside Update, before the camera and physics move.
            HandleInput();
            #region World and camera updates
            farCam.UpdateCamera(gameTime);
            
            // Elapsed milliseconds times 0.001 gives seconds, capped at about 1/30 s. A 50 ms
            // frame steps 0.0333 s, and a 16.7 ms frame steps 0.0167 s.
            world.Step(Math.Min((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f, 0.033333335f));
            #endregion

            #region update all sprites
            bool released;
            for (int k = 0; k < angels.Count; k++)
            {
                // Update returning false removes the character; released says whether it also adds
                // to score.
                if (!angels[k].Update(gameTime, out released))
                {
                    if (released)
                        score++;
                    // Removes the first entry of the list, then hands control to the new first
                    // entry.
                    angels.Remove(angels[0]);
                    if (angels.Count > 0) //More angels left
                        angels[0].hasControl = true; 
                    else //No more angels left
                    {
                        // If the end block has already run, Update returns here and skips the rest
                        // of this frame, including the planet update.
                        if (gameWon)
                            return;
                        gameWon = true;
                        // Raises both the stored JacobsScore and the local best only when this run
                        // is higher; equal scores change nothing.
                        if (score > best)
                        {
                            GameManager.data.JacobsScore = score;
                            best = score;
                        }
                        // Writes to disk only when a storage device is selected and the player is
                        // signed in. Otherwise the new best stays only in GameManager.data.
                        if (GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                            GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));
                        GameManager.screens.SwapScreen(myName, "Stars3", score, best, 1, 2, 3);
                    }
                }
            }
            // Runs after the characters, so planet sprites match the physics positions from this
            // frame's step.
            planets.Update(gameTime);
            #endregion
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // A new scissor-enabled RasterizerState is built on every Draw.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            // Clips to x 128 to 1150 and y 72 to 647, the inside of the paper frame.
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);
            // The default Begin does not use scissorState, so the backdrop fills the whole screen
            // without clipping.
            spriteBatch.Begin();
            paperBack.Draw(spriteBatch, new Rectangle(0, 0, GameManager.screens.screenWidth, GameManager.screens.screenHeight), Color.White);
            spriteBatch.End();
            // Immediate sort mode with the camera view as the transform; everything in this batch
            // is clipped by the scissor rectangle.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null, farCam.view);
            background.Draw(spriteBatch, new Vector2(640f, 360f), Color.White);

            foreach (Character angel in angels)
                angel.Draw(spriteBatch);
            // Drawn after the characters, so planets appear on top of them.
            planets.Draw(spriteBatch);
            spriteBatch.End();
            base.Draw(spriteBatch, primBatch);
        }
        #endregion
    }
}
