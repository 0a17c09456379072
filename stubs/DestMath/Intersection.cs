// Stand-in for Dest.Math's Intersection class and its result structs (the library can't be had here).
using UnityEngine;

namespace Dest.Math
{
    public enum IntersectionTypes
    {
        Empty,
        Point,
        Segment,
        Line,
        Plane
    }

    public struct Line3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3 Point;
    }

    public struct Ray3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3 Point;
    }

    public struct Segment3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector3 Point;
    }

    public struct Plane3Plane3Intr
    {
        public IntersectionTypes IntersectionType;
        public Line3 Line;
    }

    public struct Line2Circle2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2 Point0;
        public Vector2 Point1;
    }

    public struct Segment2Segment2Intr
    {
        public IntersectionTypes IntersectionType;
        public Vector2 Point0;
    }

    public static class Intersection
    {
        /// <summary>
        /// Line against plane. A crossing gives a Point; a line lying in the plane gives Line
        /// (Point left at the origin's projection, the origin itself); a parallel line gives false.
        /// </summary>
        public static bool FindLine3Plane3(ref Line3 line, ref Plane3 plane, out Line3Plane3Intr info)
        {
            info = new Line3Plane3Intr();
            float t;
            IntersectionTypes type = LinePlane(line.Origin, line.Direction, plane, out t);
            info.IntersectionType = type;
            if (type == IntersectionTypes.Point)
            {
                info.Point = line.Origin + line.Direction * t;
            }
            else if (type == IntersectionTypes.Line)
            {
                info.Point = line.Origin;
            }
            return type != IntersectionTypes.Empty;
        }

        /// <summary>Ray against plane: as for a line, but only crossings at t &gt;= 0 count.</summary>
        public static bool FindRay3Plane3(ref Ray3 ray, ref Plane3 plane, out Ray3Plane3Intr info)
        {
            info = new Ray3Plane3Intr();
            float t;
            IntersectionTypes type = LinePlane(ray.Origin, ray.Direction, plane, out t);
            if (type == IntersectionTypes.Point)
            {
                if (t < -Tol.Zero)
                {
                    return false;
                }
                info.IntersectionType = IntersectionTypes.Point;
                info.Point = ray.Origin + ray.Direction * t;
                return true;
            }
            if (type == IntersectionTypes.Line)
            {
                info.IntersectionType = IntersectionTypes.Line;
                info.Point = ray.Origin;
                return true;
            }
            return false;
        }

        /// <summary>Segment against plane: only crossings between P0 and P1 count.</summary>
        public static bool FindSegment3Plane3(ref Segment3 segment, ref Plane3 plane, out Segment3Plane3Intr info)
        {
            info = new Segment3Plane3Intr();
            float d0 = plane.SignedDistanceTo(segment.P0);
            float d1 = plane.SignedDistanceTo(segment.P1);
            bool on0 = System.Math.Abs(d0) <= Tol.Zero;
            bool on1 = System.Math.Abs(d1) <= Tol.Zero;
            if (on0 && on1)
            {
                info.IntersectionType = IntersectionTypes.Segment;
                info.Point = segment.P0;
                return true;
            }
            if (on0 || on1)
            {
                info.IntersectionType = IntersectionTypes.Point;
                info.Point = on0 ? segment.P0 : segment.P1;
                return true;
            }
            if ((d0 > 0f) == (d1 > 0f))
            {
                return false;
            }
            float t = d0 / (d0 - d1);
            info.IntersectionType = IntersectionTypes.Point;
            info.Point = segment.P0 + (segment.P1 - segment.P0) * t;
            return true;
        }

        /// <summary>
        /// Two planes: crossing planes give their common Line (unit direction Cross(n0, n1));
        /// equal planes give Plane; parallel distinct planes give false.
        /// </summary>
        public static bool FindPlane3Plane3(ref Plane3 plane0, ref Plane3 plane1, out Plane3Plane3Intr info)
        {
            info = new Plane3Plane3Intr();
            Vector3 n0 = plane0.Normal;
            Vector3 n1 = plane1.Normal;
            Vector3 dir = Vector3.Cross(n0, n1);
            double dot = Vector3.Dot(n0, n1);
            double det = 1.0 - dot * dot;
            if (dir.sqrMagnitude < Tol.Zero * Tol.Zero || det <= 0.0)
            {
                float c1 = dot >= 0 ? plane1.Constant : -plane1.Constant;
                if (System.Math.Abs(plane0.Constant - c1) <= Tol.Zero)
                {
                    info.IntersectionType = IntersectionTypes.Plane;
                    return true;
                }
                return false;
            }
            double a = (plane0.Constant - dot * plane1.Constant) / det;
            double b = (plane1.Constant - dot * plane0.Constant) / det;
            Vector3 origin = n0 * (float)a + n1 * (float)b;
            info.IntersectionType = IntersectionTypes.Line;
            info.Line = new Line3(origin, dir.normalized);
            return true;
        }

        /// <summary>Whether the line comes within the circle's radius of its centre.</summary>
        public static bool TestLine2Circle2(ref Line2 line, ref Circle2 circle)
        {
            float dist = PointLine2(circle.Center, line.Origin, line.Direction, out _);
            return dist <= circle.Radius + Tol.Zero;
        }

        /// <summary>
        /// Line against circle: two points (Point0 before Point1 along the direction), one (Point0 =
        /// Point1) for a tangent, or false when they miss.
        /// </summary>
        public static bool FindLine2Circle2(ref Line2 line, ref Circle2 circle, out Line2Circle2Intr info)
        {
            info = new Line2Circle2Intr();
            Vector2 d = line.Direction;
            Vector2 diff = line.Origin - circle.Center;
            double a2 = (double)d.x * d.x + (double)d.y * d.y;
            if (a2 <= 0.0)
            {
                return false;
            }
            double a1 = (double)d.x * diff.x + (double)d.y * diff.y;
            double a0 = (double)diff.x * diff.x + (double)diff.y * diff.y - (double)circle.Radius * circle.Radius;
            double discr = a1 * a1 - a2 * a0;
            double tol = Tol.Zero * System.Math.Max(1.0, a1 * a1);
            if (discr < -tol)
            {
                return false;
            }
            info.IntersectionType = IntersectionTypes.Point;
            if (discr <= tol)
            {
                double t = -a1 / a2;
                info.Point0 = line.Origin + d * (float)t;
                info.Point1 = info.Point0;
                return true;
            }
            double root = System.Math.Sqrt(discr);
            double t0 = (-a1 - root) / a2;
            double t1 = (-a1 + root) / a2;
            info.Point0 = line.Origin + d * (float)t0;
            info.Point1 = line.Origin + d * (float)t1;
            return true;
        }

        /// <summary>
        /// Two segments: a single crossing gives Point (Point0); collinear overlapping segments
        /// give Segment (Point0 its start, or Point when they only touch); otherwise false.
        /// </summary>
        public static bool FindSegment2Segment2(ref Segment2 segment0, ref Segment2 segment1, out Segment2Segment2Intr info)
        {
            info = new Segment2Segment2Intr();
            Vector2 p = segment0.P0;
            Vector2 r = segment0.P1 - segment0.P0;
            Vector2 q = segment1.P0;
            Vector2 s = segment1.P1 - segment1.P0;
            double rxs = (double)r.x * s.y - (double)r.y * s.x;
            Vector2 qp = q - p;
            double qpxr = (double)qp.x * r.y - (double)qp.y * r.x;
            double rr = (double)r.x * r.x + (double)r.y * r.y;
            double ss = (double)s.x * s.x + (double)s.y * s.y;
            double eps = Tol.Zero;

            if (System.Math.Abs(rxs) <= eps * System.Math.Sqrt(rr * ss))
            {
                // Parallel: an overlap only when collinear.
                if (System.Math.Abs(qpxr) > eps * System.Math.Sqrt(System.Math.Max(rr, 1e-30)) || rr == 0.0)
                {
                    return false;
                }
                double t0 = ((double)qp.x * r.x + (double)qp.y * r.y) / rr;
                double t1 = t0 + ((double)s.x * r.x + (double)s.y * r.y) / rr;
                double lo = System.Math.Max(0.0, System.Math.Min(t0, t1));
                double hi = System.Math.Min(1.0, System.Math.Max(t0, t1));
                if (lo > hi + eps)
                {
                    return false;
                }
                info.Point0 = p + r * (float)lo;
                if (hi - lo <= eps)
                {
                    info.IntersectionType = IntersectionTypes.Point;
                }
                else
                {
                    info.IntersectionType = IntersectionTypes.Segment;
                }
                return true;
            }

            double t = ((double)qp.x * s.y - (double)qp.y * s.x) / rxs;
            double u = qpxr / rxs;
            if (t < -eps || t > 1.0 + eps || u < -eps || u > 1.0 + eps)
            {
                return false;
            }
            info.IntersectionType = IntersectionTypes.Point;
            info.Point0 = p + r * (float)t;
            return true;
        }

        private static IntersectionTypes LinePlane(Vector3 origin, Vector3 direction, Plane3 plane, out float t)
        {
            float denom = Vector3.Dot(plane.Normal, direction);
            float num = plane.Constant - Vector3.Dot(plane.Normal, origin);
            if (System.Math.Abs(denom) > Tol.Zero * System.Math.Max(1f, direction.magnitude))
            {
                t = num / denom;
                return IntersectionTypes.Point;
            }
            t = 0f;
            return System.Math.Abs(num) <= Tol.Zero ? IntersectionTypes.Line : IntersectionTypes.Empty;
        }

        internal static float PointLine2(Vector2 point, Vector2 origin, Vector2 direction, out Vector2 closest)
        {
            float dd = Vector2.Dot(direction, direction);
            float t = dd > 0f ? Vector2.Dot(point - origin, direction) / dd : 0f;
            closest = origin + direction * t;
            return (point - closest).magnitude;
        }
    }
}
