using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XNALibrary
{
    /// <summary>
    /// A storyboard that writes position, scale, colour, opacity and frame keys into named
    /// sprites. Keys given without a name address "Default", the sprite of the one-sprite
    /// constructor. A property with no keys is never written.
    /// </summary>
    public class SpriteStoryBoard : StoryBoard
    {
        private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public SpriteStoryBoard(Sprite sprite)
        {
            ConnectSprite("Default", sprite);
        }

        public SpriteStoryBoard(params KeyValuePair<string, Sprite>[] sprites)
        {
            foreach (KeyValuePair<string, Sprite> pair in sprites)
                ConnectSprite(pair.Key, pair.Value);
        }

        public void ConnectSprite(string name, Sprite sprite)
        {
            sprites[name] = sprite;
        }

        #region Keys
        public void AddOpacityKey(TimeSpan time, float opacity) { AddOpacityKey("Default", new Keyframe(time, opacity)); }
        public void AddOpacityKey(TimeSpan time, string name, float opacity) { AddOpacityKey(name, new Keyframe(time, opacity)); }
        public void AddOpacityKey(params Keyframe[] keys) { AddOpacityKey("Default", keys); }
        public void AddOpacityKey(string name, params Keyframe[] keys) { AddKeys(name, "Opacity", keys); }

        public void AddPositionKey(TimeSpan time, Vector2 position) { AddPositionKey("Default", new Keyframe(time, position)); }
        public void AddPositionKey(TimeSpan time, string name, Vector2 position) { AddPositionKey(name, new Keyframe(time, position)); }
        public void AddPositionKey(params Keyframe[] keys) { AddPositionKey("Default", keys); }
        public void AddPositionKey(string name, params Keyframe[] keys) { AddKeys(name, "Position", keys); }

        public void AddScaleKey(TimeSpan time, Vector2 scale) { AddKeys("Default", "Scale", new Keyframe(time, scale)); }

        public void AddColorKey(TimeSpan time, Color color) { AddColorKey(time, "Default", color); }
        public void AddColorKey(TimeSpan time, string name, Color color) { AddKeys(name, "Color", new Keyframe(time, color.ToVector4())); }

        /// <summary>
        /// Frames blend like any other value; the sprite shows the whole frame below the value.
        /// </summary>
        public void AddFrameKey(TimeSpan time, int frame) { AddKeys("Default", "Frame", new Keyframe(time, frame)); }
        #endregion

        /// <summary>
        /// Repeats from..to: count -1 loops forever, 0 lets the current pass finish and the clock
        /// run on, and a positive count jumps back that many more times.
        /// </summary>
        public void Loop(int count, TimeSpan from, TimeSpan to)
        {
            loopCount = count;
            loopFrom = from;
            loopTo = to;
        }

        protected override void Write(Track track, Vector4 value)
        {
            Sprite sprite = sprites[track.target];
            switch (track.property)
            {
                case "Opacity": sprite.Opacity = value.X; break;
                case "Position": sprite.Position = new Vector2(value.X, value.Y); break;
                case "Scale": sprite.Scale = new Vector2(value.X, value.Y); break;
                case "Color": sprite.Color = new Color(value); break;
                case "Frame": sprite.CurrFrame = value.X; break;
            }
        }
    }
}
