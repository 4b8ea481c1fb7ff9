using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// A skinned animation clip, loaded as a Model's Tag (ModelAnimationReader). Each update poses
    /// the bones from the keyframes (each bone keeps its latest key at or before the clock, else
    /// its bind pose), chains them through the hierarchy and gives skinTransforms =
    /// inverse bind pose × world for SkinnedEffect.
    /// </summary>
    public class ModelAnimation
    {
        /// <summary>
        /// Playing runs forward, Rewinding backward; Finished holds the pose where it stopped.
        /// </summary>
        public enum AnimationState { Playing, Rewinding, Finished }

        public Matrix[] skinTransforms;

        /// <summary>
        /// Rate of the clip's clock; 1 is real time.
        /// </summary>
        public float Speed { get; set; }

        /// <summary>
        /// Passes left to play, counting the current one: above 0 while playing, 0 when finished.
        /// </summary>
        public int LoopNumber { get { return loopNumber; } }

        public AnimationState CurrentState { get { return state; } }

        #region Fields
        private Matrix[] bindPose;
        private Matrix[] inverseBindPose;
        private int[] skeletonHierarchy;
        private TimeSpan duration;
        private List<ModelKeyframe> keyframes;

        private Matrix[] boneTransforms;
        private Matrix[] worldTransforms;
        private Matrix root = Matrix.Identity;

        private TimeSpan time;
        private int loopNumber;
        private bool loopBack;
        private AnimationState state;
        #endregion

        /// <summary>
        /// skeletonHierarchy holds each bone's parent index, -1 for the root; parents come before
        /// their children.
        /// </summary>
        public ModelAnimation(Matrix[] bindPose, Matrix[] inverseBindPose, int[] skeletonHierarchy, TimeSpan duration, List<ModelKeyframe> keyframes)
        {
            this.bindPose = bindPose;
            this.inverseBindPose = inverseBindPose;
            this.skeletonHierarchy = skeletonHierarchy;
            this.duration = duration;
            this.keyframes = keyframes.OrderBy(k => k.Time).ToList();
            boneTransforms = new Matrix[bindPose.Length];
            worldTransforms = new Matrix[bindPose.Length];
            skinTransforms = new Matrix[bindPose.Length];
            Speed = 1f;
            Initialize(0f);
        }

        /// <summary>
        /// Stops the clip, Finished, at the given time position (0 start, 1 end).
        /// </summary>
        public void Initialize(float timePosition)
        {
            state = AnimationState.Finished;
            loopNumber = 0;
            SetTimePosition(timePosition);
        }

        /// <summary>
        /// Moves the clock to a fraction of the clip (0 start, 1 end) and poses it there; the
        /// state is not changed.
        /// </summary>
        public void SetTimePosition(float position)
        {
            time = TimeSpan.FromTicks((long)(duration.Ticks * MathHelper.Clamp(position, 0f, 1f)));
            Pose();
        }

        public void Play() { Play(1, false); }

        /// <summary>
        /// Plays forward from the current time, from the start if at the end, for loopCount
        /// passes; loopBack turns each further pass around instead of restarting it.
        /// </summary>
        public void Play(int loopCount, bool loopBack)
        {
            if (time >= duration)
                time = TimeSpan.Zero;
            Begin(AnimationState.Playing, loopCount, loopBack);
        }

        public void Rewind() { Rewind(1, false); }

        /// <summary>
        /// Plays backward from the current time, from the end if at the start.
        /// </summary>
        public void Rewind(int loopCount, bool loopBack)
        {
            if (time <= TimeSpan.Zero)
                time = duration;
            Begin(AnimationState.Rewinding, loopCount, loopBack);
        }

        public void Update(TimeSpan elapsed, Matrix rootTransform)
        {
            root = rootTransform;
            if (state != AnimationState.Finished)
            {
                TimeSpan step = TimeSpan.FromTicks((long)(elapsed.Ticks * Speed));
                time += state == AnimationState.Playing ? step : -step;
                while (state != AnimationState.Finished && (time > duration || time < TimeSpan.Zero))
                {
                    bool pastEnd = time > duration;
                    TimeSpan over = pastEnd ? time - duration : -time;
                    if (--loopNumber <= 0)
                    {
                        loopNumber = 0;
                        state = AnimationState.Finished;
                        time = pastEnd ? duration : TimeSpan.Zero;
                    }
                    else if (loopBack)
                    {
                        state = pastEnd ? AnimationState.Rewinding : AnimationState.Playing;
                        time = pastEnd ? duration - over : over;
                    }
                    else
                        time = pastEnd ? over : duration - over;
                }
            }
            Pose();
        }

        #region Helpers
        private void Begin(AnimationState direction, int loopCount, bool loopBack)
        {
            state = direction;
            loopNumber = loopCount;
            this.loopBack = loopBack;
        }

        private void Pose()
        {
            bindPose.CopyTo(boneTransforms, 0);
            foreach (ModelKeyframe keyframe in keyframes)
            {
                if (keyframe.Time > time)
                    break;
                boneTransforms[keyframe.Bone] = keyframe.Transform;
            }

            for (int bone = 0; bone < boneTransforms.Length; bone++)
            {
                int parent = skeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * (parent < 0 ? root : worldTransforms[parent]);
                skinTransforms[bone] = inverseBindPose[bone] * worldTransforms[bone];
            }
        }
        #endregion
    }
}
