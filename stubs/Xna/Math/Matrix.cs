// Stand-in for XNA's Matrix, written for this program.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
                      float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14; M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34; M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        public static Matrix Identity { get { return new Matrix(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); } }

        public Vector3 Translation
        {
            get { return new Vector3(M41, M42, M43); }
            set { M41 = value.X; M42 = value.Y; M43 = value.Z; }
        }

        public Vector3 Forward { get { return new Vector3(-M31, -M32, -M33); } }

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M41 = x; m.M42 = y; m.M43 = z;
            return m;
        }

        public static Matrix CreateTranslation(Vector3 position) { return CreateTranslation(position.X, position.Y, position.Z); }

        public static Matrix CreateScale(float scale)
        {
            Matrix m = Identity;
            m.M11 = scale; m.M22 = scale; m.M33 = scale;
            return m;
        }

        public static Matrix CreateRotationX(float radians)
        {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M22 = c; m.M23 = s; m.M32 = -s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationY(float radians)
        {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M11 = c; m.M13 = -s; m.M31 = s; m.M33 = c;
            return m;
        }

        public static Matrix CreateRotationZ(float radians)
        {
            float c = (float)Math.Cos(radians), s = (float)Math.Sin(radians);
            Matrix m = Identity;
            m.M11 = c; m.M12 = s; m.M21 = -s; m.M22 = c;
            return m;
        }

        // Roll about Z first, then pitch about X, then yaw about Y.
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll)
        {
            return CreateRotationZ(roll) * CreateRotationX(pitch) * CreateRotationY(yaw);
        }

        public static Matrix CreateFromQuaternion(Quaternion q)
        {
            float xx = q.X * q.X, yy = q.Y * q.Y, zz = q.Z * q.Z, xy = q.X * q.Y, zw = q.Z * q.W;
            float zx = q.Z * q.X, yw = q.Y * q.W, yz = q.Y * q.Z, xw = q.X * q.W;
            return new Matrix(1 - 2 * (yy + zz), 2 * (xy + zw), 2 * (zx - yw), 0,
                              2 * (xy - zw), 1 - 2 * (zz + xx), 2 * (yz + xw), 0,
                              2 * (zx + yw), 2 * (yz - xw), 1 - 2 * (yy + xx), 0,
                              0, 0, 0, 1);
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 z = Vector3.Normalize(cameraPosition - cameraTarget);
            Vector3 x = Vector3.Normalize(Vector3.Cross(cameraUpVector, z));
            Vector3 y = Vector3.Cross(z, x);
            return new Matrix(x.X, y.X, z.X, 0, x.Y, y.Y, z.Y, 0, x.Z, y.Z, z.Z, 0,
                              -Vector3.Dot(x, cameraPosition), -Vector3.Dot(y, cameraPosition), -Vector3.Dot(z, cameraPosition), 1);
        }

        /// <summary>
        /// Unlike XNA, which throws ArgumentOutOfRangeException for a field of view outside 0 to π,
        /// a plane distance that is not positive, or a near plane that is not closer than the far
        /// one, this stub checks none of these; near equal to far, for example, divides by zero in
        /// M33 and M43.
        /// </summary>
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            float yScale = 1f / (float)Math.Tan(fieldOfView / 2);
            Matrix m = new Matrix();
            m.M11 = yScale / aspectRatio;
            m.M22 = yScale;
            m.M33 = farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            m.M34 = -1;
            m.M43 = nearPlaneDistance * farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            return m;
        }

        // Scale is each row's length (the first one negated for a mirroring matrix), rotation is the rest.
        public bool Decompose(out Vector3 scale, out Quaternion rotation, out Vector3 translation)
        {
            translation = Translation;
            float sx = new Vector3(M11, M12, M13).Length(), sy = new Vector3(M21, M22, M23).Length(), sz = new Vector3(M31, M32, M33).Length();
            if (Determinant() < 0) sx = -sx;
            scale = new Vector3(sx, sy, sz);
            if (sx == 0 || sy == 0 || sz == 0)
            {
                rotation = new Quaternion(0, 0, 0, 1);
                return false;
            }
            float r11 = M11 / sx, r12 = M12 / sx, r13 = M13 / sx, r21 = M21 / sy, r22 = M22 / sy, r23 = M23 / sy;
            float r31 = M31 / sz, r32 = M32 / sz, r33 = M33 / sz, trace = r11 + r22 + r33, s;
            if (trace > 0)
            {
                s = (float)Math.Sqrt(trace + 1);
                float h = 0.5f / s;
                rotation = new Quaternion((r23 - r32) * h, (r31 - r13) * h, (r12 - r21) * h, s * 0.5f);
            }
            else if (r11 >= r22 && r11 >= r33)
            {
                s = (float)Math.Sqrt(1 + r11 - r22 - r33);
                float h = 0.5f / s;
                rotation = new Quaternion(s * 0.5f, (r12 + r21) * h, (r13 + r31) * h, (r23 - r32) * h);
            }
            else if (r22 > r33)
            {
                s = (float)Math.Sqrt(1 + r22 - r11 - r33);
                float h = 0.5f / s;
                rotation = new Quaternion((r21 + r12) * h, s * 0.5f, (r32 + r23) * h, (r31 - r13) * h);
            }
            else
            {
                s = (float)Math.Sqrt(1 + r33 - r11 - r22);
                float h = 0.5f / s;
                rotation = new Quaternion((r31 + r13) * h, (r32 + r23) * h, s * 0.5f, (r12 - r21) * h);
            }
            return true;
        }

        /// <summary>
        /// Covers only the upper-left 3×3 block, unlike XNA's public Determinant, which uses all 16
        /// elements. For an affine matrix (M14, M24, M34 zero and M44 one) the two agree, and
        /// Decompose uses only its sign.
        /// </summary>
        float Determinant()
        {
            return M11 * (M22 * M33 - M23 * M32) - M12 * (M21 * M33 - M23 * M31) + M13 * (M21 * M32 - M22 * M31);
        }

        public static Matrix Invert(Matrix m)
        {
            float s0 = m.M11 * m.M22 - m.M21 * m.M12, s1 = m.M11 * m.M23 - m.M21 * m.M13, s2 = m.M11 * m.M24 - m.M21 * m.M14;
            float s3 = m.M12 * m.M23 - m.M22 * m.M13, s4 = m.M12 * m.M24 - m.M22 * m.M14, s5 = m.M13 * m.M24 - m.M23 * m.M14;
            float c5 = m.M33 * m.M44 - m.M43 * m.M34, c4 = m.M32 * m.M44 - m.M42 * m.M34, c3 = m.M32 * m.M43 - m.M42 * m.M33;
            float c2 = m.M31 * m.M44 - m.M41 * m.M34, c1 = m.M31 * m.M43 - m.M41 * m.M33, c0 = m.M31 * m.M42 - m.M41 * m.M32;
            float d = 1f / (s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0);
            return new Matrix(
                (m.M22 * c5 - m.M23 * c4 + m.M24 * c3) * d, (-m.M12 * c5 + m.M13 * c4 - m.M14 * c3) * d,
                (m.M42 * s5 - m.M43 * s4 + m.M44 * s3) * d, (-m.M32 * s5 + m.M33 * s4 - m.M34 * s3) * d,
                (-m.M21 * c5 + m.M23 * c2 - m.M24 * c1) * d, (m.M11 * c5 - m.M13 * c2 + m.M14 * c1) * d,
                (-m.M41 * s5 + m.M43 * s2 - m.M44 * s1) * d, (m.M31 * s5 - m.M33 * s2 + m.M34 * s1) * d,
                (m.M21 * c4 - m.M22 * c2 + m.M24 * c0) * d, (-m.M11 * c4 + m.M12 * c2 - m.M14 * c0) * d,
                (m.M41 * s4 - m.M42 * s2 + m.M44 * s0) * d, (-m.M31 * s4 + m.M32 * s2 - m.M34 * s0) * d,
                (-m.M21 * c3 + m.M22 * c1 - m.M23 * c0) * d, (m.M11 * c3 - m.M12 * c1 + m.M13 * c0) * d,
                (-m.M41 * s3 + m.M42 * s1 - m.M43 * s0) * d, (m.M31 * s3 - m.M32 * s1 + m.M33 * s0) * d);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return new Matrix(
                a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.M41, a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.M42,
                a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.M43, a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,
                a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.M41, a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.M42,
                a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.M43, a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,
                a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.M41, a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.M42,
                a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.M43, a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,
                a.M41 * b.M11 + a.M42 * b.M21 + a.M43 * b.M31 + a.M44 * b.M41, a.M41 * b.M12 + a.M42 * b.M22 + a.M43 * b.M32 + a.M44 * b.M42,
                a.M41 * b.M13 + a.M42 * b.M23 + a.M43 * b.M33 + a.M44 * b.M43, a.M41 * b.M14 + a.M42 * b.M24 + a.M43 * b.M34 + a.M44 * b.M44);
        }
    }
}
