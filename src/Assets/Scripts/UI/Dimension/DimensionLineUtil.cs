/*
 * Returns the perpendicular offset from point to the closest point on the infinite line through
 * the two line points, which is zero when point already lies on that line.
 */
using Dest.Math;
using UnityEngine;

namespace Assets.Scripts.UI.Dimension
{
    public class DimensionLineUtil
    {
        public static Vector3 GetVerticallineOnLine(Vector3 linePoint1, Vector3 linePoint2, Vector3 point)
        {
            Vector3 hitpoint;
            Line3 line = Line3.CreateFromTwoPoints(linePoint1, linePoint2);
            Distance.Point3Line3(point, line, out hitpoint);
            return hitpoint - point;
        }
    }
}
