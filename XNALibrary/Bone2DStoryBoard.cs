using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// A storyboard that writes rotation keys into named bones. Unlike the other boards it
    /// finishes: once the clock passes its last key or event it stops in the Ended state, and
    /// Reset and Start play it again.
    /// </summary>
    public class Bone2DStoryBoard : StoryBoard
    {
        private Dictionary<string, Bone2D> bones = new Dictionary<string, Bone2D>();

        public Bone2DStoryBoard(params KeyValuePair<string, Bone2D>[] bones)
        {
            foreach (KeyValuePair<string, Bone2D> pair in bones)
                this.bones[pair.Key] = pair.Value;
        }

        public void AddRotationKey(string bone, params Keyframe[] keys)
        {
            AddKeys(bone, "Rotation", keys);
        }

        /// <summary>
        /// Plays at the given rate (2 runs the clock twice as fast); Start() keeps the last rate.
        /// </summary>
        public void Start(float speed)
        {
            this.speed = speed;
            Start();
        }

        public void Reset()
        {
            positionInTime = TimeSpan.Zero;
            currState = States.Stopped;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            TimeSpan end = TimeSpan.Zero;
            foreach (Track track in tracks.Values)
                if (track.keys.Count > 0 && track.Last > end)
                    end = track.Last;
            foreach (KeyValuePair<TimeSpan, StoryBoardHandler> e in events)
                if (e.Key > end)
                    end = e.Key;

            if (currState == States.Playing && positionInTime >= end)
                currState = States.Ended;
        }

        protected override void Write(Track track, Vector4 value)
        {
            bones[track.target].rotation = value.X;
        }
    }
}
