// Stand-in for Dest.Math's Distance class and Vector3ex (the library can't be had here).
using UnityEngine;

namespace Dest.Math
{
    public static class Distance
    {
        /// <summary>Distance from point to the segment; closestPoint is the nearest point on it.</summary>
        public static float Point3Segment3(ref Vector3 point, ref Segment3 segment, out Vector3 closestPoint)
        {
            Vector3 ab = segment.P1 - segment.P0;
            float len2 = ab.sqrMagnitude;
            float t = len2 > 0f ? Vector3.Dot(point - segment.P0, ab) / len2 : 0f;
            if (t < 0f) t = 0f;
            else if (t > 1f) t = 1f;
            closestPoint = segment.P0 + ab * t;
            return (point - closestPoint).magnitude;
        }

        /// <summary>Distance from point to the infinite line; closestPoint is its foot on the line.</summary>
        public static float Point3Line3(ref Vector3 point, ref Line3 line, out Vector3 closestPoint)
        {
            float dd = line.Direction.sqrMagnitude;
            float t = dd > 0f ? Vector3.Dot(point - line.Origin, line.Direction) / dd : 0f;
            closestPoint = line.Origin + line.Direction * t;
            return (point - closestPoint).magnitude;
        }

        public static float Point3Line3(Vector3 point, Line3 line, out Vector3 closestPoint)
        {
            return Point3Line3(ref point, ref line, out closestPoint);
        }
    }

    public static class Vector3ex
    {
        /// <summary>The vector's length (also usable as an extension method).</summary>
        public static float Length(this Vector3 vector)
        {
            return vector.magnitude;
        }
    }
}
