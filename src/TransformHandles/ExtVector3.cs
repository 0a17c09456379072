/*
 * Small vector helpers built on dot and cross products.
 */
using System;
using UnityEngine;

namespace TransformHandles
{
    public static class ExtVector3
    {
        /// <summary>
        /// Signed length of vector along direction; without normalizing, a non-unit direction
        /// scales the result.
        /// </summary>
        public static float MagnitudeInDirection(Vector3 vector, Vector3 direction, bool normalizeParameters = true)
        {
            if (normalizeParameters)
                direction.Normalize();
            return Vector3.Dot(vector, direction);
        }

        public static Vector3 Abs(this Vector3 vector)
        {
            return new Vector3(Mathf.Abs(vector.x), Mathf.Abs(vector.y), Mathf.Abs(vector.z));
        }

        /// <summary>
        /// Opposite directions count too; for unit vectors 0.0001 admits angles under about 0.57
        /// degrees.
        /// </summary>
        public static bool IsParallel(Vector3 direction, Vector3 otherDirection, float precision = 0.0001f)
        {
            return Vector3.Cross(direction, otherDirection).sqrMagnitude < precision;
        }

        public static bool IsInDirection(Vector3 direction, Vector3 otherDirection)
        {
            // Perpendicular vectors give 0 and count as not in the direction.
            return Vector3.Dot(direction, otherDirection) > 0;
        }
    }
}
