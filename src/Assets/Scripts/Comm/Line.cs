/*
 * Keeps only the two endpoints and derives everything on demand. Normal is built from Direction,
 * and both distances build on Normal. The projection works from the raw endpoint difference, so it
 * needs no normalization.
 */
using System;
using Assets.Scripts.Comm;
using UnityEngine;

namespace DestMath
{
    /// <summary>
    /// 由两点确定的直线(m)。方向为 P1→P2，法线 Normal 为方向逆时针旋转 90 度的单位向量，
    /// 所以自左向右的线法线朝上(GetLineUpPt 沿 +Normal 移动)。
    /// </summary>
    public class Line
    {
        private UnitPoint p1;
        private UnitPoint p2;

        public Line(UnitPoint p1, UnitPoint p2)
        {
            this.p1 = p1;
            this.p2 = p2;
        }

        public Line(Vector2d p1, Vector2d p2)
            : this(new UnitPoint(p1), new UnitPoint(p2))
        {
        }

        public Line(Vector2 p1, Vector2 p2)
            : this(new UnitPoint(p1), new UnitPoint(p2))
        {
        }

        /// <summary>
        /// The z components are dropped, so 3D points are flattened onto the XY plane.
        /// </summary>
        public Line(Vector3 p1, Vector3 p2)
            : this(new UnitPoint(p1.x, p1.y), new UnitPoint(p2.x, p2.y))
        {
        }

        /// <summary>单位方向向量 P1→P2；两点重合时为零向量</summary>
        public Vector2d Direction
        {
            // If the endpoints lie within 1E-05 of each other, normalized yields zero, which makes
            // Normal zero and every distance 0.
            get { return new Vector2d(p2.X - p1.X, p2.Y - p1.Y).normalized; }
        }

        /// <summary>单位法线(方向逆时针转 90 度)</summary>
        public Vector2d Normal
        {
            get
            {
                Vector2d dir = Direction;
                return new Vector2d(-dir.y, dir.x);
            }
        }

        /// <summary>点到直线的有向距离：在法线一侧为正</summary>
        public double DistanceTo(UnitPoint pt)
        {
            Vector2d normal = Normal;
            // Dot product of pt − P1 with the unit normal; e.g. P1 (0,0), P2 (2,0), pt (1,3) gives
            // normal (0,1) and distance 3, while pt (1,-3) gives -3.
            return (pt.X - p1.X) * normal.x + (pt.Y - p1.Y) * normal.y;
        }

        /// <summary>点到直线的距离(非负)</summary>
        public double AbsDistanceTo(UnitPoint pt)
        {
            return Math.Abs(DistanceTo(pt));
        }

        /// <summary>点在直线(无限延长)上的垂足；两点重合时返回 P1</summary>
        public UnitPoint GetProjectction(UnitPoint pt)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double lengthSqr = dx * dx + dy * dy;
            // The test is on squared length, so endpoints closer than 1E-10 are treated as one
            // point instead of dividing by almost zero.
            if (lengthSqr < 1E-20)
            {
                return p1;
            }
            // t is the position along P1→P2, 0 at P1 and 1 at P2, and values outside 0..1 are
            // kept; e.g. P2 (2,0), pt (3,1) gives t 1.5 and foot (3,0).
            double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / lengthSqr;
            return new UnitPoint(p1.X + t * dx, p1.Y + t * dy);
        }
    }
}
