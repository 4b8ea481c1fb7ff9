/*
 * Lets callers add timed events to a StoryBoard and read or set its clock directly, so playback
 * can jump to any moment.
 */
using System;

namespace XNALibrary
{
    /// <summary>
    /// A storyboard that only fires events.
    /// </summary>
    public class EventStoryBoard : StoryBoard
    {
        public TimeSpan PositionInTime
        {
            get { return positionInTime; }
            set { positionInTime = value; }
        }

        public void AddEventKey(TimeSpan time, StoryBoardHandler handler)
        {
            AddEvent(time, handler);
        }
    }
}
