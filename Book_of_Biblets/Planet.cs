/*
 * Wraps a sprite around a dynamic Farseer circle with a 12-pixel radius. It spawns at pixel (895,
 * 50), moving left at 50 pixels per second with a torque applied, and starts disabled. The Active
 * property switches both the draw flag and Body.Enabled, so an inactive planet neither simulates
 * nor draws. Update copies the body's position and rotation onto the sprite, and Reset returns it
 * to the spawn point, inactive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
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
    public class Planet
    {
        #region Variables
        XNALibrary.Sprite texture;
        Fixture planet;
        bool active;
        #endregion
        #region Properties
        public bool Active
        {
            get { return active; }
            // The setter keeps the draw flag and Body.Enabled in step; Reset goes through it too.
            set { active = value; planet.Body.Enabled = value; }
        }
        public Vector2 Position
        {
            // Returned in simulation units, not pixels; convert it with
            // ConvertUnits.ToDisplayUnits, as Update does.
            get { return planet.Body.Position; }
        }
        #endregion

        public Planet(string textureName, World world)
        {
            texture = new XNALibrary.Sprite(textureName);
            texture.Scale = new Vector2(.8f);
            Body body = BodyFactory.CreateBody(world, ConvertUnits.ToSimUnits(new Vector2(895f, 50f)));
            planet = FixtureFactory.AttachCircle(ConvertUnits.ToSimUnits(12), 1.0f, body);
            planet.UserData = "Planet";

            planet.Body.BodyType = BodyType.Dynamic;
            planet.Body.Friction = .2f;
            // Sleeping is disabled, so the body is never put to sleep while enabled.
            planet.Body.SleepingAllowed = false;
            planet.Body.Mass = 2f;
            // Torque is applied only here. Reset restores position and linear velocity but leaves
            // rotation and angular velocity as they were.
            planet.Body.ApplyTorque(-300f);
            planet.Body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(-50f, 0f));
            // Created disabled, so it takes no part in the world until Active is set true.
            planet.Body.Enabled = false;
        }

        public void LoadContent(ContentManager content)
        {
            texture.LoadContent(content);
        }
        public void Update(GameTime gameTime)
        { 
            // Body positions are in simulation units, so they are converted to pixels before
            // drawing.
            texture.Position = ConvertUnits.ToDisplayUnits(planet.Body.Position);
            texture.Rotation = planet.Body.Rotation;
        }
        public void Reset()
        {
            planet.Body.Position = ConvertUnits.ToSimUnits(new Vector2(895f, 50f));
            planet.Body.LinearVelocity = ConvertUnits.ToSimUnits(new Vector2(-50f, 0f));
            Active = false;
        }

        public void Draw(SpriteBatch batch)
        {
            // Reads the field directly; an inactive planet is skipped.
            if (active)
                texture.Draw(batch);
        }
    }
}
