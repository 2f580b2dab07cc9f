/*
 * Collects coloured vertices between Begin and End and draws them in one call, projecting screen
 * pixels with the origin at the viewport's top left. Callers call Begin with a primitive type,
 * then AddVertex for each vertex, then End; every batch on the same device shares the one static
 * effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace mduel
{
    /// <summary>
    /// Draws coloured primitives given in screen pixels
    /// </summary>
    class PrimitiveBatch
    {
        GraphicsDevice device;
        static BasicEffect effect; // one for the device, as the game makes a batch every frame
        PrimitiveType primitiveType;
        VertexPositionColor[] vertices = new VertexPositionColor[600]; // the water's triangles, 594 vertices at most
        int count;

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
            if (effect == null || effect.GraphicsDevice != device)
            {
                effect = new BasicEffect(device);
                effect.VertexColorEnabled = true;
            }
            effect.Projection = Matrix.CreateOrthographicOffCenter(0, device.Viewport.Width, device.Viewport.Height, 0, 0, 1);
        }

        public void Begin(PrimitiveType type)
        {
            primitiveType = type;
            count = 0;
        }

        public void AddVertex(Vector2 position, Color color)
        {
            vertices[count++] = new VertexPositionColor(new Vector3(position, 0), color);
        }

        public void End()
        {
            // The primitive count is count / 3, which fits triangle lists: with 7 vertices, 2
            // triangles are drawn and the seventh vertex is ignored.
            int primitives = count / 3;
            if (primitives > 0)
            {
                device.BlendState = BlendState.AlphaBlend;
                device.DepthStencilState = DepthStencilState.None;
                device.RasterizerState = RasterizerState.CullNone;
                effect.CurrentTechnique.Passes[0].Apply();
                device.DrawUserPrimitives(primitiveType, vertices, 0, primitives);
            }
        }
    }
}
