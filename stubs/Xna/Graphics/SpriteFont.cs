// Stand-in for XNA's SpriteFont, written for this program: a System.Drawing font from the .spritefont
// description, measured as it is drawn.
using System.Drawing;
using Gdi = System.Drawing.Graphics;
using System.Drawing.Text;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteFont
    {
        internal static readonly StringFormat Format = new StringFormat(StringFormat.GenericTypographic);
        static readonly Bitmap probe = new Bitmap(1, 1);
        static readonly Gdi measure = Gdi.FromImage(probe);
        internal readonly Font Font;

        static SpriteFont()
        {
            Format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            measure.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        // The description's Size is in points at 96 dpi, as XNA's font processor renders it.
        internal SpriteFont(string fontName, float size, FontStyle style)
        {
            Font = new Font(fontName, size * 96f / 72f, style, GraphicsUnit.Pixel);
        }

        public Vector2 MeasureString(string text)
        {
            lock (measure)
            {
                SizeF size = measure.MeasureString(text, Font, PointF.Empty, Format);
                return new Vector2(size.Width, size.Height);
            }
        }
    }
}
