// Stand-in for XNA's vertex buffer and vertex types, written for this program: nothing is drawn from them.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class VertexBuffer
    {
        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int vertexCount, BufferUsage usage) { }

        /// <summary>
        /// The data is dropped, where XNA copies it into the buffer.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct { }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }
    }

    public struct VertexPositionNormalTexture
    {
        public Vector3 Position, Normal;
        public Vector2 TextureCoordinate;

        public VertexPositionNormalTexture(Vector3 position, Vector3 normal, Vector2 textureCoordinate)
        {
            Position = position;
            Normal = normal;
            TextureCoordinate = textureCoordinate;
        }
    }
}
