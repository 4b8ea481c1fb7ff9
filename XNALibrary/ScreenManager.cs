namespace XNALibrary
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Keeps the screens by name and swaps between them. The first screen added is shown first.
    /// The active screen is updated and drawn; a popup draws over the screen it covers, and a
    /// screen being swapped out keeps updating and drawing until it has faded out.
    /// </summary>
    public class ScreenManager
    {
        #region Fields

        private Dictionary<string, Screen> screens = new Dictionary<string, Screen>();
        private List<Screen> outgoing = new List<Screen>();

        public Screen activeScreen;
        public Vector2 screenCenter;
        public int screenWidth;
        public int screenHeight;
        public Rectangle safeArea;

        #endregion

        public ScreenManager(int width, int height)
        {
            screenWidth = width;
            screenHeight = height;
            screenCenter = new Vector2(width / 2, height / 2);
            // The title-safe area of a television: the inner 80%.
            safeArea = new Rectangle(width / 10, height / 10, width * 8 / 10, height * 8 / 10);
        }

        #region Registering

        /// <summary>
        /// Screens added before the game loads its content are initialised and loaded with it;
        /// later ones are loaded through LoadScreen.
        /// </summary>
        public void AddScreen(string name, Screen screen)
        {
            screen.myName = name;
            screens[name] = screen;

            if (activeScreen == null)
            {
                activeScreen = screen;
                screen.currentScreenState = Screen.ScreenState.TransitionOn;
            }
        }

        public void ReplaceScreen(string oldName, string newName, Screen screen)
        {
            Screen old;
            screens.TryGetValue(oldName, out old);
            screens.Remove(oldName);
            screen.myName = newName;
            screens[newName] = screen;

            if (old != null && activeScreen == old)
            {
                screen.currentScreenState = old.currentScreenState;
                screen.transitionPosition = old.transitionPosition;
                screen.covering = old.covering;
                activeScreen = screen;
            }
        }

        public void RemoveScreen(string name)
        {
            screens.Remove(name);
        }

        public void LoadScreen(string name)
        {
            screens[name].Initialize();
            screens[name].LoadContent();
        }

        public void ResetScreen(string name)
        {
            screens[name].Reset();
        }

        /// <summary>
        /// Called once the graphics device exists: initialises and loads every screen added so far.
        /// </summary>
        public void LoadContent()
        {
            foreach (Screen screen in new List<Screen>(screens.Values))
            {
                screen.Initialize();
                screen.LoadContent();
            }
            if (activeScreen != null)
                activeScreen.SwappedHandler();
        }

        /// <summary>
        /// A LoadingScreen can load only once, so each load gets a new instance of the registered
        /// loading screen in its place.
        /// </summary>
        public void LoadingScreen_BeginLoad(string loadingScreenName, string newScreenName, Screen newScreen)
        {
            LoadingScreen loader = (LoadingScreen)Activator.CreateInstance(screens[loadingScreenName].GetType());
            ReplaceScreen(loadingScreenName, loadingScreenName, loader);
            loader.LoadContent();
            loader.Load(newScreenName, newScreen);
        }

        #endregion

        #region Swapping

        public void SwapScreen(string from, string to)
        {
            Swap(from, to, null, true);
        }

        public void SwapScreen(string from, string to, params object[] data)
        {
            Swap(from, to, data, true);
        }

        /// <summary>
        /// The target replaces the screen at once, without either screen fading.
        /// </summary>
        public void SwapReplace(string from, string to)
        {
            Swap(from, to, null, false);
        }

        /// <summary>
        /// The same as SwapReplace(from, to); the number is not used.
        /// </summary>
        public void SwapReplace(string from, string to, int layer)
        {
            Swap(from, to, null, false);
        }

        private void Swap(string from, string to, object[] data, bool transition)
        {
            Screen fromScreen = screens[from];
            Screen toScreen = screens[to];

            toScreen.fromScreen = fromScreen;
            if (data != null)
            {
                toScreen.DataPassed.Clear();
                toScreen.DataPassed.AddRange(data);
            }

            if (toScreen.IsPopup)
            {
                // The covered screen stays as it is, drawn underneath but not updated.
                toScreen.covering = fromScreen;
                fromScreen.currentScreenState = Screen.ScreenState.Hidden;
            }
            else if (transition)
            {
                // Fades out on top; back from a popup, over the screen it covered.
                fromScreen.currentScreenState = Screen.ScreenState.TransitionOff;
                outgoing.Add(fromScreen);
            }
            else
            {
                fromScreen.currentScreenState = Screen.ScreenState.Hidden;
                fromScreen.transitionPosition = 0;
            }

            outgoing.Remove(toScreen);
            activeScreen = toScreen;
            if (transition)
                toScreen.currentScreenState = Screen.ScreenState.TransitionOn;
            else
            {
                toScreen.currentScreenState = Screen.ScreenState.Active;
                toScreen.transitionPosition = 1;
            }

            toScreen.SwappedHandler();
        }

        #endregion

        #region Update and Draw

        public void Update(GameTime gameTime)
        {
            foreach (Screen screen in outgoing.ToArray())
            {
                screen.Update(gameTime);
                if (screen.currentScreenState != Screen.ScreenState.TransitionOff)
                    outgoing.Remove(screen);
            }

            // A screen that does not overlap waits for the outgoing screens to finish.
            if (activeScreen != null && (activeScreen.overlapTransition || outgoing.Count == 0))
                activeScreen.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, PrimitiveBatch primBatch, GameTime gameTime)
        {
            if (activeScreen == null)
                return;

            List<Screen> visible = new List<Screen>();
            for (Screen screen = activeScreen; screen != null; screen = screen.IsPopup ? screen.covering : null)
            {
                if (visible.Contains(screen))
                    break;
                visible.Insert(0, screen);
            }
            foreach (Screen screen in outgoing)
            {
                if (!visible.Contains(screen))
                    visible.Add(screen);
            }

            foreach (Screen screen in visible)
                screen.Draw(spriteBatch, primBatch, gameTime);
        }

        #endregion
    }
}
