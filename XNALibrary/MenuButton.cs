/*
 * Menu entry that carries a clickable rectangle: each constructor keeps the rectangle passed in as
 * the button's base position and size, and each Update rebuilds the public collisionBox from that
 * base, either unchanged or mapped through a matrix.
 */
namespace XNALibrary
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;


    public class MenuButton : MenuEntry
    {
        /// <summary>
        /// Rebuilt by every Update, so changes made to it from outside are overwritten on the next
        /// call.
        /// </summary>
        public Rectangle collisionBox;
        /// <summary>
        /// Base rectangle, kept so each Update starts from the untransformed box instead of
        /// compounding earlier transforms.
        /// </summary>
        private int x, y;
        private int width, height;

        public MenuButton(int entryIndex, Rectangle box)
            : base(entryIndex, "")
        {
            collisionBox = box;

            x = box.X;
            y = box.Y;
            width = box.Width;
            height = box.Height;
        }

        public MenuButton(int entryIndex, Rectangle box, string entryText)
            : base(entryIndex, entryText)
        {
            collisionBox = box;

            x = box.X;
            y = box.Y;
            width = box.Width;
            height = box.Height;
        }

        public MenuButton(int entryIndex, Rectangle box, string entryText, Vector2 position, float rotation)
            : base(entryIndex, entryText, position, rotation)
        {
            collisionBox = box;

            x = box.X;
            y = box.Y;
            width = box.Width;
            height = box.Height;
        }

        public MenuButton(int entryIndex, Rectangle box, string entryText, Vector2 position, Vector2 scale, float rotation)
            : base(entryIndex, entryText, position, scale, rotation)
        {
            collisionBox = box;

            x = box.X;
            y = box.Y;
            width = box.Width;
            height = box.Height;
        }

        public void Update(GameTime gameTime)
        {
            Vector2 topLeft = new Vector2(x, y);
            Vector2 bottomRight = new Vector2(x + width, y + height);

            collisionBox = new Rectangle((int) topLeft.X, (int) topLeft.Y,
                (int) bottomRight.X - (int) topLeft.X, (int) bottomRight.Y - (int) topLeft.Y);
        }

        /// <summary>
        /// Only the top-left and bottom-right corners are transformed, which fits scale and
        /// translation: box (10,20,100,50) under a scale of 2 gives corners (20,40) and (220,140),
        /// so the box becomes (20,40,200,100). Under rotation or a flip the two corners no longer
        /// bound the shape, and width or height can go negative.
        /// </summary>
        public void Update(GameTime gameTime, Matrix matrix)
        {
            Vector2 topLeft = new Vector2(x, y);
            Vector2 bottomRight = new Vector2(x + width, y + height);

            topLeft = Vector2.Transform(topLeft, matrix);
            bottomRight = Vector2.Transform(bottomRight, matrix);

            collisionBox = new Rectangle((int)topLeft.X, (int)topLeft.Y,
                (int)bottomRight.X - (int)topLeft.X, (int)bottomRight.Y - (int)topLeft.Y);
        }
    }
}
