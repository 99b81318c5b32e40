// Stand-in for XNA's Quaternion, written for this program.
namespace Microsoft.Xna.Framework
{
    public struct Quaternion
    {
        public float X, Y, Z, W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }
}
