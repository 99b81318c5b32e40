// Stand-in for XNA's Color, written for this program.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Color
    {
        public byte R, G, B, A;

        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a)
        {
            R = Clamp(r); G = Clamp(g); B = Clamp(b); A = Clamp(a);
        }

        static byte Clamp(int v) { return (byte)(v < 0 ? 0 : v > 255 ? 255 : v); }

        public static Color FromNonPremultiplied(int r, int g, int b, int a)
        {
            return new Color(r * a / 255, g * a / 255, b * a / 255, a);
        }

        public static Color operator *(Color c, float scale)
        {
            return new Color((int)(c.R * scale), (int)(c.G * scale), (int)(c.B * scale), (int)(c.A * scale));
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color AntiqueWhite { get { return new Color(250, 235, 215); } }
    }
}
