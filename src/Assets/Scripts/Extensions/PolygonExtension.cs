/*
 * Flattens a planar 3D polygon into 2D. It computes the Newell normal, takes the first point as
 * origin and the first edge longer than about 1E-05 as the x axis, and builds a world-to-plane
 * matrix from these axes. Every vertex is then mapped through that matrix, keeping x and y.
 */
using System.Collections.Generic;
using Dest.Math;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    /// <summary>
    /// 空间多边形的扩展
    /// </summary>
    public static class PolygonExtension
    {
        /// <summary>
        /// 把共面的空间多边形转成它所在平面上的二维多边形。
        /// 平面坐标系：原点为第一个点，x 为第一条非零边的方向，z 为多边形法线（Newell 法），
        /// y 为 x 绕法线转 90 度。mat 返回世界到该平面坐标系的矩阵，
        /// 用 mat.MultiplyPoint 把其他世界点变到同一平面坐标下再做二维判断。
        /// </summary>
        public static Polygon2 GetPolygon2(this List<Vector3> points, ref Matrix4x4 mat)
        {
            Vector3 normal = Vector3.zero;
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 cur = points[i];
                Vector3 next = points[(i + 1) % points.Count];
                // Newell sums. For the square (0,0,0),(1,0,0),(1,1,0),(0,1,0), only the third edge
                // adds to z, (1−0)·(1+1) = 2, so the normal is (0,0,1); the winding order sets its
                // sign.
                normal.x += (cur.y - next.y) * (cur.z + next.z);
                normal.y += (cur.z - next.z) * (cur.x + next.x);
                normal.z += (cur.x - next.x) * (cur.y + next.y);
            }
            normal = normal.normalized;

            Vector3 origin = points[0];
            Vector3 x = Vector3.zero;
            for (int i = 1; i < points.Count; i++)
            {
                x = points[i] - origin;
                // The 1e-10 limit on the squared length skips points that repeat the origin.
                if (x.sqrMagnitude > 1e-10f)
                {
                    break;
                }
            }
            x = x.normalized;
            Vector3 y = x.V3RotateAround(normal, 90).normalized;
            mat = TransferMatrixUtils.GetTransferMatrixToDefault(new List<Vector3>() { x, y, normal }, origin);

            Vector2[] vertices = new Vector2[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 local = mat.MultiplyPoint(points[i]);
                // local.z is dropped; for coplanar input it is near zero.
                vertices[i] = new Vector2(local.x, local.y);
            }
            return new Polygon2(vertices);
        }
    }
}
