using System;
using System.Globalization;
using DestMath;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 双精度二维向量(m)。阳光房构件的坐标都用双精度保存，只在交给 Unity 绘出时才转为 Vector2/Vector3。
    /// </summary>
    [Serializable]
    public struct Vector2d : IEquatable<Vector2d>
    {
        /// <summary>判断两点重合的容差(m)</summary>
        public const double kEpsilon = 1E-05;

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

        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    default: throw new IndexOutOfRangeException("Invalid Vector2d index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector2d index!");
                }
            }
        }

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
                Vector2d result = this;
                result.Normalize();
                return result;
            }
        }

        public static Vector2d zero { get { return new Vector2d(0.0, 0.0); } }
        public static Vector2d one { get { return new Vector2d(1.0, 1.0); } }
        public static Vector2d up { get { return new Vector2d(0.0, 1.0); } }
        public static Vector2d down { get { return new Vector2d(0.0, -1.0); } }
        public static Vector2d left { get { return new Vector2d(-1.0, 0.0); } }
        public static Vector2d right { get { return new Vector2d(1.0, 0.0); } }

        #endregion

        #region 方法

        /// <summary>化为单位向量；长度近似为 0 时置为零向量</summary>
        public void Normalize()
        {
            double length = magnitude;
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

        public void Set(double newX, double newY)
        {
            x = newX;
            y = newY;
        }

        public Vector2 ToVector2()
        {
            return new Vector2((float)x, (float)y);
        }

        public Vector3 ToVector3()
        {
            return new Vector3((float)x, (float)y, 0f);
        }

        public static double Distance(Vector2d a, Vector2d b)
        {
            return (a - b).magnitude;
        }

        public static double Dot(Vector2d lhs, Vector2d rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y;
        }

        /// <summary>两向量夹角(度, 0~180)</summary>
        public static double Angle(Vector2d from, Vector2d to)
        {
            double denominator = Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (denominator < 1E-15)
            {
                return 0.0;
            }
            double cos = Math.Max(-1.0, Math.Min(1.0, Dot(from, to) / denominator));
            return Math.Acos(cos) * 180.0 / Math.PI;
        }

        public static Vector2d Lerp(Vector2d a, Vector2d b, double t)
        {
            t = Math.Max(0.0, Math.Min(1.0, t));
            return new Vector2d(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public static Vector2d Scale(Vector2d a, Vector2d b)
        {
            return new Vector2d(a.x * b.x, a.y * b.y);
        }

        public static Vector2d Min(Vector2d lhs, Vector2d rhs)
        {
            return new Vector2d(Math.Min(lhs.x, rhs.x), Math.Min(lhs.y, rhs.y));
        }

        public static Vector2d Max(Vector2d lhs, Vector2d rhs)
        {
            return new Vector2d(Math.Max(lhs.x, rhs.x), Math.Max(lhs.y, rhs.y));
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
            return new Vector2d(a.x / d, a.y / d);
        }

        /// <summary>两点距离小于 kEpsilon 即视为相等</summary>
        public static bool operator ==(Vector2d lhs, Vector2d rhs)
        {
            return (lhs - rhs).sqrMagnitude < kEpsilon * kEpsilon;
        }

        public static bool operator !=(Vector2d lhs, Vector2d rhs)
        {
            return !(lhs == rhs);
        }

        public static implicit operator Vector2(Vector2d v)
        {
            return new Vector2((float)v.x, (float)v.y);
        }

        public static implicit operator Vector2d(Vector2 v)
        {
            return new Vector2d(v.x, v.y);
        }

        public static explicit operator Vector3(Vector2d v)
        {
            return new Vector3((float)v.x, (float)v.y, 0f);
        }

        public static explicit operator Vector2d(Vector3 v)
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
            return x.Equals(other.x) && y.Equals(other.y);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5})", x, y);
        }

        public string ToString(string format)
        {
            return string.Format("({0}, {1})", x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture));
        }
    }
}
