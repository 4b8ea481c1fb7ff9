// Stand-in for XNA's video playback, which MonoGame DesktopGL lacks (its Video and VideoPlayer throw
// NotImplementedException). A Video is only a length and a frame size read from its .xnb (written by
// Content/binaries.py); VideoPlayer shows a blank black frame for that long by the wall clock, then stops.
// These source types take the place of MonoGame's, so the compiler warns CS0436.
namespace Microsoft.Xna.Framework.Media
{
    using System;
    using System.Diagnostics;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    public sealed class Video
    {
        public TimeSpan Duration { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }

        internal GraphicsDevice graphicsDevice;
    }

    public sealed class VideoPlayer
    {
        private Video video;
        private Texture2D frame;
        private readonly Stopwatch clock = new Stopwatch();

        /// <summary>
        /// Playing from Play until the video's duration has passed in real time; nothing calls an
        /// update on the player, so the clock is the only measure.
        /// </summary>
        public MediaState State
        {
            get { return video != null && clock.Elapsed < video.Duration ? MediaState.Playing : MediaState.Stopped; }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public Texture2D GetTexture()
        {
            if (frame == null)
            {
                frame = new Texture2D(video.graphicsDevice, video.Width, video.Height);
                Color[] black = new Color[video.Width * video.Height];
                Array.Fill(black, Color.Black);
                frame.SetData(black);
            }

            return frame;
        }
    }

    /// <summary>
    /// Reads a Video: duration in milliseconds, width, height.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            video.graphicsDevice = input.GetGraphicsDevice();
            return video;
        }
    }
}
