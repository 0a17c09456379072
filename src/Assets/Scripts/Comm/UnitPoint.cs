// The Comm model files (AnyFrame, Bar, VirtualSunHouseHelper, ...) use UnitPoint and Line without
// importing DestMath, while FrameBar and FrameCAS name or import DestMath; one global import serves both.
global using DestMath;
using System;
using System.Globalization;
using Assets.Scripts.Comm;
using UnityEngine;

namespace DestMath
{
    /// <summary>
    /// CAD 式的平面点(m)，双精度。与 Line/CircleD 一起做投影、平移和求交。
    /// </summary>
    [Serializable]
    public struct UnitPoint
    {
        public double X;
        public double Y;

        public UnitPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public UnitPoint(Vector2 pt)
        {
            X = pt.x;
            Y = pt.y;
        }

        public UnitPoint(Vector2d pt)
        {
            X = pt.x;
            Y = pt.y;
        }

        /// <summary>沿向量 offset 平移后的新点(本点不变)</summary>
        public UnitPoint Move(Vector2d offset)
        {
            return new UnitPoint(X + offset.x, Y + offset.y);
        }

        /// <summary>两点间距离(m)</summary>
        public double DistanceTo(UnitPoint other)
        {
            double dx = other.X - X;
            double dy = other.Y - Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public Vector2 ToVector2()
        {
            return new Vector2((float)X, (float)Y);
        }

        public Vector2d ToVector2d()
        {
            return new Vector2d(X, Y);
        }

    }
}
