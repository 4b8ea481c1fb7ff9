namespace XNALibrary
{
    using System;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Threading = System.Threading;
    using Diagnostics = System.Diagnostics;

    /// <summary>
    /// Screen that keeps updating on a background thread while Load builds the next screen on the
    /// calling thread.
    /// </summary>
    public class LoadingScreen : Screen
    {
        private Threading.Thread backgroundThread;
        private Threading.EventWaitHandle backgroundThreadFinish;
        private GameTime loadGameTime = new GameTime();
        /// <summary>
        /// Created when the screen is constructed, so GameManager.graphics must already have a
        /// device by then.
        /// </summary>
        private SpriteBatch threadedBatch = new SpriteBatch(GameManager.graphics.GraphicsDevice);

        public LoadingScreen()
            : base()
        {
            // A Thread can be started only once, so each LoadingScreen instance supports a single
            // Load call.
            backgroundThread = new Threading.Thread(BackgroundWorkerThread);
            // Starts unset; the worker keeps looping until Load sets it.
            backgroundThreadFinish = new Threading.ManualResetEvent(false);
        }

        public virtual void Load(string screenName, Screen screenToLoad)
        {
            // OpenGL draws only on the thread that owns its context, so the loading screen is
            // drawn here, once, before the load; the worker only updates it.
            DrawThreaded(GameManager.spriteBatch, GameManager.primitiveBatch, loadGameTime);

            // begin the background thread
            backgroundThread.Start();

            // The next screen loads on this thread while the worker updates this screen. The
            // worker is stopped even when the load throws.
            try
            {
                GameManager.screens.ReplaceScreen(screenName, screenName, screenToLoad);
                GameManager.screens.LoadScreen(screenName);
            }
            finally
            {
                // Tell the worker to stop
                backgroundThreadFinish.Set();
            }
            // Join after Set so the worker's last Update finishes before the screens are
            // swapped.
            backgroundThread.Join();

            // Swap in the loaded screen
            GameManager.screens.SwapScreen(myName, screenName);
        }

        private void BackgroundWorkerThread()
        {
            // Look at current system tick
            long time = Diagnostics.Stopwatch.GetTimestamp();
            // check every 33 ms
            while (!backgroundThreadFinish.WaitOne(33))
            {
                // WaitOne(33) returns false on timeout, so this runs about every 33 ms until the
                // event is set.
                GameTime gameTime = GetGameTime(ref time);

                Update(gameTime);
            }
        }

        private GameTime GetGameTime(ref long lastTime)
        {
            long now = Diagnostics.Stopwatch.GetTimestamp();
            long deltaTime = now - lastTime;
            lastTime = now;

            // Converts Stopwatch ticks to TimeSpan ticks, multiplying first to keep precision;
            // e.g. Frequency 3,000,000 and delta 99,000 gives 99,000 * 10,000,000 / 3,000,000 =
            // 330,000 ticks = 33 ms.
            TimeSpan delta = TimeSpan.FromTicks(deltaTime * TimeSpan.TicksPerSecond / Diagnostics.Stopwatch.Frequency);

            // The total runs on from the start of the load.
            loadGameTime.TotalGameTime += delta;
            return new GameTime(loadGameTime.TotalGameTime, delta);
        }

        /// <summary>
        /// Override to draw the loading screen and present it; Load calls it once, outside the
        /// game's Draw.
        /// </summary>
        public virtual void DrawThreaded(SpriteBatch spriteBatch, PrimitiveBatch primitiveBatch, GameTime gameTime)
        {

        }
    }
}
