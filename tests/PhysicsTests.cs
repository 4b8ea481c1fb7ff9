using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// Contact rules of the Farseer stand-in in stubs/FarseerPhysics, the ones the two physics
    /// mini-games rely on.
    /// </summary>
    public class PhysicsTests
    {
        const float dt = 1 / 60f;

        /// <summary>
        /// A static platform 4 wide whose top is at y = 2, tagged "Wall".
        /// </summary>
        static Fixture Platform(World world)
        {
            Fixture platform = FixtureFactory.AttachRectangle(4, 0.5f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(0, 2.25f)));
            platform.UserData = "Wall";
            return platform;
        }

        /// <summary>
        /// Built like the angel in Jacob's Ladder: 0.2 by 0.5, Mass = 2, then FixedRotation.
        /// </summary>
        static Fixture Angel(World world, Vector2 position)
        {
            Fixture angel = FixtureFactory.AttachRectangle(0.2f, 0.5f, 1, Vector2.Zero, BodyFactory.CreateBody(world, position));
            angel.Body.BodyType = BodyType.Dynamic;
            angel.Body.Mass = 2;
            angel.Body.FixedRotation = true;
            return angel;
        }

        static void Run(World world, float seconds)
        {
            for (float t = 0; t < seconds; t += dt)
                world.Step(dt);
        }

        [Fact]
        public void DynamicBoxFallsAndRestsOnPlatform()
        {
            World world = new World(new Vector2(0, 7));
            Platform(world);
            Fixture angel = Angel(world, new Vector2(0.5f, 0));
            Assert.Equal(0.1f, angel.Body.Mass, 4);

            Run(world, 2);

            Assert.InRange(angel.Body.Position.Y + 0.25f, 1.99f, 2.01f);
            Assert.InRange(angel.Body.LinearVelocity.Length(), 0, 0.01f);
            Assert.Equal(0.5f, angel.Body.Position.X, 3);
        }

        [Fact]
        public void CircleRollsDownSlope()
        {
            World world = new World(new Vector2(0, 7));
            Vector2[] slope = { new Vector2(0, 1), new Vector2(4, 2), new Vector2(4, 2.2f), new Vector2(0, 1.2f) };
            FixtureFactory.AttachPolygon(new Vertices(slope), 1, BodyFactory.CreateBody(world));
            Body planet = BodyFactory.CreateBody(world, new Vector2(0.5f, 0.8f));
            FixtureFactory.AttachCircle(0.12f, 1, planet);
            planet.BodyType = BodyType.Dynamic;
            planet.Mass = 2;

            Run(world, 1);

            float surfaceY = 1 + planet.Position.X / 4;
            Assert.True(planet.Position.X > 1.2f, "rolled down the slope");
            Assert.InRange(surfaceY - planet.Position.Y, 0.1f, 0.14f);
            Assert.True(planet.Rotation > 1, "turned while rolling");
        }

        [Fact]
        public void OnCollisionFiresOnceWhenContactBeginsWithSubscriberFirst()
        {
            World world = new World(new Vector2(0, 7));
            Fixture platform = Platform(world);
            Fixture angel = Angel(world, new Vector2(0, 1));
            List<Vector2> angelNormals = new List<Vector2>(), platformNormals = new List<Vector2>();
            angel.Body.OnCollision += (a, b, contact) =>
            {
                Assert.Same(angel, a);
                Assert.Same("Wall", b.UserData);
                Vector2 normal;
                FixedArray2<Vector2> points;
                contact.GetWorldManifold(out normal, out points);
                angelNormals.Add(normal);
                return true;
            };
            platform.OnCollision += (a, b, contact) =>
            {
                Assert.Same(platform, a);
                Assert.Same(angel, b);
                Vector2 normal;
                FixedArray2<Vector2> points;
                contact.GetWorldManifold(out normal, out points);
                platformNormals.Add(normal);
                return true;
            };

            Run(world, 2);

            Assert.Single(angelNormals);
            Assert.True(angelNormals[0].Y > 0.99f, "normal from the angel down to the platform");
            Assert.Single(platformNormals);
            Assert.True(platformNormals[0].Y < -0.99f, "normal from the platform up to the angel");
        }

        [Fact]
        public void ReturningFalseLetsBodiesPassThrough()
        {
            World world = new World(new Vector2(0, 3));
            Platform(world);
            Body egg = BodyFactory.CreateBody(world, new Vector2(0, 1));
            Fixture eggFixture = FixtureFactory.AttachCircle(0.2f, 1, egg);
            egg.BodyType = BodyType.Dynamic;
            int calls = 0;
            eggFixture.OnCollision += (a, b, contact) => { calls++; return false; };

            Run(world, 2);

            Assert.True(calls > 0);
            Assert.True(egg.Position.Y > 2.7f, "fell through the platform");
        }

        [Fact]
        public void DisposeInsideHandlerIsSafe()
        {
            World world = new World(new Vector2(0, 7));
            Platform(world);
            Fixture doomed = Angel(world, new Vector2(-1, 1));
            Fixture survivor = Angel(world, new Vector2(1, 1));
            doomed.Body.OnCollision += (a, b, contact) => { a.Body.Dispose(); return true; };

            Run(world, 1);
            Vector2 parked = doomed.Body.Position;
            Run(world, 1);

            Assert.Equal(parked, doomed.Body.Position);
            Assert.InRange(survivor.Body.Position.Y + 0.25f, 1.99f, 2.01f);
            List<Fixture> found = new List<Fixture>();
            AABB everywhere = new AABB(ref parked, ref parked);
            everywhere.LowerBound -= new Vector2(10);
            everywhere.UpperBound += new Vector2(10);
            world.QueryAABB(f => { found.Add(f); return true; }, ref everywhere);
            Assert.DoesNotContain(doomed, found);
            Assert.Contains(survivor, found);
        }

        [Fact]
        public void QueryAABBFindsOverlappingFixtures()
        {
            World world = new World(Vector2.Zero);
            Fixture near = FixtureFactory.AttachCircle(0.2f, 1, BodyFactory.CreateBody(world, new Vector2(1, 1)));
            Fixture edge = FixtureFactory.AttachRectangle(0.5f, 0.3f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(3.1f, 1)));
            Fixture far = FixtureFactory.AttachCircle(0.2f, 1, BodyFactory.CreateBody(world, new Vector2(6, 1)));
            Fixture disabled = FixtureFactory.AttachCircle(0.2f, 1, BodyFactory.CreateBody(world, new Vector2(1.5f, 1)));
            disabled.Body.Enabled = false;
            Vector2 lower = new Vector2(-1, -1), upper = new Vector2(3, 3);
            AABB box = new AABB(ref lower, ref upper);

            List<Fixture> found = new List<Fixture>();
            world.QueryAABB(f => { found.Add(f); return true; }, ref box);
            int calls = 0;
            world.QueryAABB(f => ++calls < 1, ref box);

            Assert.Equal(new[] { near, edge }, found);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void KinematicBodyMovesOnlyByItsVelocityAndPushesDynamicOnes()
        {
            World world = new World(new Vector2(0, 7));
            Fixture pusher = FixtureFactory.AttachRectangle(0.5f, 0.5f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(0, 0)));
            pusher.Body.BodyType = BodyType.Kinematic;
            pusher.Body.ApplyLinearImpulse(new Vector2(0, 5));
            pusher.Body.LinearVelocity = new Vector2(1, 0);
            Fixture box = FixtureFactory.AttachRectangle(0.2f, 0.2f, 1, Vector2.Zero, BodyFactory.CreateBody(world, new Vector2(0.5f, 0)));
            box.Body.BodyType = BodyType.Dynamic;

            Run(world, 0.25f);

            Assert.Equal(new Vector2(1, 0), pusher.Body.LinearVelocity);
            Assert.Equal(0, pusher.Body.Position.Y, 4);
            Assert.True(box.Body.Position.X > pusher.Body.Position.X + 0.34f, "pushed ahead of the kinematic body");
        }
    }
}
