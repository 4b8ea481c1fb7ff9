// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>
    /// A touching pair of fixtures: up to two contact points with a normal from fixture A to
    /// fixture B, and the impulses the solver keeps from step to step.
    /// </summary>
    public class Contact
    {
        #region Variables
        /// <summary>
        /// Shapes closer than this count as touching.
        /// </summary>
        internal const float Skin = 0.01f;
        const float slop = 0.005f, baumgarte = 0.2f, restitutionThreshold = 1f;

        struct Point
        {
            public Vector2 P, RA, RB;
            public float Separation, Pn, Pt, MassN, MassT, Bias;
        }

        internal bool touching;
        Fixture fixtureA, fixtureB;
        Vector2 normal;
        Point[] points = new Point[2];
        int count;
        bool reversed;
        float friction;
        #endregion

        internal Contact(Fixture a, Fixture b)
        {
            fixtureA = a;
            fixtureB = b;
        }

        /// <summary>
        /// The normal points from the fixture that was handed to OnCollision first towards the
        /// other one; points holds the contact points in simulation units.
        /// </summary>
        public void GetWorldManifold(out Vector2 normal, out FixedArray2<Vector2> points)
        {
            normal = reversed ? -this.normal : this.normal;
            points.Item1 = this.points[0].P;
            points.Item2 = count > 1 ? this.points[1].P : this.points[0].P;
        }

        #region Narrow phase
        /// <summary>
        /// Recomputes the contact points, keeping the impulses of points that barely moved, and
        /// returns whether the fixtures touch.
        /// </summary>
        internal bool Evaluate()
        {
            Point[] old = points;
            Vector2 oldNormal = normal;
            int oldCount = count;
            points = new Point[2];
            count = 0;
            if (fixtureA.vertices == null && fixtureB.vertices == null)
                Circles();
            else if (fixtureA.vertices == null)
                PolygonCircle(fixtureB, fixtureA, -1);
            else if (fixtureB.vertices == null)
                PolygonCircle(fixtureA, fixtureB, 1);
            else
                Polygons();
            // Impulses carry over only to points that kept their place and their normal.
            if (Vector2.Dot(normal, oldNormal) < 0.95f)
                oldCount = 0;
            for (int i = 0; i < count; i++)
                for (int j = 0; j < oldCount; j++)
                    if (Vector2.DistanceSquared(points[i].P, old[j].P) < 0.02f * 0.02f)
                    {
                        points[i].Pn = old[j].Pn;
                        points[i].Pt = old[j].Pt;
                    }
            return count > 0;
        }

        void Add(Vector2 p, float separation)
        {
            points[count].P = p;
            points[count++].Separation = separation;
        }

        void Circles()
        {
            Vector2 d = fixtureB.center - fixtureA.center;
            float dist = d.Length(), rA = fixtureA.shape.Radius, sep = dist - rA - fixtureB.shape.Radius;
            if (sep > Skin)
                return;
            normal = dist > 1e-6f ? d / dist : Vector2.UnitY;
            Add(fixtureA.center + normal * (rA + sep * 0.5f), sep);
        }

        /// <summary>
        /// The circle against the polygon's nearest face or corner; sign is -1 when the polygon
        /// is fixture B, so the normal still runs from A to B.
        /// </summary>
        void PolygonCircle(Fixture poly, Fixture circle, float sign)
        {
            Vector2 c = circle.center;
            float r = circle.shape.Radius, s = float.MinValue;
            int face = 0, n = poly.vertices.Length;
            for (int i = 0; i < n; i++)
            {
                float si = Vector2.Dot(poly.normals[i], c - poly.vertices[i]);
                if (si > s)
                {
                    s = si;
                    face = i;
                }
            }
            if (s > r + Skin)
                return;
            Vector2 v1 = poly.vertices[face], v2 = poly.vertices[(face + 1) % n], nrm = poly.normals[face];
            if (s > 0 && (Vector2.Dot(c - v1, v2 - v1) <= 0 || Vector2.Dot(c - v2, v1 - v2) <= 0))
            {
                // The centre lies beyond a corner, so the corner is the closest point.
                nrm = c - (Vector2.Dot(c - v1, v2 - v1) <= 0 ? v1 : v2);
                s = nrm.Length();
                if (s > r + Skin)
                    return;
                nrm /= s;
            }
            normal = sign * nrm;
            Add(c - nrm * (r + s) * 0.5f, s - r);
        }

        /// <summary>
        /// Separating-axis test; the incident edge is clipped against the reference face.
        /// </summary>
        void Polygons()
        {
            int edgeA, edgeB;
            float sepA = MaxSeparation(fixtureA, fixtureB, out edgeA);
            float sepB = MaxSeparation(fixtureB, fixtureA, out edgeB);
            if (sepA > Skin || sepB > Skin)
                return;
            Fixture reference = fixtureA, incident = fixtureB;
            int edge = edgeA;
            float sign = 1;
            if (sepB > sepA + 0.1f * slop)
            {
                reference = fixtureB;
                incident = fixtureA;
                edge = edgeB;
                sign = -1;
            }
            Vector2 n1 = reference.normals[edge];
            int inc = 0;
            for (int i = 1; i < incident.normals.Length; i++)
                if (Vector2.Dot(n1, incident.normals[i]) < Vector2.Dot(n1, incident.normals[inc]))
                    inc = i;
            Vector2 p1 = incident.vertices[inc], p2 = incident.vertices[(inc + 1) % incident.vertices.Length];
            Vector2 v11 = reference.vertices[edge], v12 = reference.vertices[(edge + 1) % reference.vertices.Length];
            Vector2 t = Vector2.Normalize(v12 - v11);
            if (!Clip(ref p1, ref p2, -t, -Vector2.Dot(t, v11) + Skin) || !Clip(ref p1, ref p2, t, Vector2.Dot(t, v12) + Skin))
                return;
            float front = Vector2.Dot(n1, v11);
            normal = sign * n1;
            foreach (Vector2 p in new[] { p1, p2 })
            {
                float s = Vector2.Dot(n1, p) - front;
                if (s <= Skin)
                    Add(p - n1 * s * 0.5f, s);
            }
        }

        static float MaxSeparation(Fixture a, Fixture b, out int edge)
        {
            float best = float.MinValue;
            edge = 0;
            for (int i = 0; i < a.vertices.Length; i++)
            {
                float s = float.MaxValue;
                foreach (Vector2 v in b.vertices)
                    s = Math.Min(s, Vector2.Dot(a.normals[i], v - a.vertices[i]));
                if (s > best)
                {
                    best = s;
                    edge = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Keeps the part of segment p1-p2 where Dot(n, p) is at most offset.
        /// </summary>
        static bool Clip(ref Vector2 p1, ref Vector2 p2, Vector2 n, float offset)
        {
            float d1 = Vector2.Dot(n, p1) - offset, d2 = Vector2.Dot(n, p2) - offset;
            if (d1 > 0 && d2 > 0)
                return false;
            Vector2 cut = d1 != d2 ? p1 + (p2 - p1) * (d1 / (d1 - d2)) : p1;
            if (d1 > 0)
                p1 = cut;
            else if (d2 > 0)
                p2 = cut;
            return true;
        }
        #endregion

        #region Solver
        /// <summary>
        /// Calls the handlers of a contact that has just begun to touch; false means the contact
        /// is skipped this step.
        /// </summary>
        internal bool BeginTouch()
        {
            bool enabled = true;
            if (fixtureA.OnCollision != null)
                enabled &= fixtureA.OnCollision(fixtureA, fixtureB, this);
            if (fixtureB.OnCollision != null)
            {
                reversed = true;
                enabled &= fixtureB.OnCollision(fixtureB, fixtureA, this);
                reversed = false;
            }
            return enabled;
        }

        internal void PreStep(float invDt)
        {
            Body a = fixtureA.Body, b = fixtureB.Body;
            friction = (float)Math.Sqrt(fixtureA.Friction * fixtureB.Friction);
            float restitution = Math.Max(fixtureA.Restitution, fixtureB.Restitution);
            Vector2 t = new Vector2(normal.Y, -normal.X);
            for (int i = 0; i < count; i++)
            {
                ref Point p = ref points[i];
                p.RA = p.P - a.Position;
                p.RB = p.P - b.Position;
                p.MassN = 1 / (a.invMass + b.invMass + a.invI * Square(Cross(p.RA, normal)) + b.invI * Square(Cross(p.RB, normal)));
                p.MassT = 1 / (a.invMass + b.invMass + a.invI * Square(Cross(p.RA, t)) + b.invI * Square(Cross(p.RB, t)));
                // A gap may close within this step; sinking deeper than the slop is pushed back
                // a fraction per step.
                p.Bias = p.Separation > 0 ? -p.Separation * invDt : baumgarte * invDt * Math.Max(0, -p.Separation - slop);
                float vn = Vector2.Dot(RelativeVelocity(ref p), normal);
                if (vn < -restitutionThreshold)
                    p.Bias = Math.Max(p.Bias, -restitution * vn);
            }
        }

        /// <summary>
        /// Applies last step's impulses again, scaled to this step's length, once every contact
        /// has been prepared.
        /// </summary>
        internal void WarmStart(float dtRatio)
        {
            for (int i = 0; i < count; i++)
            {
                points[i].Pn *= dtRatio;
                points[i].Pt *= dtRatio;
                Apply(ref points[i], normal * points[i].Pn + new Vector2(normal.Y, -normal.X) * points[i].Pt);
            }
        }

        internal void Solve(bool backwards)
        {
            Vector2 t = new Vector2(normal.Y, -normal.X);
            for (int k = 0; k < count; k++)
            {
                ref Point p = ref points[backwards ? count - 1 - k : k];
                float maxFriction = friction * p.Pn;
                float pt = MathHelper.Clamp(p.Pt - p.MassT * Vector2.Dot(RelativeVelocity(ref p), t), -maxFriction, maxFriction);
                Apply(ref p, t * (pt - p.Pt));
                p.Pt = pt;
                float pn = Math.Max(0, p.Pn + p.MassN * (p.Bias - Vector2.Dot(RelativeVelocity(ref p), normal)));
                Apply(ref p, normal * (pn - p.Pn));
                p.Pn = pn;
            }
        }

        Vector2 RelativeVelocity(ref Point p)
        {
            Body a = fixtureA.Body, b = fixtureB.Body;
            return b.linearVelocity + new Vector2(-b.angularVelocity * p.RB.Y, b.angularVelocity * p.RB.X) -
                   a.linearVelocity - new Vector2(-a.angularVelocity * p.RA.Y, a.angularVelocity * p.RA.X);
        }

        /// <summary>
        /// Applies impulse to B and its opposite to A; bodies that are not dynamic have no inverse
        /// mass and stay as they are.
        /// </summary>
        void Apply(ref Point p, Vector2 impulse)
        {
            Body a = fixtureA.Body, b = fixtureB.Body;
            a.linearVelocity -= a.invMass * impulse;
            a.angularVelocity -= a.invI * Cross(p.RA, impulse);
            b.linearVelocity += b.invMass * impulse;
            b.angularVelocity += b.invI * Cross(p.RB, impulse);
        }

        static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        static float Square(float x)
        {
            return x * x;
        }
        #endregion
    }
}
