using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    /// <summary>
    /// A chain of bones: bone 0 hangs at the root, and each later bone sits at its offset from
    /// the one before, turned by that bone's absolute rotation and scaled by scale. Rotations use
    /// the sprite convention (positive turns clockwise on screen), so a sprite drawn at a bone's
    /// translation with its absoluteRotation follows the chain.
    /// </summary>
    public class Skeleton2D
    {
        public Bone2D[] bones;

        /// <summary>
        /// The root on screen. Bone transforms are relative to it; callers add it when drawing.
        /// </summary>
        public Vector2 position;

        public Vector2 scale = Vector2.One;

        public Skeleton2D(Vector2 root, Vector2[] jointOffsets)
        {
            position = root;
            bones = new Bone2D[jointOffsets.Length];
            for (int i = 0; i < bones.Length; i++)
                bones[i] = new Bone2D(jointOffsets[i]);
            Update(null);
        }

        /// <summary>
        /// Recomputes every bone's absolute transform from the local rotations.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            Matrix parent = Matrix.Identity;
            float parentRotation = 0f;
            foreach (Bone2D bone in bones)
            {
                bone.absoluteRotation = parentRotation + bone.rotation;
                bone.absolute = Matrix.CreateRotationZ(bone.rotation) *
                    Matrix.CreateTranslation(bone.offset.X * scale.X, bone.offset.Y * scale.Y, 0) * parent;
                parent = bone.absolute;
                parentRotation = bone.absoluteRotation;
            }
        }

        /// <summary>
        /// Debug view: a line from each joint to the next.
        /// </summary>
        public void Draw(PrimitiveBatch primitiveBatch)
        {
            primitiveBatch.Begin(PrimitiveType.LineList);
            for (int i = 1; i < bones.Length; i++)
            {
                primitiveBatch.AddVertex(position + new Vector2(bones[i - 1].absolute.Translation.X, bones[i - 1].absolute.Translation.Y), Color.Red);
                primitiveBatch.AddVertex(position + new Vector2(bones[i].absolute.Translation.X, bones[i].absolute.Translation.Y), Color.Red);
            }
            primitiveBatch.End();
        }
    }
}
