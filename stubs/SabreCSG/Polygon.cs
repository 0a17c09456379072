// Stand-in for SabreCSG's Polygon (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    /// <summary>
    /// A planar convex or concave face given by its vertices in order. As in Unity, the front side
    /// is the one from which the vertices go round clockwise; Plane.normal points to that side.
    /// </summary>
    public class Polygon : IDeepCopyable<Polygon>
    {
        private Vertex[] vertices;
        private Material material;
        private bool excludeFromFinal;
        private bool userExcludeFromFinal;
        private int uniqueIndex = -1;
        private Plane cachedPlane;
        private bool planeCached;

        public Polygon(Vertex[] vertices, Material material, bool isExcludedFromFinal, bool userExcludeFromFinal, int uniqueIndex = -1)
        {
            this.vertices = vertices;
            this.material = material;
            this.excludeFromFinal = isExcludedFromFinal;
            this.userExcludeFromFinal = userExcludeFromFinal;
            this.uniqueIndex = uniqueIndex;
            CalculatePlane();
        }

        public Polygon(Vertex[] vertices, Material material)
            : this(vertices, material, false, false, -1)
        {
        }

        public Vertex[] Vertices
        {
            get { return vertices; }
            set
            {
                vertices = value;
                CalculatePlane();
            }
        }

        public Material Material
        {
            get { return material; }
            set { material = value; }
        }

        /// <summary>Identifies a source polygon and the built polygons made from it (-1 until a model assigns one).</summary>
        public int UniqueIndex
        {
            get { return uniqueIndex; }
            set { uniqueIndex = value; }
        }

        public Plane Plane
        {
            get
            {
                if (!planeCached)
                {
                    CalculatePlane();
                }
                return cachedPlane;
            }
        }

        /// <summary>Replaces the plane computed from the vertices until the vertices change.</summary>
        public void SetCachedPlane(Plane plane)
        {
            cachedPlane = plane;
            planeCached = true;
        }

        /// <summary>
        /// The plane through the vertices, by Newell's method so that collinear leading vertices
        /// or a slightly bent outline still give the best fitting plane; its normal has the
        /// direction of Cross(v1 - v0, v2 - v0) for a convex outline.
        /// </summary>
        internal void CalculatePlane()
        {
            if (vertices == null || vertices.Length == 0)
            {
                cachedPlane = new Plane(Vector3.up, 0f);
                planeCached = true;
                return;
            }
            double nx = 0, ny = 0, nz = 0;
            Vector3 centre = Vector3.zero;
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 a = vertices[i].Position;
                Vector3 b = vertices[(i + 1) % vertices.Length].Position;
                nx += ((double)a.y - b.y) * ((double)a.z + b.z);
                ny += ((double)a.z - b.z) * ((double)a.x + b.x);
                nz += ((double)a.x - b.x) * ((double)a.y + b.y);
                centre += a;
            }
            centre /= vertices.Length;
            Vector3 normal = new Vector3((float)nx, (float)ny, (float)nz);
            double len = System.Math.Sqrt(nx * nx + ny * ny + nz * nz);
            normal = len > 0 ? normal / (float)len : Vector3.zero;
            cachedPlane = new Plane(normal, centre);
            planeCached = true;
        }

        public Vector3 GetNormal()
        {
            return Plane.normal;
        }

        /// <summary>Sets every vertex normal to the plane's normal.</summary>
        public void ResetVertexNormals()
        {
            Vector3 normal = Plane.normal;
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].Normal = normal;
            }
        }

        /// <summary>Sets every vertex normal to the given normal; the plane is unchanged.</summary>
        public void SetNormal(Vector3 normal)
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].Normal = normal;
            }
        }

        /// <summary>Reverses the vertex normals only; the winding and plane are unchanged.</summary>
        public void FlipNormal()
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].Normal = -vertices[i].Normal;
            }
        }

        /// <summary>Turns the face round: reverses the winding, the vertex normals and the plane.</summary>
        public void Flip()
        {
            System.Array.Reverse(vertices);
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].Normal = -vertices[i].Normal;
            }
            Plane plane = Plane;
            plane.Flip();
            cachedPlane = plane;
            planeCached = true;
        }

        public void SetVertices(Vertex[] newVertices)
        {
            Vertices = newVertices;
        }

        /// <summary>Moves the vertices by the matrix (positions as points, normals as directions).</summary>
        public void Transfer(Matrix4x4 matrix)
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                vertices[i].Position = matrix.MultiplyPoint(vertices[i].Position);
                vertices[i].Normal = matrix.MultiplyVector(vertices[i].Normal).normalized;
            }
            CalculatePlane();
        }

        /// <summary>Drops vertices at the position of the one before (including a last one repeating the first).</summary>
        public void VertexDeduplicate()
        {
            if (vertices == null || vertices.Length < 2)
            {
                return;
            }
            List<Vertex> kept = new List<Vertex>(vertices.Length);
            for (int i = 0; i < vertices.Length; i++)
            {
                if (kept.Count > 0 && kept[kept.Count - 1].Position == vertices[i].Position)
                {
                    continue;
                }
                kept.Add(vertices[i]);
            }
            while (kept.Count > 1 && kept[kept.Count - 1].Position == kept[0].Position)
            {
                kept.RemoveAt(kept.Count - 1);
            }
            if (kept.Count != vertices.Length)
            {
                // Repeated points add nothing to the plane, so a cached plane stays valid.
                vertices = kept.ToArray();
            }
        }

        /// <summary>The mean of the vertex positions.</summary>
        public Vector3 GetCenterPoint()
        {
            Vector3 sum = Vector3.zero;
            for (int i = 0; i < vertices.Length; i++)
            {
                sum += vertices[i].Position;
            }
            return vertices.Length > 0 ? sum / vertices.Length : sum;
        }

        public Bounds GetBounds()
        {
            if (vertices.Length == 0)
            {
                return new Bounds();
            }
            Bounds bounds = new Bounds(vertices[0].Position, Vector3.zero);
            for (int i = 1; i < vertices.Length; i++)
            {
                bounds.Encapsulate(vertices[i].Position);
            }
            return bounds;
        }

        public Vector3[] GetPositions()
        {
            Vector3[] result = new Vector3[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                result[i] = vertices[i].Position;
            }
            return result;
        }

        public Vector2[] GetUVs()
        {
            Vector2[] result = new Vector2[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                result[i] = vertices[i].UV;
            }
            return result;
        }

        public Vector3[] GetNormals()
        {
            Vector3[] result = new Vector3[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                result[i] = vertices[i].Normal;
            }
            return result;
        }

        /// <summary>
        /// Triangle indices for the face (offset added to each), by ear clipping in the face's
        /// plane so that concave outlines are covered; triangles keep the vertices' winding.
        /// </summary>
        public int[] Triangulate(int offset)
        {
            int n = vertices.Length;
            if (n < 3)
            {
                return new int[0];
            }
            Vector3 normal = Plane.normal;
            if (normal == Vector3.zero)
            {
                normal = Vector3.up;
            }
            Vector3 axisU = Vector3.Cross(normal, Mathf.Abs(normal.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
            Vector3 axisV = Vector3.Cross(normal, axisU);
            double[] xs = new double[n];
            double[] ys = new double[n];
            for (int i = 0; i < n; i++)
            {
                xs[i] = Vector3.Dot(vertices[i].Position, axisU);
                ys[i] = Vector3.Dot(vertices[i].Position, axisV);
            }
            List<int> loop = new List<int>(n);
            for (int i = 0; i < n; i++)
            {
                loop.Add(i);
            }
            double area = 0;
            for (int i = 0, j = n - 1; i < n; j = i, i++)
            {
                area += xs[j] * ys[i] - xs[i] * ys[j];
            }
            double sign = area >= 0 ? 1.0 : -1.0;
            List<int> result = new List<int>((n - 2) * 3);
            int guard = 0;
            while (loop.Count > 3 && guard < n * n)
            {
                guard++;
                bool clipped = false;
                for (int k = 0; k < loop.Count; k++)
                {
                    int ia = loop[(k + loop.Count - 1) % loop.Count];
                    int ib = loop[k];
                    int ic = loop[(k + 1) % loop.Count];
                    double cross = (xs[ib] - xs[ia]) * (ys[ic] - ys[ia]) - (ys[ib] - ys[ia]) * (xs[ic] - xs[ia]);
                    if (cross * sign <= 0)
                    {
                        continue;
                    }
                    bool empty = true;
                    for (int m = 0; m < loop.Count && empty; m++)
                    {
                        int ip = loop[m];
                        if (ip == ia || ip == ib || ip == ic)
                        {
                            continue;
                        }
                        if (InTriangle(xs[ip], ys[ip], xs[ia], ys[ia], xs[ib], ys[ib], xs[ic], ys[ic], sign))
                        {
                            empty = false;
                        }
                    }
                    if (!empty)
                    {
                        continue;
                    }
                    result.Add(offset + ia);
                    result.Add(offset + ib);
                    result.Add(offset + ic);
                    loop.RemoveAt(k);
                    clipped = true;
                    break;
                }
                if (!clipped)
                {
                    break;
                }
            }
            // What is left (a triangle, or a degenerate rest) is closed as a fan.
            for (int k = 1; k + 1 < loop.Count; k++)
            {
                result.Add(offset + loop[0]);
                result.Add(offset + loop[k]);
                result.Add(offset + loop[k + 1]);
            }
            return result.ToArray();
        }

        private static bool InTriangle(double px, double py, double ax, double ay, double bx, double by, double cx, double cy, double sign)
        {
            double d1 = ((bx - ax) * (py - ay) - (by - ay) * (px - ax)) * sign;
            double d2 = ((cx - bx) * (py - by) - (cy - by) * (px - bx)) * sign;
            double d3 = ((ax - cx) * (py - cy) - (ay - cy) * (px - cx)) * sign;
            return d1 >= 0 && d2 >= 0 && d3 >= 0;
        }

        public Polygon DeepCopy()
        {
            Vertex[] copies = new Vertex[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                copies[i] = vertices[i].DeepCopy();
            }
            Polygon copy = new Polygon(copies, material, excludeFromFinal, userExcludeFromFinal, uniqueIndex);
            if (planeCached)
            {
                copy.SetCachedPlane(cachedPlane);
            }
            return copy;
        }
    }
}
