/*
 * Drives a Farseer body for the angel, steered by keyboard or gamepad impulses, with a ladder mode
 * that bypasses physics. pos, kept in simulation units, is shared state: it is copied from the
 * body while the angel moves freely. While climbing or fading, the code moves pos by hand and
 * writes it to the body. Collisions with walls and planets change grounded, hasControl and the
 * current sprite, and HandleInput reads those flags. Update starts a fade when the angel reaches
 * the top-right area, falls too low or is hit. It returns false once the fade ends, with starWon
 * telling which case it was.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

namespace Book_of_Biblets
{
    public class Character
    {
        /// <summary>
        /// texture is the sprite being drawn. Collisions, input and ladder code reassign it to
        /// walk, jump or climb, so it starts as its own instance but later refers to one of those
        /// three.
        /// </summary>
        Sprite texture = new Sprite("JacobsLadder//Game//angel walk", 1, 12, 250, 750, 12, 0.0f);
        Sprite jump = new Sprite("JacobsLadder//Game//angel jumping", 3, 8, 340, 683, 24, 10.0f);
        Sprite walk = new Sprite("JacobsLadder//Game//angel walk", 1, 12, 250, 750, 12, 0.0f);
        Sprite climb = new Sprite("JacobsLadder//Game//angel climbing", 1, 9, 315, 750, 9, 10.0f);

        /// <summary>
        /// The body behind this fixture supplies the position except while on a ladder or fading.
        /// </summary>
        Fixture angelFixture;
        Vector2 pos;
        bool grounded = true;

        /// <summary>
        /// True means facing left, drawn unflipped; false means facing right, drawn flipped
        /// horizontally.
        /// </summary>
        bool leftOrRight = true;
        bool onLadder = false;
        /// <summary>
        /// These are in display pixels, set by LadderCollide. HandleInput pins X to ladderX and
        /// clamps Y between yMin and yMax while climbing.
        /// </summary>
        float ladderX, yMin, yMax;

        public bool hasControl = false;

        /// <summary>
        /// Ladder trigger areas in display pixels; Draw(PrimitiveBatch) also outlines them in
        /// orange.
        /// </summary>
        Rectangle ladder1 = new Rectangle(269, 449, 40, 90),
                  ladder2 = new Rectangle(269, 229, 40, 90),
                  ladder3 = new Rectangle(977, 336, 35, 90);

        /// <summary>
        /// Setting hitByPlanet or ascend makes Update fade the angel out.
        /// </summary>
        public bool hitByPlanet = false;
        public bool ascend = false;
        float alpha = 1.0f;

        public Character(World world, Vector2 pos)
        {
            this.pos = ConvertUnits.ToSimUnits(pos);
            // A 20 by 50 pixel box, converted to simulation units, with density 1, centred on a
            // new body at pos.
            angelFixture = FixtureFactory.AttachRectangle(ConvertUnits.ToSimUnits(20), ConvertUnits.ToSimUnits(50), 1.0f, Vector2.Zero, 
                                                          BodyFactory.CreateBody(world, this.pos));
            angelFixture.Body.BodyType = BodyType.Dynamic;
            angelFixture.Body.Friction = 0.777f;
            angelFixture.Body.SleepingAllowed = false;
            // Mass is set directly after the fixture is attached, so it overrides the mass derived
            // from density. FixedRotation keeps the angel upright.
            angelFixture.Body.Mass = 2;
            angelFixture.Body.OnCollision += new OnCollisionEventHandler(Angel_OnCollision);
            angelFixture.Body.FixedRotation = true;
            texture.Scale = new Vector2(0.12f, 0.0777f);
            texture.CurrFrame = 1;
        }

        bool Angel_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Touching a planet removes control and swaps to the climb sprite; Update then fades
            // the angel out.
            if (fixtureA.UserData == "Planet" || fixtureB.UserData == "Planet")
            {
                hitByPlanet = true;
                hasControl = false;
                texture = climb; 
            }

            if (fixtureA.UserData == "Wall" || fixtureB.UserData == "Wall")
            {
                FarseerPhysics.Common.FixedArray2<Vector2> points;

                Vector2 normal;
                contact.GetWorldManifold(out normal, out points);

                // Jumps push with negative Y, so a positive-Y normal points down the screen. Only
                // such a contact resets the sprite to walk and sets grounded; other wall contacts
                // leave grounded unchanged.
                if (normal.Y > 0)
                {
                    texture = walk;
                    texture.Scale = new Vector2(0.12f, 0.0777f);
                    grounded = normal.Y > 0;
                }
            }

            // Returning true keeps every contact active in the simulation.
            return true;
        }

        public void LoadContent(ContentManager content)
        {
            texture.LoadContent(content);
            jump.LoadContent(content);
            walk.LoadContent(content);
            climb.LoadContent(content);
        }

        public void HandleInput()
        {
            if (hasControl)
            {
                // Pressing up, or pushing the stick past -0.3, tests the ladder areas;
                // LadderCollide may switch on ladder mode.
                if ((GameManager.input.KeyPressed(Keys.Up) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadUp)) && !onLadder ||
                    GameManager.input.ThumbStickPositionY(GameManager.player.Index, false) < -0.3f)
                    LadderCollide();

                if (onLadder)
                {
                    // FPS 0 freezes the climb animation unless up or down is held below.
                    texture.FPS = 0;

                    if (GameManager.input.IsHoldingKey(Keys.Up) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadUp) || 
                        GameManager.input.ThumbStickPositionY(GameManager.player.Index, false) < -0.5f)
                    {
                        // Each call moves one pixel, converted to simulation units; holding up and
                        // down together cancels out.
                        pos -= ConvertUnits.ToSimUnits(new Vector2(0, 1));
                        texture.FPS = 10;
                    }

                    if (GameManager.input.IsHoldingKey(Keys.Down) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadDown) || 
                        GameManager.input.ThumbStickPositionY(GameManager.player.Index, false) > 0.5f)
                    {
                        pos += ConvertUnits.ToSimUnits(new Vector2(0, 1));
                        texture.FPS = 10;
                    }

                    // Snapping X and clamping Y keep the angel on the ladder. For example, on
                    // ladder1 pos stays at x 289, between y 449 and y 539 in pixels.
                    pos.X = ConvertUnits.ToSimUnits(ladderX);

                    if (pos.Y > ConvertUnits.ToSimUnits(yMax))
                        pos.Y = ConvertUnits.ToSimUnits(yMax);
                    if(pos.Y < ConvertUnits.ToSimUnits(yMin))
                        pos.Y = ConvertUnits.ToSimUnits(yMin);

                    Vector2 displayPos = ConvertUnits.ToDisplayUnits(pos);

                    if (GameManager.input.IsHoldingKey(Keys.Left) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadLeft) || 
                        GameManager.input.ThumbStickPositionX(GameManager.player.Index, false) < -0.5f)
                    {
                        onLadder = false;
                        texture = walk;
                        // Leaving within 10 pixels of the top hops off with an up-and-sideways
                        // impulse; anywhere else the angel just drops back under physics. For
                        // example, with yMin 229 and a display Y of 235, the gap is 6, so it hops.
                        if(Math.Abs(displayPos.Y - yMin) < 10)
                        {
                            texture.Effect = SpriteEffects.None;
                            angelFixture.Body.LinearVelocity = Vector2.Zero;
                            angelFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(new Vector2(-300, -300)));
                            leftOrRight = true;
                        }
                    }

                    if (GameManager.input.IsHoldingKey(Keys.Right) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadRight) || 
                        GameManager.input.ThumbStickPositionX(GameManager.player.Index, false) > 0.5f)
                    {
                        onLadder = false;
                        texture = walk;
                        if (Math.Abs(displayPos.Y - yMin) < 10)
                        {
                            texture.Effect = SpriteEffects.FlipHorizontally;
                            angelFixture.Body.LinearVelocity = Vector2.Zero;
                            angelFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(new Vector2(300, -300)));
                            leftOrRight = false;
                        }
                    }
                }
                else
                {
                    if (GameManager.input.IsHoldingKey(Keys.Left) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadLeft) || 
                        GameManager.input.ThumbStickPositionX(GameManager.player.Index, false) < -0.5f)
                    {
                        // The impulse is applied on every call while the input is held; the clamp
                        // below caps the resulting speed.
                        angelFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(new Vector2(-150, 0)));
                        texture.FPS = 10;
                        leftOrRight = true;
                    }
                    else if (GameManager.input.IsHoldingKey(Keys.Right) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.DPadRight) || 
                             GameManager.input.ThumbStickPositionX(GameManager.player.Index, false) > 0.5f)
                    {
                        angelFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(new Vector2(150, 0)));
                        texture.FPS = 10;
                        leftOrRight = false;
                    }
                    else if (grounded)
                    {
                        // With no horizontal input on the ground, X velocity is zeroed so the
                        // angel stops at once and shows standing frame 1.
                        texture = walk;
                        angelFixture.Body.LinearVelocity = new Vector2(0, angelFixture.Body.LinearVelocity.Y);
                        texture.CurrFrame = 1;
                    }

                    // A jump needs grounded. Clearing grounded makes the next jump wait for a wall
                    // contact that sets it again.
                    if ((GameManager.input.IsHoldingKey(Keys.A) || GameManager.input.IsButtonDown(GameManager.player.Index, Buttons.A)) && grounded)
                    {
                        angelFixture.Body.ApplyLinearImpulse(ConvertUnits.ToSimUnits(new Vector2(0, -300)));
                        texture = jump;
                        texture.FPS = 10;
                        texture.Scale = new Vector2(0.12f, 0.0777f);
                        grounded = false;
                    }

                    if (leftOrRight)
                        texture.Effect = SpriteEffects.None;
                    else
                        texture.Effect = SpriteEffects.FlipHorizontally;

                    // Caps X speed at 150 either way and Y between -300 and 800, all given in
                    // display units and converted, so falling may be faster than rising.
                    angelFixture.Body.LinearVelocity = Vector2.Clamp(angelFixture.Body.LinearVelocity, ConvertUnits.ToSimUnits(new Vector2(-150, -300)),
                                                                     ConvertUnits.ToSimUnits(new Vector2(150, 800)));

                }
            }
        }

        /// <summary>
        /// The angel's pixel position is tested against each ladder rectangle; a later match
        /// overwrites the ladderX, yMin and yMax of an earlier one.
        /// </summary>
        void LadderCollide()
        {
            // The position is converted to whole pixels so it can be tested against the integer
            // ladder rectangles.
            Point pixel = new Point((int)ConvertUnits.ToDisplayUnits(pos.X), (int)ConvertUnits.ToDisplayUnits(pos.Y));

            if (ladder1.Contains(pixel))
            {
                onLadder = true;

                ladderX = 289;
                yMin = 449;
                yMax = 539;

                texture = climb;
                texture.Scale = new Vector2(0.12f, 0.0777f);
            }

            if (ladder2.Contains(pixel))
            {
                onLadder = true;

                ladderX = 286;
                yMin = 229;
                yMax = 294;

                texture = climb;
                texture.Scale = new Vector2(0.12f, 0.0777f);
            }

            if (ladder3.Contains(pixel))
            {
                onLadder = true;

                ladderX = 993;
                yMin = 339;
                yMax = 398;

                texture = climb;
                texture.Scale = new Vector2(0.12f, 0.0777f);
            }
        }

        public bool Update(GameTime gameTime, out bool starWon)
        {
            // These thresholds are in simulation units. Reaching this top-right area without a
            // planet hit starts the ascent.
            if (pos.Y < 2 && pos.X > 6.4 && !hitByPlanet)
            {
                ascend = true;
                texture = climb;
            }

            // Falling below Y 7 is handled like a planet hit.
            if (pos.Y > 7)
            {
                hitByPlanet = true;
                texture = climb; 
                hasControl = false;
            }

            if (hitByPlanet || ascend)
            {
                // Alpha drops 0.01 per call, so the fade lasts about 100 calls while the angel
                // drifts upward 0.01 units each time.
                alpha -= 0.01f;
                alpha = MathHelper.Clamp(alpha, 0, 1);
                pos -= new Vector2(0, 0.01f);

                if (alpha <= 0)
                {
                    // Once faded, the body is disabled and false is returned. starWon is true only
                    // if the fade came from the ascent.
                    angelFixture.Body.Enabled = false;
                    hasControl = false;
                    if (ascend)
                        starWon = true;
                    else
                        starWon = false;

                    return false;
                }
            }

            // Physics owns the position during free movement; otherwise pos is forced onto the
            // body.
            if(!onLadder && !hitByPlanet && !ascend)
                pos = angelFixture.Body.Position;
            else
                angelFixture.Body.Position = pos;

            texture.Update(gameTime);

            starWon = false;
            return true;
        }

        public void Draw(SpriteBatch batch)
        {
            texture.Scale = new Vector2(0.12f, 0.0777f);
            // The sprite is drawn 5 pixels above the body position and dimmed by the fade alpha.
            texture.Draw(batch, ConvertUnits.ToDisplayUnits(pos - ConvertUnits.ToSimUnits(new Vector2(0, 5))), Color.White * alpha);
        }

        public void Draw(PrimitiveBatch batch)
        {
            Rectangle2D.Draw(batch, ladder1, Color.Orange);
            Rectangle2D.Draw(batch, ladder2, Color.Orange);
            Rectangle2D.Draw(batch, ladder3, Color.Orange);
        }
    }
}
