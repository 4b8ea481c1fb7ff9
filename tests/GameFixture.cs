using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Book_of_Biblets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNALibrary;
using Xunit;

// The game and its screens share GameManager's statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BookOfBiblets.Tests
{
    /// <summary>
    /// The real game, started once for the tests that need it, in a window on the display the
    /// tests run under. Frames run one at a time, and keys are pressed by handing MonoGame's
    /// keyboard the keys that are down.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private static readonly MethodInfo SetKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo Accumulated = typeof(Game).GetField("_accumulatedElapsedTime", BindingFlags.NonPublic | BindingFlags.Instance),
            PreviousTicks = typeof(Game).GetField("_previousTicks", BindingFlags.NonPublic | BindingFlags.Instance),
            GameTimer = typeof(Game).GetField("_gameTimer", BindingFlags.NonPublic | BindingFlags.Instance);

        public readonly BOBGame Game;

        public GameFixture()
        {
            // The game reads Content/ and Games/ from its working directory.
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            Game = new BOBGame();
            Game.RunOneFrame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames of exactly one 1/60 s update each, undrawn and without waiting for the clock,
        /// so that minutes of play take seconds.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                PreviousTicks.SetValue(Game, ((Stopwatch)GameTimer.GetValue(Game)).Elapsed.Ticks);
                Accumulated.SetValue(Game, Game.TargetElapsedTime);
                Game.SuppressDraw();
                Game.RunOneFrame();
            }
        }

        /// <summary>
        /// Holds the keys down from the next frame on; no keys lets every key go.
        /// </summary>
        public void Hold(params Keys[] keys)
        {
            SetKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// Holds the keys down for one frame, then lets them go for one frame.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            Hold(keys);
            Game.RunOneFrame();
            Hold();
            Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after about the given seconds.
        /// </summary>
        public void RunUntil(Func<bool> condition, double seconds)
        {
            for (int i = 0; i < seconds * 60 && !condition(); i++)
                Game.RunOneFrame();
            Assert.True(condition());
        }

        /// <summary>
        /// Draws the screens as the game does (the chapter pages draw their book through a render
        /// target of their own, then onto the back buffer) and reads the back buffer, row by row.
        /// </summary>
        public static Color[] Screenshot()
        {
            GraphicsDevice device = GameManager.graphics.GraphicsDevice;
            device.Clear(Color.Black);
            GameManager.screens.Draw(GameManager.spriteBatch, GameManager.primitiveBatch, new GameTime());
            Color[] pixels = new Color[1280 * 720];
            device.GetBackBufferData(pixels);
            return pixels;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
