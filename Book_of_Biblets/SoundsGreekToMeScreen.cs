/*
 * Runs a physics puzzle in which the player drops eggs from a bird to knock a brick tower out of a
 * walled play area, and scores the number of drops, where fewer is better. The constructor builds
 * a Farseer world with a floor, two side walls, the bird and fifty bricks whose die events prune
 * the shared bricks list. Each Update polls input first. Once the first A press has started play,
 * it updates the bricks, culls any whose centre leaves the clipped play rectangle, steps physics
 * and checks whether the list is empty. A win stores a lower move count, saves the data when a
 * storage device and a signed-in player exist, and swaps to a results screen. The Start button, a
 * lost pad or a lost window focus all swap to an instructions screen and back.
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

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.DebugView;
using FarseerPhysics.Factories;
using FarseerPhysics.Common;
using FarseerPhysics.Common.Decomposition;
using Microsoft.Xna.Framework.Storage;


using XNALibrary;


namespace Book_of_Biblets
{
    //This class inherits from (extends) Screen

    public class SoundsGreekToMeScreen : Screen
    {
        List<BrickBase> bricks;
        Bird bird;
        Sprite background = new Sprite("TowerofBabel//Game//background");
        Sprite paperBack = new Sprite("PaperBack");
        Sprite treeLeft = new Sprite("TowerofBabel//Game//palm tree");
        Sprite treeRight = new Sprite("TowerofBabel//Game//palm tree");
        Sprite clouds = new Sprite("TowerOfBabel//clouds for animation");
        Sprite reverseClouds = new Sprite("TowerOfBabel//clouds for animation");
        /// <summary>
        /// Counts the drops that DropEgg accepted; a lower count is a better result.
        /// </summary>
        int numMoves = 0;
        /// <summary>
        /// Lowest count so far. SwappedHandler replaces this start value with the saved record, and
        /// 10000 marks "no record yet", which Draw shows as dashes.
        /// </summary>
        int best = 1000000;
        bool gameWon = false;
        /// <summary>
        /// Stays false until the first A press. Until then Update skips bricks, physics, bird and
        /// clouds, so the tower stands still.
        /// </summary>
        bool gameStarted;
        Camera2D farCam = new Camera2D(new Vector2(640, 360), 1f, 0f);

        World world;

        RasterizerState scissorState;

        public SoundsGreekToMeScreen()
        {
            // Gravity points down the screen's y axis, in simulation units.
            world = new World(new Vector2(0, 3));
            Body floor = BodyFactory.CreateBody(world);
            // The floor is a 1280 by 135 pixel slab centred at (640, 645), so its top sits near y
            // 577, inside the clipped area that ends at y 646.
            Fixture floorFixture = FixtureFactory.AttachRectangle(ConvertUnits.ToSimUnits(1280), ConvertUnits.ToSimUnits(135), 1, Vector2.Zero, BodyFactory.CreateBody(world,
                ConvertUnits.ToSimUnits(new Vector2(640,645))));

            floorFixture.Restitution = .02f;
            floorFixture.Friction = 3f;
            floorFixture.Body.Mass = 1000f;


            // The left wall covers x 0 to 126 and y 71 to 643, just left of the clipped area that
            // starts at x 128.
            Vector2[] verts = { ConvertUnits.ToSimUnits( new Vector2(0, 71)), ConvertUnits.ToSimUnits(new Vector2(126, 71)),
                                  ConvertUnits.ToSimUnits(new Vector2(126, 643)), ConvertUnits.ToSimUnits(new Vector2(0,643))};
            Fixture leftWall = FixtureFactory.AttachPolygon(new Vertices(verts), 1, BodyFactory.CreateBody(world), "Wall");

            verts = new Vector2[] {ConvertUnits.ToSimUnits(new Vector2(126, 71)), ConvertUnits.ToSimUnits(new Vector2(235, 71)),
                                  ConvertUnits.ToSimUnits(new Vector2(233, 643)), ConvertUnits.ToSimUnits(new Vector2(126, 643))};
            // A second shape (x 126 to 235) on a body shifted 1025 pixels right forms the
            // right-hand wall, at about x 1151 to 1260.
            Fixture rightWall = FixtureFactory.AttachPolygon(new Vertices(verts), 1, BodyFactory.CreateBody(world, ConvertUnits.ToSimUnits(new Vector2(1025, 0))), "Wall");

            currentScreenState = ScreenState.TransitionOn;

            bird = new Bird(world);
            CreateTower();

            clouds.Position = new Vector2(640, 100);
            reverseClouds.Position = new Vector2(640, 100);
            reverseClouds.Effect = SpriteEffects.FlipHorizontally;


        }

        public override void Initialize()
        {

            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            base.Initialize();
        }

        public void CreateTower()
        {
            // Fifty bricks are placed 50 pixels apart across and 30 pixels apart down, in rows
            // from y 560 up to y 290. The four lowest rows are seven wide, the next two are five
            // wide and the top four are three wide, and eight of the bricks are WindowBrick.
            bricks = new List<BrickBase>();


            bricks.Add(new WindowBrick(world, new Vector2(790, 560)));
            bricks.Add(new BrickBase(world, new Vector2(740, 560)));
            bricks.Add(new BrickBase(world, new Vector2(690, 560)));
            bricks.Add(new WindowBrick(world, new Vector2(640, 560)));
            bricks.Add(new BrickBase(world, new Vector2(590, 560)));
            bricks.Add(new BrickBase(world, new Vector2(540, 560)));
            bricks.Add(new WindowBrick(world, new Vector2(490, 560)));

            bricks.Add(new BrickBase(world, new Vector2(790, 530)));
            bricks.Add(new BrickBase(world, new Vector2(740, 530)));
            bricks.Add(new BrickBase(world, new Vector2(690, 530)));
            bricks.Add(new BrickBase(world, new Vector2(640, 530)));
            bricks.Add(new BrickBase(world, new Vector2(590, 530)));
            bricks.Add(new WindowBrick(world, new Vector2(540, 530)));
            bricks.Add(new BrickBase(world, new Vector2(490, 530)));

            bricks.Add(new BrickBase(world, new Vector2(790, 500)));
            bricks.Add(new WindowBrick(world, new Vector2(740, 500)));
            bricks.Add(new BrickBase(world, new Vector2(690, 500)));
            bricks.Add(new BrickBase(world, new Vector2(640, 500)));
            bricks.Add(new BrickBase(world, new Vector2(590, 500)));
            bricks.Add(new BrickBase(world, new Vector2(540, 500)));
            bricks.Add(new BrickBase(world, new Vector2(490, 500)));

            bricks.Add(new BrickBase(world, new Vector2(790, 470)));
            bricks.Add(new BrickBase(world, new Vector2(740, 470)));
            bricks.Add(new BrickBase(world, new Vector2(690, 470)));
            bricks.Add(new BrickBase(world, new Vector2(640, 470)));
            bricks.Add(new WindowBrick(world, new Vector2(590, 470)));
            bricks.Add(new BrickBase(world, new Vector2(540, 470)));
            bricks.Add(new BrickBase(world, new Vector2(490, 470)));

            bricks.Add(new WindowBrick(world, new Vector2(740, 440)));
            bricks.Add(new BrickBase(world, new Vector2(690, 440)));
            bricks.Add(new BrickBase(world, new Vector2(640, 440)));
            bricks.Add(new BrickBase(world, new Vector2(590, 440)));
            bricks.Add(new BrickBase(world, new Vector2(540, 440)));

            bricks.Add(new BrickBase(world, new Vector2(740, 410)));
            bricks.Add(new BrickBase(world, new Vector2(690, 410)));
            bricks.Add(new WindowBrick(world, new Vector2(640, 410)));
            bricks.Add(new BrickBase(world, new Vector2(590, 410)));
            bricks.Add(new BrickBase(world, new Vector2(540, 410)));

            bricks.Add(new BrickBase(world, new Vector2(690, 380)));
            bricks.Add(new BrickBase(world, new Vector2(640, 380)));
            bricks.Add(new BrickBase(world, new Vector2(590, 380)));

            bricks.Add(new BrickBase(world, new Vector2(690, 350)));
            bricks.Add(new BrickBase(world, new Vector2(640, 350)));
            bricks.Add(new BrickBase(world, new Vector2(590, 350)));

            bricks.Add(new BrickBase(world, new Vector2(690, 320)));
            bricks.Add(new BrickBase(world, new Vector2(640, 320)));
            bricks.Add(new BrickBase(world, new Vector2(590, 320)));

            bricks.Add(new BrickBase(world, new Vector2(690, 290)));
            bricks.Add(new BrickBase(world, new Vector2(640, 290)));
            bricks.Add(new BrickBase(world, new Vector2(590, 290)));

            // Each brick's die event goes to BrickDies, which takes the brick out of the list that
            // Update, Draw and CheckWin read, so a dead brick is no longer updated, drawn or
            // counted.
            for (int i = 0; i < bricks.Count; i++)
            {
                bricks[i].die += new brick_die(BrickDies);
            }
        }

        public override void SwappedHandler()
        {
            // Before play has started, the A prompt is offered as "Go!!!"; after that, only the
            // pause prompt is shown.
            if (!gameStarted)
            {

                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Go!!!", new Vector2(0, 600), new Vector2(160, 600)),
            new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));
            }
            else
            {
                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));
            }

            // Arriving from the instructions screen is treated as a resume, so the song keeps
            // playing and best is not reloaded. Any other arrival restarts the song and reads the
            // saved record, where a stored 0 means there is none.
            if (fromScreen.myName != "TSiFInstruct")
            {
                GameManager.audio.PlaySong("GlowingShantaHearts");
                best = GameManager.data.TowerMoves;
                if (best == 0) best = 10000;
            }

            base.SwappedHandler();
        }

        void BrickDies(object sender)
        {
            // A sender that is not a BrickBase becomes null, and removing null finds nothing, so
            // the list is left unchanged.
            bricks.Remove(sender as BrickBase);

        }

        public override void LoadContent()
        {
            // Textures are loaded only for the bricks still in the list when this runs.
            for (int i = 0; i < bricks.Count; i++)
            {
                bricks[i].LoadContent(content);
            }

            background.LoadContent(content);
            background.Scale = new Vector2(.8f);

            paperBack.LoadContent(content);
            bird.LoadContent(content);

            treeLeft.LoadContent(content);
            // The two trees use different scales and the right one is mirrored, so the pair frame
            // the play area without looking identical.
            treeLeft.Scale = new Vector2(.57f);
            treeRight.LoadContent(content);
            treeRight.Scale = new Vector2(.777f);
            treeRight.Effect = SpriteEffects.FlipHorizontally;

            clouds.LoadContent(content);
            reverseClouds.LoadContent(content);

            base.LoadContent();
        }


        public override void HandleInput()
        {
            // Input is ignored whenever the screen is not in the active state, such as during a
            // transition.
            if (currentScreenState != ScreenState.Active)
                return;
            if (GameManager.input.KeyPressed(Keys.Back) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.Start))
            {
                GameManager.screens.SwapScreen(myName, "TSiFInstruct");
            }

            // The press that starts play does not return here. It falls through, and since gameWon
            // is false, the same press also reaches DropEgg below.
            if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && gameStarted == false)
            {
                gameStarted = true;
                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.start, "Pause/Instructions", new Vector2(0, 630), new Vector2(160, 630)));
            }


            if (!gameStarted) return;

            // After a win, A leaves for the next screen instead of dropping eggs, and
            // base.HandleInput is not called on that path.
            if ((GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A)) && gameWon)
            {
                GameManager.screens.SwapScreen(this.myName, "SecondChaps");
                GameManager.audio.PlaySong("Theme");
            }

            else
            {
                if (GameManager.input.KeyPressed(Keys.A) || GameManager.input.ButtonPressed(GameManager.player.Index, Buttons.A))
                {
                    // A move is counted only when DropEgg reports true, so presses it refuses add
                    // nothing to the score.
                    if (bird.DropEgg())
                        numMoves++;
                }
                
                base.HandleInput();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Input is polled from Update itself, before the interruption check and the base
            // update.
            HandleInput();

            GameInterrupted();

            base.Update(gameTime);

            if (!gameStarted) return;

            for (int i = 0; i < bricks.Count; i++)
            {
                bricks[i].Update(gameTime);

                Rectangle scissor = GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);
                // A brick is knocked out once its centre, truncated to whole pixels, leaves the
                // visible play area. That area spans x 128 to 1149 and y 72 to 646. CheckWin
                // counts a brick as gone only when it is no longer in the bricks list; Die takes it
                // out, so the next brick moves into slot i.
                if (!scissor.Contains(new Point((int)bricks[i].Position.X, (int)bricks[i].Position.Y)))
                    bricks[i--].Die();
            }

            // Elapsed time is converted to seconds and capped at one thirtieth of a second. A 50
            // ms frame therefore steps only 0.0333 s, which keeps a long stall from producing one
            // huge physics step.
            world.Step(Math.Min((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.001f, (1f / 30f)));
            farCam.UpdateCamera(gameTime);


            bird.Update(gameTime);

            ScrollClouds(gameTime);
            // Once CheckWin sets gameWon, this guard stops it from running again, so the record is
            // saved and the results screen requested only once.
            if (!gameWon)
                CheckWin();

        }

        void GameInterrupted()
        {
            // The swap is requested only from the active state, so it is not repeated while the
            // screen is transitioning away.
            if (currentScreenState == ScreenState.Active)
            {
                // A disconnected pad and an unfocused game window both pause the game by swapping
                // to the instructions screen.
                if (!GamePad.GetState(GameManager.player.Index).IsConnected)
                {
                    GameManager.screens.SwapScreen(myName, "TSiFInstruct");
                }
                if (!GameManager.game.IsActive)
                {
                    GameManager.screens.SwapScreen(myName, "TSiFInstruct");
                }
            }
        }

        void CheckWin()
        { 
            if (bricks.Count == 0)
            {
                // Fewer moves beat the record. Against the 10000 no-record value, any real count
                // wins; for example, 12 moves against 10000 sets best to 12.
                if (numMoves < best)
                {
                    GameManager.data.TowerMoves = numMoves;
                    best = numMoves;
                }

                gameWon = true;

                // Writing out the save needs both a chosen storage device and a signed-in player.
                // Otherwise the record stays in GameManager.data but is not saved here.
                if(GameManager.devices.HasSelectedStorageDevice() && GameManager.player.IsSignedIn(GameManager.player.Index))
                GameManager.devices.SaveGame(GameManager.data, "BOBCreation", GameManager.player.Gamertag(GameManager.player.Index));

                (GameManager.game as BOBGame).ChangeControls(new SlideInControl(SlideInControl.ButtonType.a, "Continue", new Vector2(0, 630), new Vector2(160, 630)));
                // The results screen receives this run's moves and the best count, followed by
                // three fixed values.
                GameManager.screens.SwapScreen(this.myName, "Stars2", numMoves, best, 9999, 20, 10);
            }
        }




     
        void ScrollClouds(GameTime gameTime)
        {
            // Both cloud layers move 10 pixels per second, one to the right and the mirrored one
            // to the left. After travelling 1022 pixels, the width of the clipped area, a layer
            // jumps back to x 640; at this speed that takes about 102 seconds.
            clouds.Position += new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
            if (clouds.Position.X > 640 + 1022) clouds.Position = new Vector2(640, 100);

            reverseClouds.Position -= new Vector2((float)gameTime.ElapsedGameTime.TotalSeconds * 10, 0);
            if (reverseClouds.Position.X < 640 - 1022) reverseClouds.Position = new Vector2(640, 100);
        }

        public override void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch)
        {
            // The scissor state and rectangle are set again before every draw, matching the play
            // rectangle that Update uses for culling.
            scissorState = new RasterizerState();
            scissorState.ScissorTestEnable = true;
            GameManager.graphics.GraphicsDevice.RasterizerState = scissorState;
            GameManager.graphics.GraphicsDevice.ScissorRectangle = new Rectangle(128, 72, 1022, 575);

            // The paper backdrop gets its own batch with default states, which do not enable
            // scissor testing, so it fills the whole screen around the play area.
            spriteBatch.Begin();
            paperBack.Draw(spriteBatch, new Vector2(640, 360), Color.White);
            spriteBatch.End();
            // Everything in this batch, including the score text, is clipped to the play
            // rectangle. Immediate mode draws in call order, so later items cover earlier ones:
            // background, then bricks, bird, trees and text.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, scissorState, null);

            background.Draw(spriteBatch, new Vector2(640, 360), Color.White);
            for (int i = 0; i < bricks.Count; i++)
            {
                bricks[i].Draw(spriteBatch);
            }
            bird.Draw(spriteBatch);
            treeLeft.Draw(spriteBatch, new Vector2(187, 498), Color.White);
            treeRight.Draw(spriteBatch, new Vector2(1085, 510), Color.White);
            GameManager.gameText["Trivia"].Draw("Your Score: " + numMoves.ToString(), new Vector2(950, 105), Color.White,0, Text.Justification.Right);
            // A best value of 10000 means there is no saved record, so dashes are shown instead of
            // a number.
            if (best != 10000)
                GameManager.gameText["Trivia"].Draw("Best Score: " + best.ToString(), new Vector2(950, 135), Color.White,0, Text.Justification.Right);
            else
                GameManager.gameText["Trivia"].Draw("Best Score: ---" , new Vector2(950, 135), Color.White, 0, Text.Justification.Right);

            spriteBatch.End();

            Matrix projection = farCam.FarseerProjection;
            Matrix view = farCam.FarseerView;

            base.Draw(spriteBatch, primBatch);

        }

    }
}
