// Stand-in for SabreCSG's ClipUtility (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    public static class ClipUtility
    {
        /// <summary>
        /// Cuts a convex brush by a plane given in the brush's local space: the brush keeps the part
        /// behind the plane, closed by a cap facing along the plane's normal. With keepBothSides the
        /// part in front becomes a new brush of the same model, whose object is returned; otherwise
        /// null is returned.
        /// </summary>
        public static GameObject ApplyClipPlane(PrimitiveBrush brush, Plane localClipPlane, bool keepBothSides = true)
        {
            Polygon[] source = brush.GetPolygons();
            Polygon[] back = Clip(source, localClipPlane);
            Polygon[] front = keepBothSides ? Clip(source, localClipPlane.flipped) : null;
            brush.SetPolygons(back);
            if (!keepBothSides)
            {
                return null;
            }
            CSGModelBase model = brush.GetComponentInParent<CSGModelBase>();
            if (model == null)
            {
                return null;
            }
            GameObject other = model.CreateCustomBrush(front);
            other.transform.localPosition = brush.transform.localPosition;
            other.transform.localRotation = brush.transform.localRotation;
            other.transform.localScale = brush.transform.localScale;
            return other;
        }

        /// <summary>Keeps what lies on the plane's back side, and closes the cut with a cap.</summary>
        private static Polygon[] Clip(Polygon[] polygons, Plane plane)
        {
            List<Polygon> result = new List<Polygon>();
            List<Vector3> cut = new List<Vector3>();
            Material capMaterial = null;
            foreach (Polygon polygon in polygons)
            {
                Vertex[] vertices = polygon.Vertices;
                List<Vertex> kept = new List<Vertex>();
                for (int i = 0; i < vertices.Length; i++)
                {
                    Vertex a = vertices[i];
                    Vertex b = vertices[(i + 1) % vertices.Length];
                    float da = plane.GetDistanceToPoint(a.Position);
                    float db = plane.GetDistanceToPoint(b.Position);
                    if (da <= 0f)
                    {
                        kept.Add(a.DeepCopy());
                    }
                    if ((da < 0f && db > 0f) || (da > 0f && db < 0f))
                    {
                        float t = da / (da - db);
                        Vertex mid = new Vertex(Vector3.Lerp(a.Position, b.Position, t), a.Normal, Vector2.Lerp(a.UV, b.UV, t));
                        kept.Add(mid);
                        cut.Add(mid.Position);
                    }
                    else if (da == 0f)
                    {
                        cut.Add(a.Position);
                    }
                }
                if (kept.Count >= 3)
                {
                    Polygon part = new Polygon(kept.ToArray(), polygon.Material);
                    part.UniqueIndex = polygon.UniqueIndex;
                    result.Add(part);
                    capMaterial = capMaterial ?? polygon.Material;
                }
            }
            Polygon cap = Cap(cut, plane, capMaterial);
            if (cap != null)
            {
                result.Add(cap);
            }
            return result.ToArray();
        }

        /// <summary>The cut points ordered round their centre on the plane, facing along the normal.</summary>
        private static Polygon Cap(List<Vector3> points, Plane plane, Material material)
        {
            List<Vector3> unique = new List<Vector3>();
            foreach (Vector3 p in points)
            {
                if (!unique.Exists(q => (q - p).sqrMagnitude < 1e-10f))
                {
                    unique.Add(p);
                }
            }
            if (unique.Count < 3)
            {
                return null;
            }
            Vector3 centre = Vector3.zero;
            foreach (Vector3 p in unique)
            {
                centre += p;
            }
            centre /= unique.Count;
            Vector3 normal = plane.normal;
            Vector3 axisU = (unique[0] - centre).normalized;
            Vector3 axisV = Vector3.Cross(normal, axisU);
            unique.Sort((p, q) =>
            {
                float ap = Mathf.Atan2(Vector3.Dot(p - centre, axisV), Vector3.Dot(p - centre, axisU));
                float aq = Mathf.Atan2(Vector3.Dot(q - centre, axisV), Vector3.Dot(q - centre, axisU));
                return ap.CompareTo(aq);
            });
            Vertex[] vertices = new Vertex[unique.Count];
            for (int i = 0; i < unique.Count; i++)
            {
                vertices[i] = new Vertex(unique[i], normal, Vector2.zero);
            }
            Polygon cap = new Polygon(vertices, material);
            if (Vector3.Dot(cap.Plane.normal, normal) < 0f)
            {
                System.Array.Reverse(vertices);
                cap.SetVertices(vertices);
            }
            cap.ResetVertexNormals();
            return cap;
        }
    }
}
