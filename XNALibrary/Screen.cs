namespace XNALibrary
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Base of every screen. The screen manager swaps screens in and out; Update moves the
    /// transition, where transitionPosition 0 is invisible and 1 is fully shown. Screens call
    /// their own HandleInput from Update.
    /// </summary>
    public class Screen
    {
        /// <summary>
        /// TransitionOn fades in, Active takes input, TransitionOff fades out, Hidden is neither
        /// updated nor drawn unless a popup covers it.
        /// </summary>
        public enum ScreenState { TransitionOn, Active, TransitionOff, Hidden }

        #region Fields

        public string myName;
        public ScreenState currentScreenState = ScreenState.Hidden;
        public TimeSpan transitionOnTime = TimeSpan.Zero;
        public TimeSpan transitionOffTime = TimeSpan.Zero;
        public float transitionPosition;

        public bool IsPopup;
        /// <summary>
        /// False makes this screen wait until the screen it replaces has finished fading out.
        /// </summary>
        public bool overlapTransition = true;

        /// <summary>
        /// The screen a popup is drawn over; set by the screen manager when the popup is swapped in.
        /// </summary>
        public Screen covering;
        public Screen fromScreen;
        public Screen toScreen;

        /// <summary>
        /// Values handed on by SwapScreen; a swap without data leaves them as they are.
        /// </summary>
        public List<object> DataPassed = new List<object>();

        /// <summary>
        /// Content that belongs to this screen alone and is released by UnloadContent.
        /// </summary>
        public ContentManager content;

        #endregion

        #region Properties

        public ScreenState CurrentScreenState { get { return currentScreenState; } set { currentScreenState = value; } }
        public float TransitionPosition { get { return transitionPosition; } }
        public Screen Covering { get { return covering; } }

        #endregion

        public Screen()
        {
            if (GameManager.content != null)
                content = new ContentManager(GameManager.content.ServiceProvider, GameManager.content.RootDirectory);
        }

        #region Virtual methods

        public virtual void Initialize() { }

        public virtual void LoadContent() { }

        public virtual void UnloadContent()
        {
            if (content != null)
                content.Unload();
        }

        public virtual void HandleInput() { }

        /// <summary>
        /// Runs whenever this screen is swapped in.
        /// </summary>
        public virtual void SwappedHandler() { }

        public virtual void Reset() { }

        public virtual void Update(GameTime gameTime)
        {
            if (currentScreenState == ScreenState.TransitionOn)
            {
                transitionPosition += Step(gameTime, transitionOnTime);
                if (transitionPosition >= 1)
                {
                    transitionPosition = 1;
                    currentScreenState = ScreenState.Active;
                }
            }
            else if (currentScreenState == ScreenState.TransitionOff)
            {
                transitionPosition -= Step(gameTime, transitionOffTime);
                if (transitionPosition <= 0)
                {
                    transitionPosition = 0;
                    currentScreenState = ScreenState.Hidden;
                }
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch) { }

        public virtual void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch, GameTime gameTime)
        {
            Draw(spriteBatch, primBatch);
        }

        #endregion

        private static float Step(GameTime gameTime, TimeSpan time)
        {
            if (time == TimeSpan.Zero)
                return 1;
            return (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
        }
    }
}
