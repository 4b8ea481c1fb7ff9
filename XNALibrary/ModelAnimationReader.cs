namespace XNALibrary
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;

    /// <summary>
    /// Reads the ModelAnimation a model carries in its Tag: per bone the bind pose, inverse bind pose
    /// and parent index (-1 for the root), then the duration in ticks and the keyframes, each a bone,
    /// a time in ticks and a transform. Content/binaries.py writes this layout.
    /// </summary>
    public class ModelAnimationReader : ContentTypeReader<ModelAnimation>
    {
        protected override ModelAnimation Read(ContentReader input, ModelAnimation existingInstance)
        {
            int boneCount = input.ReadInt32();
            Matrix[] bindPose = new Matrix[boneCount];
            Matrix[] inverseBindPose = new Matrix[boneCount];
            int[] skeletonHierarchy = new int[boneCount];

            for (int i = 0; i < boneCount; i++) bindPose[i] = input.ReadMatrix();
            for (int i = 0; i < boneCount; i++) inverseBindPose[i] = input.ReadMatrix();
            for (int i = 0; i < boneCount; i++) skeletonHierarchy[i] = input.ReadInt32();

            TimeSpan duration = TimeSpan.FromTicks(input.ReadInt64());
            int keyframeCount = input.ReadInt32();
            List<ModelKeyframe> keyframes = new List<ModelKeyframe>(keyframeCount);
            for (int i = 0; i < keyframeCount; i++)
            {
                // Arguments are evaluated left to right: bone, time, transform.
                keyframes.Add(new ModelKeyframe(input.ReadInt32(), TimeSpan.FromTicks(input.ReadInt64()), input.ReadMatrix()));
            }

            return new ModelAnimation(bindPose, inverseBindPose, skeletonHierarchy, duration, keyframes);
        }
    }
}
