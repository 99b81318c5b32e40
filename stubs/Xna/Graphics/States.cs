// Stand-in for XNA's render states and graphics enums, written for this program: they only keep their values.
namespace Microsoft.Xna.Framework.Graphics
{
    public class BlendState
    {
        public static readonly BlendState AlphaBlend = new BlendState(), NonPremultiplied = new BlendState();
    }

    public class DepthStencilState
    {
        public static readonly DepthStencilState Default = new DepthStencilState();
    }

    public class RasterizerState
    {
        public CullMode CullMode { get; set; }
        public bool MultiSampleAntiAlias { get; set; }
    }

    public enum CullMode { None }
    public enum PrimitiveType { TriangleList }
    public enum BufferUsage { None }
    public enum SpriteSortMode { BackToFront }
}
