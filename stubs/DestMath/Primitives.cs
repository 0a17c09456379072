// Stand-in for Dest.Math's primitives (Line2/3, Ray3, Segment2/3, Plane3, Circle2/3) (the library can't be had here).
using UnityEngine;

namespace Dest.Math
{
    internal static class Tol
    {
        public const float Zero = 1e-5f;
    }

    /// <summary>An infinite line: Origin + t * Direction.</summary>
    public struct Line3
    {
        public Vector3 Origin;
        public Vector3 Direction;

        public Line3(Vector3 origin, Vector3 direction)
        {
            Origin = origin;
            Direction = direction;
        }

        /// <summary>Line through p0 and p1, with a unit direction from p0 to p1.</summary>
        public static Line3 CreateFromTwoPoints(Vector3 p0, Vector3 p1)
        {
            return new Line3(p0, (p1 - p0).normalized);
        }
    }

    public struct Line2
    {
        public Vector2 Origin;
        public Vector2 Direction;

        public Line2(Vector2 origin, Vector2 direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public static Line2 CreateFromTwoPoints(Vector2 p0, Vector2 p1)
        {
            return new Line2(p0, (p1 - p0).normalized);
        }
    }

    /// <summary>A ray: Origin + t * Direction, t &gt;= 0.</summary>
    public struct Ray3
    {
        public Vector3 Origin;
        public Vector3 Direction;

        public Ray3(Vector3 origin, Vector3 direction)
        {
            Origin = origin;
            Direction = direction;
        }
    }

    /// <summary>A segment from P0 to P1.</summary>
    public struct Segment3
    {
        public Vector3 P0;
        public Vector3 P1;

        public Segment3(Vector3 p0, Vector3 p1)
        {
            P0 = p0;
            P1 = p1;
        }
    }

    public struct Segment2
    {
        public Vector2 P0;
        public Vector2 P1;

        public Segment2(Vector2 p0, Vector2 p1)
        {
            P0 = p0;
            P1 = p1;
        }
    }

    /// <summary>A plane Dot(Normal, X) = Constant with a unit Normal.</summary>
    public struct Plane3
    {
        public Vector3 Normal;
        public float Constant;

        /// <summary>Plane through point with the given normal (normalised here).</summary>
        public Plane3(Vector3 normal, Vector3 point)
        {
            Normal = normal.normalized;
            Constant = Vector3.Dot(Normal, point);
        }

        /// <summary>Plane through three points; the normal is Cross(p1 - p0, p2 - p0), normalised.</summary>
        public Plane3(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            Normal = Vector3.Cross(p1 - p0, p2 - p0).normalized;
            Constant = Vector3.Dot(Normal, p0);
        }

        public float SignedDistanceTo(Vector3 point)
        {
            return Vector3.Dot(Normal, point) - Constant;
        }
    }

    public struct Circle2
    {
        public Vector2 Center;
        public float Radius;

        public Circle2(ref Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public Circle2(Vector2 center, float radius)
        {
            Center = center;
            Radius = radius;
        }
    }

    /// <summary>A circle in 3D: Center and Radius.</summary>
    public struct Circle3
    {
        public Vector3 Center;
        public float Radius;

        public Circle3(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>
        /// The circle through three points. Returns false (and a zero circle) when they are
        /// collinear or coincide.
        /// </summary>
        public static bool CreateCircumscribed(Vector3 v0, Vector3 v1, Vector3 v2, out Circle3 circle)
        {
            // Computed in double: the points are often far from the origin relative to the arc.
            double ax = v1.x - v0.x, ay = v1.y - v0.y, az = v1.z - v0.z;
            double bx = v2.x - v0.x, by = v2.y - v0.y, bz = v2.z - v0.z;
            double nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx;
            double n2 = nx * nx + ny * ny + nz * nz;
            double a2 = ax * ax + ay * ay + az * az, b2 = bx * bx + by * by + bz * bz;
            if (n2 <= 1e-12 * a2 * b2 || n2 == 0.0)
            {
                circle = new Circle3();
                return false;
            }
            // center - v0 = (|a|^2 (b x n) + |b|^2 (n x a)) / (2 |n|^2), n = a x b
            double bnx = by * nz - bz * ny, bny = bz * nx - bx * nz, bnz = bx * ny - by * nx;
            double nax = ny * az - nz * ay, nay = nz * ax - nx * az, naz = nx * ay - ny * ax;
            double k = 1.0 / (2.0 * n2);
            double cx = (a2 * bnx + b2 * nax) * k, cy = (a2 * bny + b2 * nay) * k, cz = (a2 * bnz + b2 * naz) * k;
            circle = new Circle3(
                new Vector3((float)(v0.x + cx), (float)(v0.y + cy), (float)(v0.z + cz)),
                (float)System.Math.Sqrt(cx * cx + cy * cy + cz * cz));
            return true;
        }
    }
}
