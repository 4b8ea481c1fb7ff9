using System;
using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// One storyboard key: a value at a time. Floats, vectors and colours are all kept as a
    /// Vector4 so that every track blends the same way.
    /// </summary>
    public struct Keyframe
    {
        public TimeSpan time;
        public Vector4 value;

        public Keyframe(TimeSpan time, float value) : this(time, new Vector4(value, 0, 0, 0)) { }

        public Keyframe(TimeSpan time, Vector2 value) : this(time, new Vector4(value, 0, 0)) { }

        internal Keyframe(TimeSpan time, Vector4 value)
        {
            this.time = time;
            this.value = value;
        }
    }
}
