// Stand-in for XNA's textures, written for this program: a Texture2D holds the decoded image.
using System.Drawing;
using System.IO;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture { }

    public class Texture2D : Texture
    {
        internal readonly Bitmap Bitmap;

        internal Texture2D(Stream stream)
        {
            using (Image image = Image.FromStream(stream))
                Bitmap = new Bitmap(image);
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }

        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream)
        {
            // The device argument is ignored, unlike XNA, which makes the texture on it.
            return new Texture2D(stream);
        }
    }

    public class TextureCube : Texture { }
}
