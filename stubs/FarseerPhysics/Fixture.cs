// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Called once when a contact begins to touch, with the subscribed fixture first. Returning
    /// false skips the contact's response for this step, and the call is repeated on the next
    /// step while the two still touch.
    /// </summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    /// <summary>
    /// One shape attached to a body, with its surface properties and tag.
    /// </summary>
    public class Fixture
    {
        #region Variables
        public OnCollisionEventHandler OnCollision;
        internal Shape shape;
        internal float density;
        // World-space copy of the shape, refreshed by Synchronize.
        internal Vector2 center;
        internal Vector2[] vertices, normals;
        internal AABB aabb;
        #endregion

        internal Fixture(Body body, Shape shape, float density)
        {
            Body = body;
            this.shape = shape;
            this.density = density;
            Friction = 0.2f;
            if (shape.Vertices != null)
            {
                vertices = new Vector2[shape.Vertices.Length];
                normals = new Vector2[shape.Vertices.Length];
            }
            body.fixtures.Add(this);
            body.ResetMassData();
        }

        #region Properties
        public Body Body { get; private set; }

        public object UserData { get; set; }

        public float Friction { get; set; }

        public float Restitution { get; set; }
        #endregion

        /// <summary>
        /// Moves the world-space copy of the shape and its box to the body's current place.
        /// </summary>
        internal void Synchronize()
        {
            Matrix rot = Matrix.CreateRotationZ(Body.Rotation);
            if (vertices == null)
            {
                center = Body.Position + Vector2.TransformNormal(shape.Center, rot);
                Vector2 r = new Vector2(shape.Radius);
                aabb = new AABB { LowerBound = center - r, UpperBound = center + r };
                return;
            }
            Vector2 min = new Vector2(float.MaxValue), max = new Vector2(float.MinValue);
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i] = Body.Position + Vector2.TransformNormal(shape.Vertices[i], rot);
                normals[i] = Vector2.TransformNormal(shape.Normals[i], rot);
                min = Vector2.Min(min, vertices[i]);
                max = Vector2.Max(max, vertices[i]);
            }
            aabb = new AABB { LowerBound = min, UpperBound = max };
        }
    }
}
