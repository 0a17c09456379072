/*
 * Double-precision circle in metres that intersects an infinite line, working from the foot of the
 * perpendicular dropped from the centre and the half-chord length.
 */
using System;

namespace DestMath
{
    /// <summary>
    /// 双精度圆(m)：圆心与半径。
    /// </summary>
    public class CircleD
    {
        private UnitPoint center;
        private double radius;

        public CircleD(UnitPoint center, double radius)
        {
            this.center = center;
            this.radius = radius;
        }

        /// <summary>
        /// 圆与直线(无限延长)的交点，沿直线方向 P1→P2 先 p1 后 p2。相切时两点相同；
        /// 不相交时两点都取圆心在直线上的垂足(离圆最近的点)。
        /// </summary>
        public void Intersect(Line line, out UnitPoint p1, out UnitPoint p2)
        {
            UnitPoint foot = line.GetProjectction(center);
            double d = line.AbsDistanceTo(center);
            // Pythagoras on the triangle centre–foot–intersection: radius 5 and distance 3 give 25
            // − 9 = 16, so the two points lie 4 to either side of the foot along Direction.
            double halfChordSqr = radius * radius - d * d;
            if (halfChordSqr <= 0)
            {
                p1 = foot;
                p2 = foot;
                return;
            }
            double halfChord = Math.Sqrt(halfChordSqr);
            var dir = line.Direction;
            p1 = new UnitPoint(foot.X - dir.x * halfChord, foot.Y - dir.y * halfChord);
            p2 = new UnitPoint(foot.X + dir.x * halfChord, foot.Y + dir.y * halfChord);
        }
    }
}
