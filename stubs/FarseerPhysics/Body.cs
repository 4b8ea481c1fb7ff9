// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Static bodies never move, kinematic bodies move only by the velocity they are given, and
    /// dynamic bodies respond to gravity, impulses, torque and contacts.
    /// </summary>
    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic,
    }

    /// <summary>
    /// A rigid body. Its position is its origin, which is also the point it turns about and the
    /// point impulses act on.
    /// </summary>
    public class Body
    {
        #region Variables
        internal World world;
        internal List<Fixture> fixtures = new List<Fixture>();
        internal Vector2 linearVelocity, force;
        internal float angularVelocity, torque, mass, invMass, invI;
        BodyType bodyType = BodyType.Static;
        bool fixedRotation;
        #endregion

        internal Body(World world, Vector2 position)
        {
            this.world = world;
            Position = position;
            Enabled = true;
            world.bodies.Add(this);
        }

        #region Properties
        /// <summary>
        /// Changing the type recomputes the mass from the fixtures' density and area.
        /// </summary>
        public BodyType BodyType
        {
            get { return bodyType; }
            set
            {
                if (bodyType == value)
                    return;
                bodyType = value;
                ResetMassData();
            }
        }

        /// <summary>
        /// Setting it moves the body at once and keeps its velocity.
        /// </summary>
        public Vector2 Position { get; set; }

        public float Rotation { get; internal set; }

        public Vector2 LinearVelocity
        {
            get { return linearVelocity; }
            set
            {
                if (bodyType != BodyType.Static)
                    linearVelocity = value;
            }
        }

        /// <summary>
        /// Only a dynamic body takes a mass; the moment of inertia stays as density and area
        /// gave it, as in Farseer.
        /// </summary>
        public float Mass
        {
            get { return mass; }
            set
            {
                if (bodyType != BodyType.Dynamic)
                    return;
                mass = value > 0 ? value : 1;
                invMass = 1 / mass;
            }
        }

        /// <summary>
        /// Sets the friction of every fixture the body has.
        /// </summary>
        public float Friction
        {
            set
            {
                foreach (Fixture f in fixtures)
                    f.Friction = value;
            }
        }

        /// <summary>
        /// Changing it stops any spin and recomputes the mass from density and area.
        /// </summary>
        public bool FixedRotation
        {
            get { return fixedRotation; }
            set
            {
                if (fixedRotation == value)
                    return;
                fixedRotation = value;
                angularVelocity = 0;
                ResetMassData();
            }
        }

        /// <summary>
        /// Bodies never sleep here, so this is only remembered.
        /// </summary>
        public bool SleepingAllowed { get; set; }

        /// <summary>
        /// A disabled body neither moves nor collides, but keeps its velocity.
        /// </summary>
        public bool Enabled { get; set; }
        #endregion

        /// <summary>
        /// Subscribes the handler on each fixture the body has now.
        /// </summary>
        public event OnCollisionEventHandler OnCollision
        {
            add
            {
                foreach (Fixture f in fixtures)
                    f.OnCollision += value;
            }
            remove
            {
                foreach (Fixture f in fixtures)
                    f.OnCollision -= value;
            }
        }

        #region Methods
        public void ApplyLinearImpulse(Vector2 impulse)
        {
            ApplyLinearImpulse(ref impulse);
        }

        public void ApplyLinearImpulse(ref Vector2 impulse)
        {
            if (bodyType == BodyType.Dynamic)
                linearVelocity += invMass * impulse;
        }

        /// <summary>
        /// The torque acts during the next step only.
        /// </summary>
        public void ApplyTorque(float torque)
        {
            if (bodyType == BodyType.Dynamic)
                this.torque += torque;
        }

        /// <summary>
        /// Removes the body from its world; inside a step the removal waits for the step's end.
        /// </summary>
        public void Dispose()
        {
            world.RemoveBody(this);
        }

        /// <summary>
        /// Mass and inertia from the fixtures' density and area, as Farseer recomputes them when a
        /// fixture is attached or the body type or fixed rotation changes.
        /// </summary>
        internal void ResetMassData()
        {
            mass = invMass = invI = 0;
            if (bodyType != BodyType.Dynamic)
                return;
            float inertia = 0;
            foreach (Fixture f in fixtures)
            {
                float m, i;
                f.shape.ComputeMass(f.density, out m, out i);
                mass += m;
                inertia += i;
            }
            if (mass <= 0)
                mass = 1;
            invMass = 1 / mass;
            invI = inertia > 0 && !fixedRotation ? 1 / inertia : 0;
        }
        #endregion
    }
}
