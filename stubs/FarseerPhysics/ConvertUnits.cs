// A small stand-in for the Farseer Physics Engine (3.x API), written for this project. It holds
// only the members that the two physics mini-games and Camera2D call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    /// <summary>
    /// Converts between display pixels and simulation units, at 100 pixels per unit.
    /// </summary>
    public static class ConvertUnits
    {
        const float displayUnitsPerSimUnit = 100f;

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / displayUnitsPerSimUnit;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / displayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * displayUnitsPerSimUnit;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * displayUnitsPerSimUnit;
        }
    }
}
