namespace XNALibrary
{
    using Microsoft.Xna.Framework;

    /// <summary>
    /// One line of a menu: its text, where it is drawn, and the area the mouse can point at.
    /// </summary>
    public class MenuEntry
    {
        private Vector2 scale = Vector2.One;
        private Rectangle collisionArea;

        public string EntryText { get; set; }
        public Vector2 Position { get; set; }

        public MenuEntry(int index, string entryText)
        {
            EntryText = entryText;
        }

        public MenuEntry(int index, string entryText, Vector2 position, float rotation)
            : this(index, entryText)
        {
            Position = position;
        }

        public MenuEntry(int index, string entryText, Vector2 position, Vector2 scale, float rotation)
            : this(index, entryText, position, rotation)
        {
            this.scale = scale;
        }

        /// <summary>
        /// Builds the area from Position and the text's size in the given font, placed the way the
        /// font draws it.
        /// </summary>
        public void CalculateCollisionArea(Text font)
        {
            Vector2 size = font.Measure(EntryText) * scale;
            Vector2 corner = Position - Text.Origin(size, font.CurrentJustification);
            collisionArea = new Rectangle((int)corner.X, (int)corner.Y, (int)size.X, (int)size.Y);
        }

        public bool MouseOver(Vector2 mouse)
        {
            return collisionArea.Contains((int)mouse.X, (int)mouse.Y);
        }
    }
}
