// Stand-in for XNA's GraphicsDevice, written for this program: a System.Drawing back buffer shown in the
// game window; 3D drawing calls draw nothing.
using System;
using System.Drawing;
using Gdi = System.Drawing.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        readonly GameForm form;
        internal Bitmap BackBuffer;

        internal GraphicsDevice(GameForm form)
        {
            this.form = form;
        }

        public Viewport Viewport { get; private set; }
        public BlendState BlendState { get; set; }
        public DepthStencilState DepthStencilState { get; set; }
        public RasterizerState RasterizerState { get; set; }

        internal void Reset(int width, int height)
        {
            // The bitmap is at least 1×1, while Viewport keeps the size asked for, which may be 0.
            BackBuffer = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            Viewport = new Viewport(width, height);
        }

        public void Clear(Color color)
        {
            // The colour's alpha is dropped, so the buffer is cleared opaque, whereas XNA writes
            // the given alpha.
            using (Gdi g = Gdi.FromImage(BackBuffer))
                g.Clear(System.Drawing.Color.FromArgb(color.R, color.G, color.B));
        }

        internal void Present()
        {
            form.Frame = BackBuffer;
            form.Invalidate();
            form.Update();
        }

        public void SetVertexBuffer(VertexBuffer vertexBuffer) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct { }
    }

    public struct Viewport
    {
        internal Viewport(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class GraphicsAdapter
    {
        public static GraphicsAdapter DefaultAdapter { get; } = new GraphicsAdapter();

        public DisplayMode CurrentDisplayMode { get { return new DisplayMode(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size); } }
    }

    public class DisplayMode
    {
        internal DisplayMode(Size size)
        {
            Width = size.Width;
            Height = size.Height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
