/*
 * A double-precision 2D vector that converts implicitly to and from UnityEngine.Vector2, narrowing
 * to float in one direction. It can be built from a UnitPoint, and Newtonsoft.Json serializes its
 * fields. Equality comes in two kinds: == and != treat vectors within kEpsilon as equal, while
 * Equals and GetHashCode compare exact doubles. Hash-based collections therefore follow the exact
 * rule, not the tolerant one.
 */
using System;
using System.Globalization;
using DestMath;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 双精度二维向量(m)。阳光房构件的坐标都用双精度保存，只在交给 Unity 绘出时才转为 Vector2/Vector3。
    /// </summary>
    [Serializable, Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.Fields)]
    public struct Vector2d : IEquatable<Vector2d>
    {
        /// <summary>判断两点重合的容差(m)</summary>
        public const double kEpsilon = 1E-05;

        /// <summary>
        /// With MemberSerialization.Fields, Json writes and reads these two fields; the computed
        /// properties are not serialized.
        /// </summary>
        public double x;
        public double y;

        public Vector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>由 CAD 点构造</summary>
        public Vector2d(UnitPoint pt)
        {
            this.x = pt.X;
            this.y = pt.Y;
        }

        #region 属性

        /// <summary>长度</summary>
        public double magnitude
        {
            get { return Math.Sqrt(x * x + y * y); }
        }

        /// <summary>长度的平方</summary>
        public double sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        /// <summary>单位向量；长度近似为 0 时为零向量</summary>
        public Vector2d normalized
        {
            get
            {
                // Normalize mutates its receiver, so it runs on a copy and the original vector
                // keeps its length.
                Vector2d result = this;
                result.Normalize();
                return result;
            }
        }

        public static Vector2d zero { get { return new Vector2d(0.0, 0.0); } }

        #endregion

        #region 方法

        /// <summary>化为单位向量；长度近似为 0 时置为零向量</summary>
        public void Normalize()
        {
            double length = magnitude;
            // Lengths at or below 1E-05 collapse to zero instead of being divided; e.g. (3,4)
            // becomes (0.6,0.8), but (0.000001,0) becomes (0,0).
            if (length > kEpsilon)
            {
                x /= length;
                y /= length;
            }
            else
            {
                x = 0.0;
                y = 0.0;
            }
        }

        public Vector2 ToVector2()
        {
            return new Vector2((float)x, (float)y);
        }

        public static double Distance(Vector2d a, Vector2d b)
        {
            return (a - b).magnitude;
        }

        #endregion

        #region 运算符

        public static Vector2d operator +(Vector2d a, Vector2d b)
        {
            return new Vector2d(a.x + b.x, a.y + b.y);
        }

        public static Vector2d operator -(Vector2d a, Vector2d b)
        {
            return new Vector2d(a.x - b.x, a.y - b.y);
        }

        public static Vector2d operator -(Vector2d a)
        {
            return new Vector2d(-a.x, -a.y);
        }

        public static Vector2d operator *(Vector2d a, double d)
        {
            return new Vector2d(a.x * d, a.y * d);
        }

        public static Vector2d operator *(double d, Vector2d a)
        {
            return new Vector2d(a.x * d, a.y * d);
        }

        public static Vector2d operator /(Vector2d a, double d)
        {
            // Division follows IEEE doubles, so dividing by zero gives infinities or NaN, not an
            // exception.
            return new Vector2d(a.x / d, a.y / d);
        }

        /// <summary>两点距离小于 kEpsilon 即视为相等</summary>
        public static bool operator ==(Vector2d lhs, Vector2d rhs)
        {
            // Compares squared distance with kEpsilon squared (1E-10) to skip a square root; e.g.
            // (1,1) and (1.000003,1.000004) are 5E-06 apart, so they compare equal. Tolerance
            // equality is not transitive.
            return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon;
        }

        public static bool operator !=(Vector2d lhs, Vector2d rhs)
        {
            return !(lhs == rhs);
        }

        public static implicit operator Vector2(Vector2d v)
        {
            // Narrows each component to float, keeping only about seven significant digits.
            return new Vector2((float)v.x, (float)v.y);
        }

        public static implicit operator Vector2d(Vector2 v)
        {
            return new Vector2d(v.x, v.y);
        }

        #endregion

        public override bool Equals(object other)
        {
            return other is Vector2d && Equals((Vector2d)other);
        }

        public bool Equals(Vector2d other)
        {
            // Exact comparison: two vectors 1E-06 apart are == but not Equals, and double.Equals
            // treats NaN as equal to NaN.
            return x.Equals(other.x) && y.Equals(other.y);
        }

        public override int GetHashCode()
        {
            // Matches Equals because both use exact component values; shifting y's hash keeps
            // (a,b) and (b,a) from always colliding.
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            // Invariant culture with five decimals gives the same text under any system locale;
            // e.g. (0.5,2) prints (0.50000, 2.00000).
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5})", x, y);
        }

        public string ToString(string format)
        {
            // The caller's format is applied to each component with invariant culture.
            return string.Format("({0}, {1})", x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture));
        }
    }
}
