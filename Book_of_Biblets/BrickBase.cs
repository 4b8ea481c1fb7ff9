/*
 * A brick takes damage only through its collision handler, which reads the UserData of both
 * fixtures in the contact. An "Egg" tag destroys the brick at once. A float of at least 0.3, which
 * Egg's explosion writes as the push strength, costs one of its 2 health points. Destruction
 * raises die and disposes the body, and WindowBrick reuses all of this with another sprite and
 * bouncier material.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Collision;

using XNALibrary;

namespace Book_of_Biblets
{
    /// <summary>
    /// Brick made of a dynamic Farseer body, one 50x30 display-pixel rectangle fixture, and a
    /// two-frame sprite whose frame shows the damage taken.
    /// </summary>
    public class BrickBase
    {
        /// <summary>
        /// Raised on destruction in the collision handler and by Die; Die raises it without
        /// touching the body.
        /// </summary>
        public event brick_die die;
                
        public Vector2 Position
        {
            get { return ConvertUnits.ToDisplayUnits(position); }
        }

        /// <summary>
        /// Held in simulation units and refreshed from the body in Update; Position converts it
        /// back to display pixels.
        /// </summary>
        Vector2 position;
        protected XNALibrary.Sprite texture;
        protected Fixture hitBox;
        bool alive = true;
        int health = 2;

        public BrickBase(World world, Vector2 position)
        {
            texture = new XNALibrary.Sprite("TowerOfBabel//Game//brick", 1, 2, 56, 36, 2, 0);
            this.position = ConvertUnits.ToSimUnits(position);
            Body body = BodyFactory.CreateBody(world, this.position);
            hitBox = FixtureFactory.AttachRectangle(ConvertUnits.ToSimUnits(50), ConvertUnits.ToSimUnits(30), 1, Vector2.Zero, body);

            hitBox.Friction = 500;
            hitBox.Restitution = .05f;
            hitBox.Body.BodyType = BodyType.Dynamic;
            hitBox.Body.Mass = 1;
            hitBox.Body.OnCollision += new OnCollisionEventHandler(Body_OnCollision);
        }

        bool Body_OnCollision(Fixture a, Fixture b, Contact contact)
        {
            if (alive)
            {
                if ((a.UserData is string && (string)a.UserData == "Egg") ||
                    (b.UserData is string && (string)b.UserData == "Egg"))
                {
                    die(this);
                    hitBox.Body.Dispose();
                    alive = false;
                    return true;
                }

                if ((a.UserData is float && (float)a.UserData >= .3f) ||
                    (b.UserData is float && (float)b.UserData >= .3f))
                {
                    GameManager.audio.PlaySound("Rock Thud");

                    // Writes a boxed int 0, which fails the float test above, so the same
                    // explosion tag cannot count again; the other fixture's tag is cleared too.
                    a.UserData = 0;
                    b.UserData = 0;

                    if (health == 1)
                    {
                        die(this);
                        hitBox.Body.Dispose();
                        alive = false;
                    }
                    else
                    {
                        health--;
                        texture.CurrFrame += 1;
                    }
                }
            }

            // Returning true lets Farseer keep the contact in every case, including after the
            // brick has died.
            return true;
        }

        public void LoadContent(ContentManager content)
        {
            texture.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            // The sprite takes the position stored by the previous Update, before position is
            // refreshed from the body below.
            texture.Position = ConvertUnits.ToDisplayUnits(position);
            texture.Rotation = hitBox.Body.Rotation;

            texture.Update(gameTime);
            position = hitBox.Body.Position;
        }

        public void Draw(SpriteBatch batch)
        {
            texture.Draw(batch);
        }

        public void Die()
        {
            die(this);
        }
    }

    public class WindowBrick : BrickBase
    {
        /// <summary>
        /// The base constructor has already built the body and the default sprite. This swaps the
        /// sprite and raises restitution from 0.05 to 0.85.
        /// </summary>
        public WindowBrick(World world, Vector2 position) : base(world, position)
        {
                        
            texture = new XNALibrary.Sprite("TowerOfBabel//Game//brick with arch", 1, 2, 56, 36, 2, 0);

            hitBox.Friction = 100;
            hitBox.Restitution = .85f;
            hitBox.Body.BodyType = BodyType.Dynamic;
            hitBox.Body.Mass = 1;

        }
    }
}
