// Stand-in for SabreCSG's SurfaceUtility and UVOrientation (the plug-in can't be had here).
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    public struct UVOrientation
    {
        public Vector3 NorthVector;
        public Vector3 EastVector;
    }

    public static class SurfaceUtility
    {
        /// <summary>
        /// World-space texture axes on the polygon's face: north is world up laid onto the face
        /// (world forward for floors and ceilings), east is Cross(normal, north).
        /// </summary>
        public static UVOrientation GetNorthEastVectors(Polygon polygon, Transform brushTransform)
        {
            Vector3 normal = brushTransform.TransformDirection(polygon.Plane.normal).normalized;
            Vector3 reference = Mathf.Abs(Vector3.Dot(normal, Vector3.up)) > 0.99f ? Vector3.forward : Vector3.up;
            Vector3 north = (reference - normal * Vector3.Dot(reference, normal)).normalized;
            Vector3 east = Vector3.Cross(normal, north).normalized;
            return new UVOrientation { NorthVector = north, EastVector = east };
        }
    }
}
