/*
 * Collects screen-space vertices between Begin and End and draws them in one call through a
 * vertex-coloured BasicEffect. Begin sets a pixel projection from the viewport and empties the
 * buffer; End turns the vertex count into a primitive count.
 */
namespace XNALibrary
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Draws coloured points, lines and triangles in screen pixels: Begin with a primitive type,
    /// AddVertex for each point, End to draw them.
    /// </summary>
    public class PrimitiveBatch
    {
        private VertexPositionColor[] vertices = new VertexPositionColor[500];
        private int vertexCount;
        private PrimitiveType primitiveType;
        private BasicEffect effect;
        private GraphicsDevice device;

        public PrimitiveBatch(GraphicsDevice device)
        {
            this.device = device;
            effect = new BasicEffect(device);
            effect.VertexColorEnabled = true;
        }

        public void Begin(PrimitiveType type)
        {
            primitiveType = type;
            vertexCount = 0;
            // Top at 0 and bottom at viewport height, so y grows downward as it does for sprites.
            effect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 0, 1);
        }

        public void AddVertex(Vector2 position, Color color)
        {
            // Doubling keeps earlier vertices; the 501st vertex grows the array to 1000.
            if (vertexCount == vertices.Length)
                Array.Resize(ref vertices, vertices.Length * 2);
            vertices[vertexCount++] = new VertexPositionColor(new Vector3(position, 0), color);
        }

        public void End()
        {
            // 5 vertices give 2 lines (LineList), 4 lines (LineStrip), 1 triangle (TriangleList)
            // or 3 triangles (TriangleStrip).
            int count = primitiveType == PrimitiveType.LineList ? vertexCount / 2
                : primitiveType == PrimitiveType.LineStrip ? vertexCount - 1
                : primitiveType == PrimitiveType.TriangleList ? vertexCount / 3 : vertexCount - 2;
            // Too few vertices for one primitive draws nothing, but the buffer is still emptied.
            if (count > 0)
            {
                effect.CurrentTechnique.Passes[0].Apply();
                device.DrawUserPrimitives(primitiveType, vertices, 0, count);
            }
            vertexCount = 0;
        }
    }
}
