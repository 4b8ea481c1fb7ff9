// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Factories
{
    /// <summary>
    /// Creates bodies in a world; a new body is static.
    /// </summary>
    public static class BodyFactory
    {
        public static Body CreateBody(World world)
        {
            return new Body(world, Vector2.Zero);
        }

        public static Body CreateBody(World world, Vector2 position)
        {
            return new Body(world, position);
        }
    }

    /// <summary>
    /// Attaches shapes to bodies, in body coordinates and simulation units; the body's mass is
    /// recomputed from density and area.
    /// </summary>
    public static class FixtureFactory
    {
        public static Fixture AttachCircle(float radius, float density, Body body)
        {
            return new Fixture(body, new Shape(Vector2.Zero, radius), density);
        }

        /// <summary>
        /// Width and height are full sizes, centred on the body origin plus offset.
        /// </summary>
        public static Fixture AttachRectangle(float width, float height, float density, Vector2 offset, Body body)
        {
            Vector2 half = new Vector2(width, height) / 2;
            Vector2[] corners = { offset - half, offset + new Vector2(half.X, -half.Y), offset + half, offset + new Vector2(-half.X, half.Y) };
            return new Fixture(body, new Shape(corners), density);
        }

        public static Fixture AttachPolygon(Vertices vertices, float density, Body body)
        {
            return new Fixture(body, new Shape(vertices), density);
        }

        public static Fixture AttachPolygon(Vertices vertices, float density, Body body, object userData)
        {
            Fixture fixture = AttachPolygon(vertices, density, body);
            fixture.UserData = userData;
            return fixture;
        }
    }
}
