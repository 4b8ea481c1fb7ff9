/*
 * An egg is a dynamic circle body launched by an impulse when it is created. Its first contact
 * with anything not tagged "Wall" starts the explosion: it plays the second animation and a sound.
 * It then pushes each fixture in a box around it away from its centre and tags it with the push
 * strength, which BrickBase reads as damage. When the animation's LoopNumber reads 0 after that,
 * Update raises eggExplodes and removes the body.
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
using XNALibrary.Particles;
using Microsoft.Xna.Framework.Input;

namespace Book_of_Biblets
{
    public class Egg
    {
        public event EggHandler eggExplodes;

        Sprite texture;
        Fixture hitBox;
        Vector2 position;
        World world;
        bool alive;

        public Egg(World world, Vector2 pos, Vector2 velocity)
        {
            texture = new Sprite("TowerOfBabel//Game//egg", 1, 7, 70, 90, 7, 40);
            
            alive = true;

            position = ConvertUnits.ToSimUnits(pos);
            texture.Play(0);
            texture.Scale = new Vector2(.5f);
            this.world = world;
            Body body = BodyFactory.CreateBody(world, position);
            hitBox = FixtureFactory.AttachCircle(ConvertUnits.ToSimUnits(20), 1, body);
            // BrickBase treats a contact with this tag as an instant kill.
            hitBox.UserData = "Egg";

            hitBox.Friction = 3;
            hitBox.Restitution = .05f;
            hitBox.Body.BodyType = BodyType.Dynamic;
            hitBox.Body.Mass = 1;

            hitBox.OnCollision += new OnCollisionEventHandler(OnCollision);

            hitBox.Body.ApplyLinearImpulse(ref velocity);
        }

        public bool OnCollision(Fixture a, Fixture b, Contact cont)
        {
            if ((a.UserData is string && (string)a.UserData == "Wall") || 
                 (b.UserData is string && (string)b.UserData == "Wall"))
            {
                // Returning false cancels wall contacts, so eggs pass through walls without
                // exploding.
                return false;
            }
            
            if (alive) //If hits anything else
            {
                alive = false;
                texture.Play(1);
                GameManager.audio.PlaySound("Long Blast");

                // The box spans 2 simulation units each way from the egg's last stored position.
                Vector2 lower = position - new Vector2(2, 2);
                Vector2 upper = position + new Vector2(2, 2);

                AABB aabb = new AABB(ref lower, ref upper);
                world.QueryAABB(delegate(Fixture fixture)
                    {
                        Vector2 v = fixture.Body.Position - position;

                        // A body exactly at the stored position has no direction to be pushed
                        // along, so it is skipped.
                        if (v != Vector2.Zero)
                        {
                            // Example: a body 1 unit to the right gets v = (3, 0) and a tag of 3,
                            // above BrickBase's 0.3 threshold. A body at (0.05, 0.05) gets a
                            // length of about 0.21, so it is pushed but its tag is below the
                            // threshold.
                            v *= 3;
                            fixture.Body.ApplyLinearImpulse(ref v);
                            // This replaces whatever tag the fixture already had, such as "Egg",
                            // except a wall's, so later eggs still pass through the walls.
                            if (!(fixture.UserData is string && (string)fixture.UserData == "Wall"))
                                fixture.UserData = v.Length();
                        }
                        return true;
                    }, ref aabb);

                return true;
            }
            return true;
        }

        public void LoadContent(ContentManager content)
        {
            texture.LoadContent(content);
        }

        public void Update(GameTime gameTime)
        {
            position = hitBox.Body.Position;

            texture.Update(gameTime);

            texture.Position = ConvertUnits.ToDisplayUnits(position);
            texture.Rotation = hitBox.Body.Rotation;

            // alive turns false only in OnCollision, so this waits for the explosion animation
            // started there.
            if (!alive && texture.LoopNumber == 0)
            {
                eggExplodes();
                world.RemoveBody(hitBox.Body);
            }
        }

        public void Draw(SpriteBatch batch)
        {
            texture.Draw(batch);
        }
    }
}
