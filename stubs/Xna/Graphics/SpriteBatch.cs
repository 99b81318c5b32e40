// Stand-in for XNA's SpriteBatch, written for this program: draws sprites and text into the device's
// back buffer with System.Drawing.
using System;
using System.Drawing;
using Gdi = System.Drawing.Graphics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Text;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        Gdi g;
        bool premultiplied;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
        }

        /// <summary>
        /// sortMode is ignored, so each sprite is drawn at once in call order. XNA sorts
        /// BackToFront sprites by layer depth at End, and its Begin() with no arguments uses
        /// Deferred.
        /// </summary>
        public void Begin(SpriteSortMode sortMode, BlendState blendState)
        {
            g = Gdi.FromImage(device.BackBuffer);
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            premultiplied = blendState != BlendState.NonPremultiplied;
        }

        public void End()
        {
            g.Dispose();
            g = null;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            // The position is cut to whole pixels, while XNA draws at fractional positions.
            Draw(texture, new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height), color);
        }

        // The texture's pixels are multiplied by the colour, as XNA tints sprites.
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            System.Drawing.Color c = Straight(color);
            ColorMatrix tint = new ColorMatrix { Matrix00 = c.R / 255f, Matrix11 = c.G / 255f, Matrix22 = c.B / 255f, Matrix33 = c.A / 255f };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(tint);
                g.DrawImage(texture.Bitmap, new System.Drawing.Rectangle(destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height),
                    0, 0, texture.Width, texture.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            using (Brush brush = new SolidBrush(Straight(color)))
                g.DrawString(text, spriteFont.Font, brush, position.X, position.Y, SpriteFont.Format);
        }

        public void DrawString(SpriteFont spriteFont, StringBuilder text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text.ToString(), position, color);
        }

        // AlphaBlend takes premultiplied colours, NonPremultiplied straight ones; System.Drawing wants straight.
        System.Drawing.Color Straight(Color color)
        {
            if (!premultiplied || color.A == 0)
                return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            return System.Drawing.Color.FromArgb(color.A, Math.Min(255, color.R * 255 / color.A), Math.Min(255, color.G * 255 / color.A), Math.Min(255, color.B * 255 / color.A));
        }
    }
}
