/*
 * Checks the storyboard classes and ModelAnimation on their own, with no game running. Each test
 * adds keys, starts the board or clip and advances it in steps. It then asserts the values the
 * tracks wrote, the clock position, the state, and how often events fired.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNALibrary;
using Xunit;

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The storyboard rules the stories rely on, and the ModelAnimation states the book scenes test.
    /// </summary>
    public class AnimationTests
    {
        static TimeSpan S(double seconds) { return TimeSpan.FromSeconds(seconds); }
        /// <summary>
        /// Total time stays zero, so boards and clips advance by the elapsed time alone. Step(0)
        /// refreshes the values without moving the clock.
        /// </summary>
        static GameTime Step(double seconds) { return new GameTime(TimeSpan.Zero, S(seconds)); }

        [Fact]
        public void SpriteBoardInterpolatesJumpsAndWritesOnlyKeyedProperties()
        {
            // Main fades from 0 to 1 over 2 s. Main's Position has no keys, so the board must
            // leave the 7, 8 set before Start. The dove's two keys at the same 3 s make a jump.
            Sprite main = new Sprite("main"), dove = new Sprite("dove");
            var board = new SpriteStoryBoard(new KeyValuePair<string, Sprite>("Default", main), new KeyValuePair<string, Sprite>("Dove", dove));
            board.AddOpacityKey(S(0), 0);
            board.AddOpacityKey(S(2), 1);
            board.AddOpacityKey("Dove", new Keyframe(S(3), 1), new Keyframe(S(3), 0));
            main.Position = new Vector2(7, 8);
            board.Start();

            // At 1 s main is halfway, 0.5. The dove, before its first key, holds that key's 1.
            board.Update(Step(1));
            Assert.Equal(0.5f, main.Opacity, 3);
            Assert.Equal(new Vector2(7, 8), main.Position);
            Assert.Equal(1f, dove.Opacity);

            // From 3 s the later dove key, 0, wins, and main sits on its last key.
            board.Update(Step(2));
            Assert.Equal(0f, dove.Opacity);
            Assert.Equal(1f, main.Opacity);

            // Past its last key a track leaves the property to others, until the clock goes back.
            main.Opacity = 0.25f;
            board.Update(Step(1));
            Assert.Equal(0.25f, main.Opacity);
            // Moving back to 1.5 s puts main inside its track again: 1.5 / 2 gives 0.75,
            // overwriting the 0.25.
            board.positionInTime = S(1.5);
            board.Update(Step(0));
            Assert.Equal(0.75f, main.Opacity, 3);
        }

        [Fact]
        public void ClockRunsPastLastKeyAndStopResumes()
        {
            // The clock passes the last key at 3 s and keeps counting. A stopped or paused board
            // does not advance.
            var board = new SpriteStoryBoard(new Sprite("s"));
            board.AddPositionKey(S(0), Vector2.Zero);
            board.AddPositionKey(S(3), new Vector2(30, 0));
            board.Start();
            board.Update(Step(4));
            Assert.Equal(S(4), board.positionInTime);

            board.Stop();
            board.Update(Step(1));
            board.currState = StoryBoard.States.Pause;
            board.Update(Step(1));
            Assert.Equal(S(4), board.positionInTime);

            // Start after a seek resumes from there, not from zero: 1 + 0.5 = 1.5 s.
            board.positionInTime = S(1);
            board.Start();
            board.Update(Step(0.5));
            Assert.Equal(S(1.5), board.positionInTime);
        }

        [Fact]
        public void EventFiresOnceWhenPassedAndAgainAfterRewind()
        {
            var board = new EventStoryBoard();
            // Steps of 0.6 s reach 0.6, 1.2, 1.8, 2.4 and 3.0 s. Only the step to 1.2 passes the
            // event at 1 s.
            int fired = 0;
            board.AddEventKey(S(1), (sender, e) => fired++);
            board.Start();
            for (int i = 0; i < 5; i++)
                board.Update(Step(0.6));
            Assert.Equal(1, fired);

            board.PositionInTime = TimeSpan.Zero;
            board.Update(Step(1.2));
            Assert.Equal(2, fired);

            // Seeking to or past an event does not fire it.
            board.PositionInTime = S(0.5);
            board.Stop();
            board.Update(Step(1));
            board.PositionInTime = S(5);
            board.Start();
            board.Update(Step(0.1));
            Assert.Equal(2, fired);
        }

        [Fact]
        public void LoopRepeatsForeverUntilLoopZeroLetsThePassFinish()
        {
            var board = new SpriteStoryBoard(new Sprite("raven"));
            board.AddPositionKey(S(9), Vector2.Zero);
            int flips = 0;
            board.AddEvent(S(3.1), (sender, e) => flips++);
            // The board wraps from 9 s back to 3 s without end. In 16 s it runs 0 to 9, 3 to 9,
            // then 3 to 4. Each pass crosses 3.1 s once: three flips, ending at 4 s.
            board.Loop(-1, S(3), S(9));
            board.Start();
            for (int i = 0; i < 160; i++)
                board.Update(Step(0.1));
            Assert.Equal(3, flips);
            Assert.Equal(4, board.positionInTime.TotalSeconds, 3);

            // Loop count 0 lets the current pass run on. 8 s more take the clock from 4 to 12 s,
            // past 9 s without wrapping, so 3.1 s is not crossed again.
            board.Loop(0, S(3), S(9));
            for (int i = 0; i < 80; i++)
                board.Update(Step(0.1));
            Assert.Equal(12, board.positionInTime.TotalSeconds, 3);
            Assert.Equal(3, flips);
        }

        [Fact]
        public void ValueBoardReadsCurrentValueBeforeUpdate()
        {
            var board = new StoryBoard();
            board.ConnectValue("Adam", 0.7f);
            Assert.Equal(0.7f, (float)board.UpdateValue("Adam"));
            board.AddFloatKey(S(0), "Adam", 0);
            board.AddFloatKey(S(15.5), "Adam", 0);
            board.AddFloatKey(S(17), "Adam", 1);
            // Before Start, reading gives the value at 0 s, the first key's 0.
            Assert.Equal(0f, (float)board.UpdateValue("Adam"));
            board.Start();
            // 16.25 s lies (16.25 − 15.5) / 1.5 = 0.5 of the way from the 15.5 s key (0) to the 17
            // s key (1).
            board.Update(Step(16.25));
            Assert.Equal(0.5f, (float)board.UpdateValue("Adam"), 3);
        }

        [Fact]
        public void BoneBoardEndsAfterLastKeyAndReplaysAfterReset()
        {
            var arm = new Skeleton2D(Vector2.Zero, new[] { Vector2.Zero, new Vector2(0, 87), new Vector2(0, 60) });
            var board = new Bone2DStoryBoard(new KeyValuePair<string, Bone2D>("1", arm.bones[0]), new KeyValuePair<string, Bone2D>("2", arm.bones[1]));
            board.AddRotationKey("1", new Keyframe(S(0), 0f), new Keyframe(S(1), 2f), new Keyframe(S(2), 0.3f));
            int ends = 0;
            board.AddEvent(S(2), (sender, e) => ends++);
            arm.bones[1].rotation = -1;
            board.Start();
            // At 0.5 s bone 1 is halfway from 0 to 2. Bone 2, with no keys, keeps its −1.
            board.Update(Step(0.5));
            Assert.Equal(1f, arm.bones[0].rotation, 3);
            Assert.Equal(-1f, arm.bones[1].rotation);
            // 2.1 s is past the last key at 2 s, so the board ends and its 2 s event fires once.
            board.Update(Step(1.6));
            Assert.Equal(StoryBoard.States.Ended, board.currState);
            Assert.Equal(1, ends);

            // The replay is faster. After 0.25 s it still plays, and by 0.55 s the 2 s event has
            // fired, which normal speed could not reach.
            board.Reset();
            board.Start(4f);
            board.Update(Step(0.25));
            Assert.Equal(StoryBoard.States.Playing, board.currState);
            board.Update(Step(0.3));
            Assert.Equal(2, ends);
        }

        [Fact]
        public void ModelAnimationPlaysRewindsAndFinishes()
        {
            // Bone 0 moves x 0 -> 1 -> 2 at 0, 0.5 and 1 s; bone 1 hangs off it.
            var keys = new List<ModelKeyframe>
            {
                new ModelKeyframe(0, S(0), Matrix.Identity),
                new ModelKeyframe(0, S(0.5), Matrix.CreateTranslation(1, 0, 0)),
                new ModelKeyframe(0, S(1), Matrix.CreateTranslation(2, 0, 0)),
            };
            // Bone 1's parent entry is 0, so its skin transform carries bone 0's keyed
            // translation. The clip lasts 1 s.
            var anim = new ModelAnimation(new[] { Matrix.Identity, Matrix.Identity }, new[] { Matrix.Identity, Matrix.Identity }, new[] { -1, 0 }, S(1), keys);
            // x takes the last key reached, not a blend: at 0.6 s or 0.7 s it is 1, from the 0.5 s
            // key.
            Func<float> x = () => anim.skinTransforms[1].Translation.X;
            // Initialization alone leaves the clip Finished; Play or Rewind set it running.
            anim.Initialize(0f);
            Assert.Equal(ModelAnimation.AnimationState.Finished, anim.CurrentState);

            anim.SetTimePosition(0.5f);
            Assert.Equal(1f, x());

            // Play from the end restarts the clip; LoopNumber stays above 0 until it is done.
            anim.SetTimePosition(1);
            anim.Play(1, false);
            anim.Update(S(0.6), Matrix.Identity);
            Assert.Equal(1, anim.LoopNumber);
            Assert.Equal(1f, x());
            // 1.2 s is past the 1 s end, so the one pass is used up and the clip stays on its last
            // key.
            anim.Update(S(0.6), Matrix.Identity);
            Assert.Equal(0, anim.LoopNumber);
            Assert.Equal(ModelAnimation.AnimationState.Finished, anim.CurrentState);
            Assert.Equal(2f, x());

            // Rewind from the start plays the clip backwards from its end.
            anim.SetTimePosition(0);
            anim.Rewind(1, false);
            // Rewind at 0 jumps to the 1 s end, and 0.3 s back is 0.7 s. Another 0.8 s passes 0 s
            // and finishes on the first key.
            anim.Update(S(0.3), Matrix.Identity);
            Assert.Equal(1f, x());
            Assert.NotEqual(ModelAnimation.AnimationState.Finished, anim.CurrentState);
            anim.Update(S(0.8), Matrix.Identity);
            Assert.Equal(ModelAnimation.AnimationState.Finished, anim.CurrentState);
            Assert.Equal(0f, x());

            // loopBack turns the second pass around.
            anim.Play(2, true);
            // With loopBack, 1.2 s runs the first pass to 1 s and the second back to 0.8 s,
            // leaving one loop. Then 1 s more ends at 0.
            anim.Update(S(1.2), Matrix.Identity);
            Assert.Equal(1, anim.LoopNumber);
            Assert.Equal(1f, x());
            anim.Update(S(1), Matrix.Identity);
            Assert.Equal(ModelAnimation.AnimationState.Finished, anim.CurrentState);
            Assert.Equal(0f, x());
        }
    }
}
