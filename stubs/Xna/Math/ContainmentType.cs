// Stand-in for XNA's ContainmentType, written for this program.
namespace Microsoft.Xna.Framework
{
    public enum ContainmentType { Disjoint, Contains, Intersects }
}
