using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNALibrary
{
    public delegate void StoryBoardHandler(object sender, EventArgs e);

    /// <summary>
    /// A clock with keyed value tracks and timed events. A track's value is the linear blend of
    /// the keys either side of the clock, the first key's value before them and the last key's
    /// value after them; two keys at one time make a jump. Keys and events may be added while the
    /// board runs, and the clock runs on past the last key. This base board drives named floats
    /// that the caller reads back with UpdateValue; the subclasses write sprites and bones.
    /// </summary>
    public class StoryBoard
    {
        /// <summary>
        /// Only Playing moves the clock. Ended is set by boards that finish (Bone2DStoryBoard).
        /// </summary>
        public enum States { Stopped, Playing, Pause, Ended }

        public States currState = States.Stopped;

        /// <summary>
        /// A disabled board neither moves its clock, fires events nor writes values.
        /// </summary>
        public bool enabled = true;

        /// <summary>
        /// Setting the clock seeks without firing events; an event fires each time the playing
        /// clock passes its time, so setting the clock back makes it fire again.
        /// </summary>
        public TimeSpan positionInTime = TimeSpan.Zero;

        #region Tracks
        protected class Track
        {
            public string target;
            public string property;
            /// <summary>
            /// The value a float track has while it has no keys (ConnectValue).
            /// </summary>
            public float start;
            public List<Keyframe> keys = new List<Keyframe>();

            public TimeSpan Last { get { return keys[keys.Count - 1].time; } }

            public Vector4 ValueAt(TimeSpan t)
            {
                if (keys.Count == 0)
                    return new Vector4(start, 0, 0, 0);
                int i = keys.FindLastIndex(k => k.time <= t);
                if (i < 0)
                    return keys[0].value;
                if (i == keys.Count - 1)
                    return keys[i].value;
                Keyframe before = keys[i], after = keys[i + 1];
                return Vector4.Lerp(before.value, after.value, (float)((t - before.time).Ticks / (double)(after.time - before.time).Ticks));
            }
        }

        protected Dictionary<string, Track> tracks = new Dictionary<string, Track>();
        protected List<KeyValuePair<TimeSpan, StoryBoardHandler>> events = new List<KeyValuePair<TimeSpan, StoryBoardHandler>>();

        /// <summary>
        /// Clock rate; Bone2DStoryBoard.Start(float) sets it.
        /// </summary>
        protected float speed = 1f;

        /// <summary>
        /// While loopCount is not 0, the playing clock jumps back from loopTo to loopFrom; a
        /// positive count is used up one pass at a time, -1 loops forever.
        /// </summary>
        protected int loopCount;
        protected TimeSpan loopFrom, loopTo;

        /// <summary>
        /// The clock at the last write. A track is written while the clock is at or before its
        /// last key, and once more on the update that passes it, so after its last key it leaves
        /// the property to others (an event may hide a sprite whose fade-in ended long ago).
        /// </summary>
        private TimeSpan lastWritten = TimeSpan.MinValue;
        #endregion

        public StoryBoard()
        {
        }

        /// <summary>
        /// The object only names what the board is for; the board drives float tracks that the
        /// caller reads back with UpdateValue.
        /// </summary>
        public StoryBoard(object target)
        {
        }

        public StoryBoard(KeyValuePair<string, object> value)
        {
            ConnectValue(value.Key, Convert.ToSingle(value.Value));
        }

        public void Start() { currState = States.Playing; }

        public void Stop() { currState = States.Stopped; }

        public void AddEvent(TimeSpan time, StoryBoardHandler handler)
        {
            events.Insert(events.FindLastIndex(e => e.Key <= time) + 1, new KeyValuePair<TimeSpan, StoryBoardHandler>(time, handler));
        }

        public void AddFloatKey(TimeSpan time, string track, float value)
        {
            AddKeys(track, "", new Keyframe(time, value));
        }

        /// <summary>
        /// Gives the track the value it has until it gets keys. The float is copied, not linked.
        /// </summary>
        public void ConnectValue(string track, float value)
        {
            GetTrack(track, "").start = value;
        }

        /// <summary>
        /// The float track's value at the current clock, boxed; valid before the first Update.
        /// </summary>
        public object UpdateValue(string track)
        {
            return GetTrack(track, "").ValueAt(positionInTime).X;
        }

        public virtual void Update(GameTime gameTime)
        {
            if (!enabled)
                return;

            if (currState == States.Playing)
            {
                TimeSpan from = positionInTime;
                positionInTime += TimeSpan.FromTicks((long)(gameTime.ElapsedGameTime.Ticks * speed));
                while (loopCount != 0 && loopTo > loopFrom && from <= loopTo && positionInTime > loopTo)
                {
                    Fire(from, loopTo);
                    positionInTime = loopFrom + (positionInTime - loopTo);
                    from = loopFrom - TimeSpan.FromTicks(1);
                    if (loopCount > 0)
                        loopCount--;
                }
                Fire(from, positionInTime);
            }

            foreach (Track track in tracks.Values)
                if (track.keys.Count > 0 && (positionInTime <= track.Last || lastWritten <= track.Last))
                    Write(track, track.ValueAt(positionInTime));
            lastWritten = positionInTime;
        }

        #region Helpers
        protected Track GetTrack(string target, string property)
        {
            Track track;
            if (!tracks.TryGetValue(target + "." + property, out track))
                tracks.Add(target + "." + property, track = new Track { target = target, property = property });
            return track;
        }

        /// <summary>
        /// Keys are kept in time order; a key at the time of an existing one goes after it.
        /// </summary>
        protected void AddKeys(string target, string property, params Keyframe[] keys)
        {
            List<Keyframe> list = GetTrack(target, property).keys;
            foreach (Keyframe key in keys)
                list.Insert(list.FindLastIndex(k => k.time <= key.time) + 1, key);
        }

        /// <summary>
        /// Fires the events in (from, to], in time order.
        /// </summary>
        private void Fire(TimeSpan from, TimeSpan to)
        {
            foreach (KeyValuePair<TimeSpan, StoryBoardHandler> e in events.ToArray())
                if (e.Key > from && e.Key <= to)
                    e.Value(this, EventArgs.Empty);
        }

        protected virtual void Write(Track track, Vector4 value)
        {
        }
        #endregion
    }
}
