namespace XNALibrary
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// A texture, or a grid of animation frames on one texture, drawn with its own position,
    /// scale, rotation, origin, colour, opacity and layer depth.
    /// </summary>
    public class Sprite
    {
        #region Fields

        private Texture2D texture;
        private string assetName;

        private int rows = 1, columns = 1, frameCount = 1;
        private int frameWidth, frameHeight;
        private bool animated;

        /// <summary>
        /// Loops left to play; -1 plays forever, 0 holds the current frame.
        /// </summary>
        private int loopNumber = -1;
        private bool loopBack = true;
        private bool originSet;

        private Vector2 origin;

        #endregion

        #region Properties

        public string AssetName { get { return assetName; } }
        public Vector2 Position { get; set; }
        public Vector2 Scale { get; set; }
        public float Rotation { get; set; }
        public Color Color { get; set; }
        public float Opacity { get; set; }
        /// <summary>
        /// Layer depth; with BackToFront sorting a lower depth is drawn on top.
        /// </summary>
        public float Depth { get; set; }
        public SpriteEffects Effect { get; set; }
        public float FPS { get; set; }
        public float CurrFrame { get; set; }
        public int LoopNumber { get { return loopNumber; } }
        public int Width { get { return frameWidth; } }
        public int Height { get { return frameHeight; } }

        /// <summary>
        /// Defaults to the centre of one frame.
        /// </summary>
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; originSet = true; }
        }

        #endregion

        #region Constructors

        public Sprite()
        {
            Scale = Vector2.One;
            Color = Color.White;
            Opacity = 1;
        }

        public Sprite(string assetName)
            : this()
        {
            this.assetName = assetName;
        }

        public Sprite(string assetName, int rows, int columns, int frameWidth, int frameHeight, int frameCount, float fps)
            : this(assetName)
        {
            this.rows = rows;
            this.columns = columns;
            this.frameWidth = frameWidth;
            this.frameHeight = frameHeight;
            this.frameCount = frameCount;
            FPS = fps;
            animated = true;
            origin = new Vector2(frameWidth / 2f, frameHeight / 2f);
        }

        /// <summary>
        /// The copy shares the loaded texture, so it needs no LoadContent of its own.
        /// </summary>
        public static Sprite Copy(Sprite sprite)
        {
            return (Sprite)sprite.MemberwiseClone();
        }

        #endregion

        #region Loading and animation

        public void LoadContent(ContentManager content)
        {
            texture = content.Load<Texture2D>(assetName);

            if (!animated)
            {
                frameWidth = texture.Width;
                frameHeight = texture.Height;
                if (!originSet)
                    origin = new Vector2(frameWidth / 2f, frameHeight / 2f);
            }
        }

        public void LoadContent(ContentManager content, string assetName)
        {
            this.assetName = assetName;
            LoadContent(content);
        }

        /// <summary>
        /// Plays the frames the given number of times and then returns to the first frame.
        /// Play(0) stops on the first frame.
        /// </summary>
        public void Play(int loops)
        {
            Play(loops, true);
        }

        /// <summary>
        /// With loopBack false the last frame is held once the loops are done.
        /// </summary>
        public void Play(int loops, bool loopBack)
        {
            loopNumber = loops;
            this.loopBack = loopBack;
            CurrFrame = 0;
        }

        public void Update(GameTime gameTime)
        {
            if (!animated || loopNumber == 0)
                return;

            CurrFrame += FPS * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (CurrFrame >= frameCount)
            {
                if (loopNumber > 0)
                    loopNumber--;

                if (loopNumber == 0)
                    CurrFrame = loopBack ? 0 : frameCount - 1;
                else
                    CurrFrame %= frameCount;
            }
        }

        private Rectangle SourceRectangle()
        {
            int frame = Math.Max(0, (int)CurrFrame % frameCount);
            return new Rectangle(frame % columns * frameWidth, frame / columns * frameHeight, frameWidth, frameHeight);
        }

        #endregion

        #region Drawing

        public void Draw(SpriteBatch batch)
        {
            Draw(batch, Position, Color);
        }

        public void Draw(SpriteBatch batch, Color color)
        {
            Draw(batch, Position, color);
        }

        public void Draw(SpriteBatch batch, Vector2 position, Color color)
        {
            batch.Draw(texture, position, SourceRectangle(), color * Opacity, Rotation, origin, Scale, Effect, Depth);
        }

        public void Draw(SpriteBatch batch, Rectangle destination, Color color)
        {
            batch.Draw(texture, destination, SourceRectangle(), color * Opacity, 0, Vector2.Zero, Effect, Depth);
        }

        public void Draw(SpriteBatch batch, Vector2 position, Rectangle source, Color color, Vector2 origin)
        {
            batch.Draw(texture, position, source, color * Opacity, Rotation, origin, Scale, Effect, Depth);
        }

        #endregion
    }
}
