/*
 * Reduces a set of closed polygons to the "minimal" ones: a polygon is kept only if no other
 * polygon in the set lies inside it. To test whether one polygon holds another, it fits a plane to
 * the first polygon and requires every point of the second to lie within 0.01 of that plane. It
 * then rotates both polygons so the plane normal points along Vector3.forward and tests each point
 * in 2D. The graph overload turns traversal vertices into positions, runs the list overload and
 * wraps the surviving positions back into vertices.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.LanreRel.House;
using Dest.Math;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class CalPolygon
    {
        public CalPolygon()
        {

        }
        /// <summary>
        /// The returned vertices are new Vertex objects built from positions, not the graph's own
        /// vertex instances.
        /// </summary>
        public static List<List<GraphTraverse<Vector3>.Vertex>> GetMinPolygon(GraphTraverse<Vector3> graph)
        {//返回最小多边形
            List<List<GraphTraverse<Vector3>.Vertex>> vertexs = graph.getPolygon();
            List<List<Vector3>> v3List = new List<List<Vector3>>();
            vertexs.ForEach(p =>
            {
                List<Vector3> list = new List<Vector3>();
                for (int i = 0; i < p.Count; i++)
                {
                    list.Add(p[i].data);
                }
                v3List.Add(list);
            });
            List<List<Vector3>> returnV3Lists = GetMinPolygon(v3List);
            List<List<GraphTraverse<Vector3>.Vertex>> returnLists = new List<List<GraphTraverse<Vector3>.Vertex>>();
            for (int i = 0; i < returnV3Lists.Count; i++)
            {
                List<GraphTraverse<Vector3>.Vertex> retOne = new List<GraphTraverse<Vector3>.Vertex>();
                returnV3Lists[i].ForEach(v=>
                {
                   retOne.Add(new GraphTraverse<Vector3>.Vertex(v));
                });
                returnLists.Add(retOne);
            }
            return returnLists;
        }
        /// <summary>
        /// Compares every pair, so the cost grows with the square of the count. Example: if square
        /// A holds a smaller coplanar square B, A is dropped because it contains B, and B is kept.
        /// Two identical polygons contain each other, so both are dropped.
        /// </summary>
        public static List<List<Vector3>> GetMinPolygon(List<List<Vector3>> list)
        {
            Debug.Log("传入需要判断的多边形个数是：" + list.Count);
            List<List<Vector3>> returnList = new List<List<Vector3>>();
            for (int i = 0; i < list.Count; i++)
            {
                if (IsMinPolygon(list[i], i, list))
                {
                    returnList.Add(list[i]);
                }
            }
            Debug.Log("判定为最小多边形的个数是：" + returnList.Count);
            return returnList;
        }
        private static bool IsMinPolygon(List<Vector3> list, int index, List<List<Vector3>> all)
        {
            // The candidate at index is skipped so that it is not compared with itself.
            for (int i = 0; i < all.Count; i++)
            {
                if (i == index)
                    continue;
                if (ContainsPolygon(list, all[i]))
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Returns true when every point of p2 is inside p1 or equal to one of p1's vertices.
        /// Points that p1 shares with p2 therefore count as contained whatever the 2D test says.
        /// </summary>
        private static bool ContainsPolygon(List<Vector3> p1, List<Vector3> p2)
        {
            Plane plane = new Plane();
            if (!IsCoplanar(p1, p2, ref plane))
            {
                return false;
            }
            // This rotation maps the plane normal onto forward, so points on the plane share one z
            // value and can be dropped to 2D.
            Quaternion quaternion = Quaternion.FromToRotation(plane.normal, Vector3.forward);
            Polygon2 polygon2 = GetPolygon(p1, quaternion);
            for (int i = 0; i < p2.Count; i++)
            {
                Vector3 v = quaternion * p2[i];
                Vector3 v3 = new Vector3(v.x, v.y);
                bool inP1 = polygon2.ContainsSimple(v3);
                bool inList = p1.Contains(p2[i]);
                Debug.Log("inList = " + inList);
                if (!inP1 && !inList)
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// If the list ends with a copy of its first point, that point is removed from the caller's
        /// list itself. Each point is then rotated, and z is dropped by the Vector3-to-Vector2
        /// conversion.
        /// </summary>
        private static Polygon2 GetPolygon(List<Vector3> list, Quaternion quaternion)
        {
            if (list[list.Count - 1] == list[0])
            {
                list.RemoveAt(list.Count - 1);
            }
            List<Vector2> vector2s = new List<Vector2>();
            list.ForEach(v =>
            {
                Vector3 v3 = quaternion * v;
                vector2s.Add(v3);
            });
            Polygon2 polygon2 = new Polygon2(vector2s.ToArray());
            return polygon2;
        }
        /// <summary>
        /// The plane comes from p1 only and is written back through the ref parameter. p2 counts as
        /// coplanar only if each of its points is at most 0.01 units from that plane.
        /// </summary>
        public static bool IsCoplanar(List<Vector3> p1, List<Vector3> p2, ref Plane plane)
        {
            List<GraphTraverse<Vector3>.Vertex> vertices = new List<GraphTraverse<Vector3>.Vertex>();
            p1.ForEach(v => { vertices.Add(new GraphTraverse<Vector3>.Vertex(v)); });
            Assets.Scripts.LanreRel.House.PolygonPlane.GetPlane(vertices, out plane);
            for (int i = 0; i < p2.Count; i++)
            {
                if (Math.Abs(plane.GetDistanceToPoint(p2[i])) > 0.01)
                    return false;
            }
            return true;
        }
    }
}
