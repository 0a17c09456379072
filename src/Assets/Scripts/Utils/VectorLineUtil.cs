/*
 * Draws polylines as chains of Biaozhu segments grouped under one new VectorLine object;
 * DrawPolygon closes a polygon's outline and passes it to Draw.
 */
using System.Collections.Generic;
using Assets.Scripts.App.Module.Design;
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class VectorLineUtil
    {
        public VectorLineUtil()
        {

        }

        public static void Draw(List<Vector3> list)
        {
            GameObject lineRoot = new GameObject("VectorLine");
            // N points give N-1 segments, each given its index as a string; fewer than two points
            // leave only the empty root object.
            for (int i = 0; i < list.Count - 1; i++)
            {
                var biaozhu = new Biaozhu("biaozhu");
                biaozhu.SetPoint(list[i], list[i + 1]);
                biaozhu.Draw(-0.2f, i + string.Empty);
                biaozhu.Root.transform.parent = lineRoot.transform;
            }
        }

        public static void DrawPolygon(Polygon frontp)
        {
            List<Vector3> list = new List<UnityEngine.Vector3>();
            for (int i = 0; i < frontp.Vertices.Length; i++)
            {
                list.Add(frontp.Vertices[i].Position);
            }
            // Repeating the first vertex closes the outline; a polygon with no vertices throws
            // here.
            list.Add(list[0]);
            Draw(list);
        }

    }
}
