using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// A collision outline. The one form the game builds is the axis-aligned box between two
    /// corners.
    /// </summary>
    public class Polygon2D
    {
        public Vector2 min;
        public Vector2 max;

        public Polygon2D(Vector2 corner1, Vector2 corner2)
        {
            min = Vector2.Min(corner1, corner2);
            max = Vector2.Max(corner1, corner2);
        }
    }
}
