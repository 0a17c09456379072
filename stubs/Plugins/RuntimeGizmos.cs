// Stand-in for the RuntimeGizmos plug-in's Geometry and ExtVector3 helpers (the plug-in can't be had here).
using UnityEngine;

namespace RuntimeGizmos
{
    public static class Geometry
    {
        /// <summary>Where the line through linePoint along lineVec meets the plane; Vector3.zero when parallel.</summary>
        public static Vector3 LinePlaneIntersect(Vector3 linePoint, Vector3 lineVec, Vector3 planePoint, Vector3 planeNormal)
        {
            float denominator = Vector3.Dot(lineVec, planeNormal);
            if (Mathf.Abs(denominator) < 1e-6f)
            {
                return Vector3.zero;
            }
            float t = Vector3.Dot(planePoint - linePoint, planeNormal) / denominator;
            return linePoint + lineVec * t;
        }
    }

    public static class ExtVector3
    {
        /// <summary>The signed length of vector along direction.</summary>
        public static float MagnitudeInDirection(Vector3 vector, Vector3 direction, bool normalizeParameters = true)
        {
            if (normalizeParameters)
            {
                direction = direction.normalized;
            }
            return Vector3.Dot(vector, direction);
        }
    }
}
