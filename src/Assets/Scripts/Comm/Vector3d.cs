/*
 * Double-precision 3D vector used for all geometry maths, with conversions to and from Vector2d (z
 * dropped or set to 0) and to and from Unity's float Vector3 for drawing. Every operator builds
 * and returns a new value. There are two kinds of equality. == and != treat points closer than
 * kEpsilon as the same. Equals and GetHashCode compare exact components, so hashed collections
 * group only bit-identical points.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 双精度三维向量(m)。构件网格点、世界坐标在计算时都用它，绘出时才转为 Vector3。
    /// </summary>
    [Serializable]
    public struct Vector3d : IEquatable<Vector3d>
    {
        /// <summary>判断两点重合的容差(m)</summary>
        public const double kEpsilon = 1E-05;

        /// <summary>
        /// Public fields, so Unity serialization of this [Serializable] struct stores the
        /// components directly.
        /// </summary>
        public double x;
        public double y;
        public double z;

        public Vector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>z 取 0，即落在绘图平面上</summary>
        public Vector3d(double x, double y)
        {
            this.x = x;
            this.y = y;
            this.z = 0.0;
        }

        /// <summary>z 取 0</summary>
        public Vector3d(Vector2d v)
        {
            this.x = v.x;
            this.y = v.y;
            this.z = 0.0;
        }

        /// <summary>
        /// Each float component widens to double exactly, and the float's own rounding error stays
        /// in the value.
        /// </summary>
        public Vector3d(Vector3 v)
        {
            this.x = v.x;
            this.y = v.y;
            this.z = v.z;
        }

        #region 属性

        /// <summary>长度</summary>
        public double magnitude
        {
            // Euclidean length: for example, (3, 4, 0) gives 5.
            get { return Math.Sqrt(x * x + y * y + z * z); }
        }

        /// <summary>长度的平方</summary>
        public double sqrMagnitude
        {
            // This skips the square root, which is why == compares against kEpsilon squared.
            get { return x * x + y * y + z * z; }
        }

        public static Vector3d zero { get { return new Vector3d(0.0, 0.0, 0.0); } }
        public static Vector3d up { get { return new Vector3d(0.0, 1.0, 0.0); } }
        public static Vector3d down { get { return new Vector3d(0.0, -1.0, 0.0); } }
        public static Vector3d left { get { return new Vector3d(-1.0, 0.0, 0.0); } }
        public static Vector3d right { get { return new Vector3d(1.0, 0.0, 0.0); } }
        public static Vector3d forward { get { return new Vector3d(0.0, 0.0, 1.0); } }
        public static Vector3d back { get { return new Vector3d(0.0, 0.0, -1.0); } }

        #endregion

        #region 方法

        public static double Distance(Vector3d a, Vector3d b)
        {
            return (a - b).magnitude;
        }

        public static double Dot(Vector3d lhs, Vector3d rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
        }

        public static Vector3d Cross(Vector3d lhs, Vector3d rhs)
        {
            // Right-handed component formula. Cross(right, up) gives (0·0−0·1, 0·0−1·0, 1·1−0·0) =
            // (0, 0, 1), which is forward.
            return new Vector3d(lhs.y * rhs.z - lhs.z * rhs.y,
                                lhs.z * rhs.x - lhs.x * rhs.z,
                                lhs.x * rhs.y - lhs.y * rhs.x);
        }

        #endregion

        #region 运算符

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>与二维点相加减时二维点 z 取 0，结果为三维</summary>
        public static Vector3d operator +(Vector3d a, Vector2d b)
        {
            // The 2D operand has no z, so the 3D operand's z passes through unchanged.
            return new Vector3d(a.x + b.x, a.y + b.y, a.z);
        }

        public static Vector3d operator +(Vector2d a, Vector3d b)
        {
            return new Vector3d(a.x + b.x, a.y + b.y, b.z);
        }

        public static Vector3d operator -(Vector3d a, Vector2d b)
        {
            return new Vector3d(a.x - b.x, a.y - b.y, a.z);
        }

        public static Vector3d operator -(Vector2d a, Vector3d b)
        {
            // Subtracting from a 2D point treats its z as 0, so the result's z is −b.z.
            return new Vector3d(a.x - b.x, a.y - b.y, -b.z);
        }

        public static Vector3d operator -(Vector3d a)
        {
            return new Vector3d(-a.x, -a.y, -a.z);
        }

        public static Vector3d operator *(Vector3d a, double d)
        {
            return new Vector3d(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3d operator *(double d, Vector3d a)
        {
            return new Vector3d(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3d operator /(Vector3d a, double d)
        {
            return new Vector3d(a.x / d, a.y / d, a.z / d);
        }

        /// <summary>两点距离小于 kEpsilon 即视为相等</summary>
        public static bool operator ==(Vector3d lhs, Vector3d rhs)
        {
            // Compares the squared distance with kEpsilon² = 1E-10, which avoids a square root.
            // (0,0,0) and (0.000005,0,0) give 2.5E-11 and count as equal, while (0.00002,0,0)
            // gives 4E-10 and does not.
            return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon;
        }

        public static bool operator !=(Vector3d lhs, Vector3d rhs)
        {
            return !(lhs == rhs);
        }

        public static implicit operator Vector3d(Vector2d v)
        {
            return new Vector3d(v.x, v.y, 0.0);
        }

        /// <summary>舍去 z</summary>
        public static implicit operator Vector2d(Vector3d v)
        {
            // The z component is discarded, so a point off the drawing plane is flattened onto it.
            return new Vector2d(v.x, v.y);
        }

        public static implicit operator Vector3(Vector3d v)
        {
            // Narrowing to float keeps about seven significant digits, so fine detail on large
            // coordinates can be lost when drawn.
            return new Vector3((float)v.x, (float)v.y, (float)v.z);
        }

        public static implicit operator Vector3d(Vector3 v)
        {
            return new Vector3d(v.x, v.y, v.z);
        }

        #endregion

        public override bool Equals(object other)
        {
            // Only a boxed Vector3d can match; any other type, including a boxed Vector3, gives
            // false.
            return other is Vector3d && Equals((Vector3d)other);
        }

        public bool Equals(Vector3d other)
        {
            // Exact comparison with double.Equals, unlike the tolerance used by ==; NaN equals NaN
            // here.
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
        }

        public override int GetHashCode()
        {
            // Shifting y and z before the XOR makes permuted components such as (1,2,3) and
            // (3,2,1) less likely to collide.
            return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        }

        public override string ToString()
        {
            // Five decimals in the invariant culture, so the output always uses '.' and matches
            // the 1E-05 tolerance scale.
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5})", x, y, z);
        }

    }
}
