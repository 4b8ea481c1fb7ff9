namespace XNALibrary
{
    using System;
    using System.Collections.Generic;
    using Book_of_Biblets;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// The game component that owns the shared services the screens reach statically: content,
    /// graphics, audio, screens, input, the player, the save data and the storage devices. It
    /// updates input, audio and the screens, and draws the screens.
    /// </summary>
    public class GameManager : DrawableGameComponent
    {
        #region Shared services

        public static Game game;
        public static ContentManager content;
        public static GraphicsDeviceManager graphics;
        public static AudioManager audio;
        public static ScreenManager screens;
        public static InputManager input;
        public static Player player;
        public static SaveData data;
        public static StorageManager devices;
        public static SpriteBatch spriteBatch;
        public static PrimitiveBatch primitiveBatch;
        public static Dictionary<string, Text> gameText;

        #endregion

        /// <summary>
        /// Everything the screen constructors use exists from here, before the game initialises.
        /// </summary>
        public GameManager(Game game, ContentManager content, GraphicsDeviceManager graphics)
            : base(game)
        {
            GameManager.game = game;
            GameManager.content = content;
            GameManager.graphics = graphics;
            // With multisampling preferred MonoGame asks the driver for 32 samples, more than most
            // give, and the device is not created; XNA used at most 4.
            graphics.PreparingDeviceSettings += (sender, e) =>
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = Math.Min(e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount, 4);

            audio = new AudioManager(game);
            screens = new ScreenManager(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            input = new InputManager();
            player = new Player();
            data = new SaveData();
            devices = new StorageManager();
            gameText = new Dictionary<string, Text>();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            primitiveBatch = new PrimitiveBatch(GraphicsDevice);

            foreach (Text text in gameText.Values)
                text.LoadContent(content);

            screens.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            input.Update();
            audio.Update(gameTime);
            screens.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            screens.Draw(spriteBatch, primitiveBatch, gameTime);
        }
    }
}
