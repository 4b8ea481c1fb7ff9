/*
 * Draws rectangle outlines as four lines through a PrimitiveBatch, from either a Rectangle or two
 * opposite corners.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNALibrary
{
    public static class Rectangle2D
    {
        public static void Draw(PrimitiveBatch batch, Rectangle rect, Color color)
        {
            Vector2 rectStart = new Vector2(rect.X, rect.Y);
            // Rectangle(10,10,30,20) becomes corners (10,10) and (40,30).
            Vector2 rectEnd = new Vector2(rect.X + rect.Width, rect.Y + rect.Height);

            Draw(batch, rectStart, rectEnd, color);
        }

        public static void Draw(PrimitiveBatch batch, Vector2 rectStart, Vector2 rectEnd, Color color)
        {
            // LineList draws each pair of vertices as a separate segment, so every corner is added
            // twice, eight vertices for four edges; each call begins and ends the batch itself.
            batch.Begin(PrimitiveType.LineList);
            batch.AddVertex(rectStart, color);
            batch.AddVertex(new Vector2(rectEnd.X, rectStart.Y), color);

            batch.AddVertex(new Vector2(rectEnd.X, rectStart.Y), color);
            batch.AddVertex(rectEnd, color);

            batch.AddVertex(rectEnd, color);
            batch.AddVertex(new Vector2(rectStart.X, rectEnd.Y), color);

            batch.AddVertex(new Vector2(rectStart.X, rectEnd.Y), color);
            batch.AddVertex(rectStart, color);

            batch.End();
        }
    }
}
