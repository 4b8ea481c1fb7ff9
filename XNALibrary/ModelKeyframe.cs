/*
 * Holds one animation keyframe, a bone index, the time it applies and that bone's transform, in a
 * form the XNA content pipeline can serialize.
 */
namespace XNALibrary
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;

    public class ModelKeyframe
    {
        /// <summary>
        /// ContentSerializer lets the pipeline write and read these properties despite their
        /// private setters.
        /// </summary>
        [ContentSerializer]
        public int Bone
        {
            get { return bone; }
            private set { bone = value; }
        }

        [ContentSerializer]
        public TimeSpan Time
        {
            get { return time; }
            private set { time = value; }
        }

        [ContentSerializer]
        public Matrix Transform
        {
            get { return transform; }
            private set { transform = value; }
        }

        private int bone;
        private TimeSpan time;
        private Matrix transform;

        public ModelKeyframe(int bone, TimeSpan time,Matrix transform)
        {
            Bone = bone;
            Time = time;
            Transform = transform;
        }

        /// <summary>
        /// Parameterless constructor for the content reader, which creates the object before
        /// filling its properties.
        /// </summary>
        private ModelKeyframe() { }
    }
}
