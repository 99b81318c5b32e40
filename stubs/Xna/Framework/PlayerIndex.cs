// Stand-in for XNA's PlayerIndex, written for this program.
namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One }
}
