// Stand-in for XNA's MathHelper, written for this program.
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public static float ToRadians(float degrees) { return (float)(degrees * System.Math.PI / 180.0); }
    }
}
