// Stand-in for XNA's BoundingBox, written for this program.
namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min, Max;

        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }

        public ContainmentType Contains(BoundingBox box)
        {
            if (!Intersects(box))
                return ContainmentType.Disjoint;
            if (Min.X <= box.Min.X && box.Max.X <= Max.X && Min.Y <= box.Min.Y && box.Max.Y <= Max.Y && Min.Z <= box.Min.Z && box.Max.Z <= Max.Z)
                return ContainmentType.Contains;
            return ContainmentType.Intersects;
        }

        public bool Intersects(BoundingBox box)
        {
            return Max.X >= box.Min.X && Min.X <= box.Max.X && Max.Y >= box.Min.Y && Min.Y <= box.Max.Y && Max.Z >= box.Min.Z && Min.Z <= box.Max.Z;
        }
    }
}
