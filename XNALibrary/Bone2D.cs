using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// One joint of a Skeleton2D chain. rotation is local to the parent bone; Skeleton2D.Update
    /// fills absoluteRotation and absolute, whose translation is the joint's place relative to
    /// the skeleton root.
    /// </summary>
    public class Bone2D
    {
        /// <summary>
        /// The joint's offset from the parent joint, before scale and the parent's rotation.
        /// </summary>
        public Vector2 offset;

        public float rotation;
        public float absoluteRotation;
        public Matrix absolute = Matrix.Identity;

        public Bone2D(Vector2 offset)
        {
            this.offset = offset;
        }
    }
}
