namespace XNALibrary
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// A named SpriteFont drawn with GameManager.spriteBatch, between the caller's Begin and End.
    /// Text is centred vertically on the given position; Justification places it horizontally.
    /// </summary>
    public class Text
    {
        public enum Justification { Left, Center, Right }

        public Justification CurrentJustification { get; set; }

        private string fontName;
        private SpriteFont font;

        public Text(string fontName)
        {
            this.fontName = fontName;
        }

        public void LoadContent(ContentManager content)
        {
            font = content.Load<SpriteFont>(fontName);
        }

        public Vector2 Measure(string text)
        {
            return font.MeasureString(text);
        }

        public void Draw(string text, Vector2 position, Color color)
        {
            Draw(text, position, Vector2.One, color, 0, CurrentJustification);
        }

        public void Draw(string text, Vector2 position, Color color, float rotation, Justification justification)
        {
            Draw(text, position, Vector2.One, color, rotation, justification);
        }

        public void Draw(string text, Vector2 position, Vector2 scale, Color color, float rotation, Justification justification)
        {
            GameManager.spriteBatch.DrawString(font, text, position, color, rotation, Origin(font.MeasureString(text), justification), scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The point of text of this size that sits on the drawing position: the middle of its
        /// height, and its left edge, centre or right edge as justified.
        /// </summary>
        public static Vector2 Origin(Vector2 size, Justification justification)
        {
            Vector2 origin = new Vector2(0, size.Y / 2);
            if (justification == Justification.Center)
                origin.X = size.X / 2;
            else if (justification == Justification.Right)
                origin.X = size.X;
            return origin;
        }
    }
}
