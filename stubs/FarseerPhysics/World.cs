// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Holds the bodies and advances them: gravity and forces, contacts found by testing every
    /// pair, a sequential-impulse solver with friction, restitution and position correction.
    /// </summary>
    public class World
    {
        #region Variables
        const int velocityIterations = 20;
        internal List<Body> bodies = new List<Body>();
        Vector2 gravity;
        Dictionary<(Fixture, Fixture), Contact> contacts = new Dictionary<(Fixture, Fixture), Contact>();
        List<Body> removeAfterStep = new List<Body>();
        bool stepping;
        float lastDt;
        #endregion

        public World(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        #region Methods
        /// <summary>
        /// Advances the world by dt seconds. Contacts are found first, and each one that begins
        /// touching calls its fixtures' OnCollision handlers.
        /// </summary>
        public void Step(float dt)
        {
            stepping = true;
            List<Fixture> fixtures = EnabledFixtures();
            Dictionary<(Fixture, Fixture), Contact> touching = new Dictionary<(Fixture, Fixture), Contact>();
            for (int i = 0; i < fixtures.Count; i++)
            {
                for (int j = i + 1; j < fixtures.Count; j++)
                {
                    Fixture a = fixtures[i], b = fixtures[j];
                    if (a.Body == b.Body || (a.Body.BodyType != BodyType.Dynamic && b.Body.BodyType != BodyType.Dynamic) ||
                        !a.aabb.Overlaps(ref b.aabb, Contact.Skin))
                        continue;
                    Contact c;
                    if (!contacts.TryGetValue((a, b), out c))
                        c = new Contact(a, b);
                    if (!c.Evaluate())
                        continue;
                    if (!c.touching && !c.BeginTouch())
                        continue;
                    c.touching = true;
                    touching[(a, b)] = c;
                }
            }
            contacts = touching;

            if (dt > 0)
            {
                foreach (Body b in bodies)
                {
                    if (!b.Enabled || b.BodyType != BodyType.Dynamic)
                        continue;
                    b.linearVelocity += dt * (gravity + b.invMass * b.force);
                    b.angularVelocity += dt * b.invI * b.torque;
                }
                foreach (Contact c in contacts.Values)
                    c.PreStep(1 / dt);
                foreach (Contact c in contacts.Values)
                    c.WarmStart(lastDt > 0 ? dt / lastDt : 1);
                for (int i = 0; i < velocityIterations; i++)
                    foreach (Contact c in contacts.Values)
                        c.Solve(i % 2 == 1);
                foreach (Body b in bodies)
                {
                    if (!b.Enabled || b.BodyType == BodyType.Static)
                        continue;
                    b.Position += dt * b.linearVelocity;
                    b.Rotation += dt * b.angularVelocity;
                }
                lastDt = dt;
            }

            foreach (Body b in bodies)
            {
                b.force = Vector2.Zero;
                b.torque = 0;
            }
            stepping = false;
            foreach (Body b in removeAfterStep)
                RemoveBody(b);
            removeAfterStep.Clear();
        }

        /// <summary>
        /// Calls back for each fixture of an enabled body whose box overlaps aabb, until the
        /// callback returns false.
        /// </summary>
        public void QueryAABB(Func<Fixture, bool> callback, ref AABB aabb)
        {
            foreach (Fixture f in EnabledFixtures())
                if (f.aabb.Overlaps(ref aabb, 0.1f) && !callback(f))
                    return;
        }

        /// <summary>
        /// Takes the body out of the world; during a step this happens when the step ends.
        /// </summary>
        public void RemoveBody(Body body)
        {
            if (stepping)
                removeAfterStep.Add(body);
            else
                bodies.Remove(body);
        }

        /// <summary>
        /// The fixtures of every enabled body, with their world-space shapes brought up to date.
        /// </summary>
        List<Fixture> EnabledFixtures()
        {
            List<Fixture> list = new List<Fixture>();
            foreach (Body b in bodies)
            {
                if (!b.Enabled)
                    continue;
                foreach (Fixture f in b.fixtures)
                {
                    f.Synchronize();
                    list.Add(f);
                }
            }
            return list;
        }
        #endregion
    }
}
