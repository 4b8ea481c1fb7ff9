// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision
{
    /// <summary>
    /// Axis-aligned box in simulation units.
    /// </summary>
    public struct AABB
    {
        public Vector2 LowerBound;
        public Vector2 UpperBound;

        public AABB(ref Vector2 min, ref Vector2 max)
        {
            LowerBound = min;
            UpperBound = max;
        }

        /// <summary>
        /// True when the boxes overlap or lie at most margin apart.
        /// </summary>
        internal bool Overlaps(ref AABB other, float margin)
        {
            return LowerBound.X - margin <= other.UpperBound.X && other.LowerBound.X - margin <= UpperBound.X &&
                   LowerBound.Y - margin <= other.UpperBound.Y && other.LowerBound.Y - margin <= UpperBound.Y;
        }
    }
}

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>
    /// Geometry of one fixture in body coordinates: a circle (Vertices is null) or a convex
    /// polygon wound counter-clockwise by signed area.
    /// </summary>
    internal class Shape
    {
        public Vector2 Center;
        public float Radius;
        public Vector2[] Vertices;
        public Vector2[] Normals;

        public Shape(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public Shape(IList<Vector2> vertices)
        {
            Vertices = new Vector2[vertices.Count];
            vertices.CopyTo(Vertices, 0);
            if (SignedArea(Vertices) < 0)
                Array.Reverse(Vertices);
            Normals = new Vector2[Vertices.Length];
            for (int i = 0; i < Vertices.Length; i++)
            {
                Vector2 edge = Vertices[(i + 1) % Vertices.Length] - Vertices[i];
                Normals[i] = Vector2.Normalize(new Vector2(edge.Y, -edge.X));
            }
        }

        static float SignedArea(Vector2[] v)
        {
            float area = 0;
            for (int i = 0; i < v.Length; i++)
                area += v[i].X * v[(i + 1) % v.Length].Y - v[(i + 1) % v.Length].X * v[i].Y;
            return area * 0.5f;
        }

        /// <summary>
        /// Mass and moment of inertia about the body origin for the given density.
        /// </summary>
        public void ComputeMass(float density, out float mass, out float inertia)
        {
            if (Vertices == null)
            {
                mass = density * MathHelper.Pi * Radius * Radius;
                inertia = mass * (0.5f * Radius * Radius + Center.LengthSquared());
                return;
            }
            float area = 0, i = 0;
            for (int k = 0; k < Vertices.Length; k++)
            {
                // Triangle fan from the body origin.
                Vector2 e1 = Vertices[k], e2 = Vertices[(k + 1) % Vertices.Length];
                float d = e1.X * e2.Y - e1.Y * e2.X;
                area += 0.5f * d;
                i += d / 12f * (e1.X * e1.X + e2.X * e1.X + e2.X * e2.X + e1.Y * e1.Y + e2.Y * e1.Y + e2.Y * e2.Y);
            }
            mass = density * area;
            inertia = density * i;
        }
    }
}
