using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// Per-frame stepping toward a point: speed is the distance of one call, not per second.
    /// </summary>
    public static class Movement
    {
        /// <summary>
        /// One step of length speed toward target; a target within one step is reached exactly.
        /// </summary>
        public static Vector2 MoveTarget(Vector2 position, Vector2 target, float speed)
        {
            Vector2 toTarget = target - position;
            float distance = toTarget.Length();
            return distance <= speed ? target : position + toTarget * (speed / distance);
        }

        /// <summary>
        /// True once position is on target. MoveTarget lands there exactly, so the step size is
        /// not needed as a tolerance.
        /// </summary>
        public static bool IsAtTarget(Vector2 position, Vector2 target, float speed)
        {
            return position == target;
        }
    }
}
