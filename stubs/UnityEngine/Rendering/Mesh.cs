// Stand-in for UnityEngine's Mesh (the engine can't be had here): the geometry as data, with Unity's copy-on-read arrays, checks, bounds and normals.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        Bounds m_Bounds;

        public Mesh() { }

        /// <summary>
        /// Unlike Unity, where Mesh.vertexCount is public, it is internal here, so code outside
        /// this assembly can't read it.
        /// </summary>
        internal int vertexCount { get { return m_Vertices.Length; } }

        /// <summary>A copy of the vertex positions, as Unity hands out.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { SetVertexArray(value == null ? new Vector3[0] : (Vector3[])value.Clone()); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set
            {
                if (!CheckChannel(value == null ? 0 : value.Length, "normals")) return;
                m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone();
            }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_UV.Clone(); }
            set
            {
                if (!CheckChannel(value == null ? 0 : value.Length, "uv")) return;
                m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone();
            }
        }

        /// <summary>All submeshes' indices, one after the other.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in m_SubMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                int[] t = value == null ? new int[0] : (int[])value.Clone();
                if (!CheckIndices(t)) return;
                m_SubMeshes = new List<int[]> { t };
                RecalculateBounds();
            }
        }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
            set
            {
                if (value < 0) value = 0;
                while (m_SubMeshes.Count > value) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]);
            }
        }

        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public void SetVertices(List<Vector3> inVertices)
        {
            SetVertexArray(inVertices == null ? new Vector3[0] : inVertices.ToArray());
        }

        public void SetNormals(List<Vector3> inNormals)
        {
            normals = inNormals == null ? null : inNormals.ToArray();
        }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            // Channels other than 0 are ignored here without a message, whereas Unity fills the
            // mesh's second to eighth UV sets from them.
            if (channel != 0) return;
            uv = uvs == null ? null : uvs.ToArray();
        }

        /// <summary>Sets one submesh's triangles and recalculates the bounds.</summary>
        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                return;
            }
            int[] t = triangles == null ? new int[0] : (int[])triangles.Clone();
            if (!CheckIndices(t)) return;
            m_SubMeshes[submesh] = t;
            RecalculateBounds();
        }

        public void SetTriangles(List<int> triangles, int submesh)
        {
            SetTriangles(triangles == null ? null : triangles.ToArray(), submesh);
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed getting triangles. Submesh index is out of bounds.");
                return new int[0];
            }
            return (int[])m_SubMeshes[submesh].Clone();
        }

        /// <summary>The box around all vertices (empty mesh: a zero box at the origin).</summary>
        public void RecalculateBounds()
        {
            RecalculateBoundsInto(out m_Bounds);
        }

        /// <summary>The box around the current vertices, without storing it.</summary>
        internal void RecalculateBoundsInto(out Bounds bounds)
        {
            bounds = new Bounds(Vector3.zero, Vector3.zero);
            if (m_Vertices.Length == 0) return;
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            for (int i = 1; i < m_Vertices.Length; i++)
            {
                min = Vector3.Min(min, m_Vertices[i]);
                max = Vector3.Max(max, m_Vertices[i]);
            }
            bounds.SetMinMax(min, max);
        }

        /// <summary>
        /// Vertex normals from the triangles: each triangle adds its area-weighted face normal (clockwise winding, as Unity)
        /// to its three vertices; vertices are not merged by position, so split vertices keep hard edges.
        /// </summary>
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            foreach (int[] tris in m_SubMeshes)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                    n[a] += face;
                    n[b] += face;
                    n[c] += face;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        /// <summary>A deep copy, for MeshFilter.mesh's instancing and Instantiate.</summary>
        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_UV = (Vector2[])m_UV.Clone();
            m.m_SubMeshes = new List<int[]>();
            foreach (int[] s in m_SubMeshes) m.m_SubMeshes.Add((int[])s.Clone());
            m.m_Bounds = m_Bounds;
            return m;
        }

        // Read-only views for the colliders (no copies).
        internal Vector3[] VerticesNoCopy { get { return m_Vertices; } }
        internal List<int[]> SubMeshesNoCopy { get { return m_SubMeshes; } }

        /// <summary>
        /// There is no vertex cap here. Unity's default 16-bit index format refuses more than 65535
        /// vertices, but this accepts any count.
        /// </summary>
        void SetVertexArray(Vector3[] v)
        {
            foreach (int[] s in m_SubMeshes)
                foreach (int i in s)
                    if (i >= v.Length)
                    {
                        Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
                        return;
                    }
            // The other channels follow the new vertex count, as Unity resizes them.
            if (m_Normals.Length != 0 && m_Normals.Length != v.Length) Array.Resize(ref m_Normals, v.Length);
            if (m_UV.Length != 0 && m_UV.Length != v.Length) Array.Resize(ref m_UV, v.Length);
            m_Vertices = v;
        }

        bool CheckChannel(int length, string channel)
        {
            if (length == 0 || length == m_Vertices.Length) return true;
            Debug.LogError("Mesh." + channel + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
            return false;
        }

        bool CheckIndices(int[] t)
        {
            if (t.Length % 3 != 0)
            {
                Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                return false;
            }
            foreach (int i in t)
                if (i < 0 || i >= m_Vertices.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + t.Length + ", VertexCount: " + m_Vertices.Length);
                    return false;
                }
            return true;
        }
    }
}
