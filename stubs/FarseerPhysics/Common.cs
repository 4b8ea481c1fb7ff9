// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games call.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    /// <summary>
    /// Outline of a convex polygon in simulation units.
    /// </summary>
    public class Vertices : List<Vector2>
    {
        public Vertices(IList<Vector2> vertices)
            : base(vertices)
        {
        }
    }

    /// <summary>
    /// Two values of one type, as handed out by Contact.GetWorldManifold.
    /// </summary>
    public struct FixedArray2<T>
    {
        public T Item1;
        public T Item2;
    }
}

namespace FarseerPhysics.Common.Decomposition
{
    /// <summary>
    /// Nothing here is used; this type only lets the game's using line resolve.
    /// </summary>
    internal static class DecompositionNamespace
    {
    }
}

namespace FarseerPhysics.DebugView
{
    /// <summary>
    /// No debug view is drawn; this type only lets the game's using line resolve.
    /// </summary>
    internal static class DebugViewNamespace
    {
    }
}
