// Stand-in for XNA's BoundingFrustum, written for this program.
namespace Microsoft.Xna.Framework
{
    public class BoundingFrustum
    {
        Matrix matrix;
        // Near, far, left, right, top, bottom: outward normals and distances from the view * projection matrix (clip depth 0..1).
        readonly Vector3[] normals = new Vector3[6];
        readonly float[] distances = new float[6];

        public BoundingFrustum(Matrix value) { Matrix = value; }

        public Matrix Matrix
        {
            get { return matrix; }
            set
            {
                matrix = value;
                Matrix m = value;
                SetPlane(0, -m.M13, -m.M23, -m.M33, -m.M43);
                SetPlane(1, m.M13 - m.M14, m.M23 - m.M24, m.M33 - m.M34, m.M43 - m.M44);
                SetPlane(2, -m.M14 - m.M11, -m.M24 - m.M21, -m.M34 - m.M31, -m.M44 - m.M41);
                SetPlane(3, m.M11 - m.M14, m.M21 - m.M24, m.M31 - m.M34, m.M41 - m.M44);
                SetPlane(4, m.M12 - m.M14, m.M22 - m.M24, m.M32 - m.M34, m.M42 - m.M44);
                SetPlane(5, -m.M14 - m.M12, -m.M24 - m.M22, -m.M34 - m.M32, -m.M44 - m.M42);
            }
        }

        void SetPlane(int i, float a, float b, float c, float d)
        {
            float length = new Vector3(a, b, c).Length();
            normals[i] = new Vector3(a / length, b / length, c / length);
            distances[i] = d / length;
        }

        public ContainmentType Contains(Vector3 point)
        {
            for (int i = 0; i < 6; i++)
                if (Vector3.Dot(normals[i], point) + distances[i] > 0)
                    return ContainmentType.Disjoint;
            return ContainmentType.Contains;
        }

        public ContainmentType Contains(BoundingBox box)
        {
            bool intersects = false;
            for (int i = 0; i < 6; i++)
            {
                Vector3 n = normals[i];
                Vector3 nearest = new Vector3(n.X >= 0 ? box.Min.X : box.Max.X, n.Y >= 0 ? box.Min.Y : box.Max.Y, n.Z >= 0 ? box.Min.Z : box.Max.Z);
                Vector3 farthest = new Vector3(n.X >= 0 ? box.Max.X : box.Min.X, n.Y >= 0 ? box.Max.Y : box.Min.Y, n.Z >= 0 ? box.Max.Z : box.Min.Z);
                if (Vector3.Dot(n, nearest) + distances[i] > 0)
                    return ContainmentType.Disjoint;
                if (Vector3.Dot(n, farthest) + distances[i] >= 0)
                    intersects = true;
            }
            return intersects ? ContainmentType.Intersects : ContainmentType.Contains;
        }
    }
}
