/*
 * Finds three usable points from a point list by walking every 3-element combination in the order
 * PermutationAndCombination returns them and stopping at the first triple that passes a test.
 * GetPlane accepts the first triple for which Circle3.CreateCircumscribed succeeds and sets the
 * plane through it. GetLinearlyIndependentPoint instead rejects triples whose two edge directions
 * coincide or are zero. Both report failure, as false or an empty list, when no triple passes.
 */
using Assets.Scripts.Utils;
using Dest.Math;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.LanreRel.House
{
    public class PolygonPlane
    {
        /// <summary>
        /// 求顶点所在的平面
        /// </summary>
        public static bool GetPlane(List<GraphTraverse<Vector3>.Vertex> vertices,out Plane plane)
        {
            // An out parameter must be assigned before the early returns, so a default plane is
            // set first.
            plane = new Plane();
            if (vertices.Count < 3)
            {
                return false;
            }
            var combs = PermutationAndCombination<GraphTraverse<Vector3>.Vertex>.GetCombination(vertices.ToArray(), 3);
            for (int i = 0; i < combs.Count; i++)
            {
                var vs = combs[i];
                Circle3 c3;
                if (Circle3.CreateCircumscribed(vs[0].data, vs[1].data, vs[2].data, out c3))
                {
                    plane.Set3Points(vs[0].data, vs[1].data, vs[2].data);
                    return true;
                }
            }
            return false;
        }
        public static List<Vector3> GetLinearlyIndependentPoint(List<Vector3> vs)
        {
            var result = new List<Vector3>();
            var vss = PermutationAndCombination<Vector3>.GetCombination(vs.ToArray(), 3);
            // Returns the empty list when GetCombination yields null, for example when there are
            // too few points.
            if (vss == null)
            {
                return result;
            }
            for (int i = 0; i < vss.Count; i++)
            {
                var v = vss[i];
                var v1 = v[1] - v[0];
                var v2 = v[2] - v[0];
                // Unity's == on Vector3 compares approximately, so a triple is rejected when two
                // points coincide or the edges point the same or opposite way;
                // (0,0,0),(1,0,0),(2,0,0) gives both edges normalized to (1,0,0) and fails.
                var isOne = v1.normalized == Vector3.zero || v2.normalized == Vector3.zero
                    || v1.normalized == v2.normalized || v1.normalized == -v2.normalized;
                if (!isOne)
                {
                    result.Add(v[0]);
                    result.Add(v[1]);
                    result.Add(v[2]);
                    return result;
                }
            }
            return result;
        }
    }
}
