namespace XNALibrary
{
    public static class Collision
    {
        /// <summary>
        /// True when the two boxes overlap; touching edges count.
        /// </summary>
        public static bool PolygonCollision(Polygon2D a, Polygon2D b)
        {
            return a.min.X <= b.max.X && b.min.X <= a.max.X && a.min.Y <= b.max.Y && b.min.Y <= a.max.Y;
        }
    }
}
