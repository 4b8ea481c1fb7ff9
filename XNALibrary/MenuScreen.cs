namespace XNALibrary
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// A screen with a list of entries, one of them selected. HandleMenuInput moves the selection
    /// up and down with the arrow keys or the D-pad, wrapping at either end.
    /// </summary>
    public class MenuScreen : Screen
    {
        public List<MenuEntry> menuEntries = new List<MenuEntry>();
        public int selectedEntry;

        public MenuScreen()
            : base()
        {
        }

        public void HandleMenuInput(PlayerIndex index)
        {
            if (currentScreenState != ScreenState.Active || menuEntries.Count == 0)
                return;

            if (GameManager.input.KeyPressed(Keys.Up) || GameManager.input.ButtonPressed(index, Buttons.DPadUp))
                selectedEntry = (selectedEntry + menuEntries.Count - 1) % menuEntries.Count;

            if (GameManager.input.KeyPressed(Keys.Down) || GameManager.input.ButtonPressed(index, Buttons.DPadDown))
                selectedEntry = (selectedEntry + 1) % menuEntries.Count;
        }
    }
}
