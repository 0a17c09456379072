// Stand-in for UnityEngine's built-in primitive meshes (the engine can't be had here): Unity's sizes (cube 1, sphere
// radius 0.5, cylinder and capsule 2 high, plane 10x10 on XZ facing up, quad 1x1 on XY facing -Z), front faces clockwise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PrimitiveMeshes
    {
        sealed class Builder
        {
            public readonly List<Vector3> Vertices = new List<Vector3>();
            public readonly List<Vector3> Normals = new List<Vector3>();
            public readonly List<Vector2> UV = new List<Vector2>();
            public readonly List<int> Triangles = new List<int>();

            public int Add(Vector3 p, Vector3 n, Vector2 uv)
            {
                Vertices.Add(p); Normals.Add(n); UV.Add(uv);
                return Vertices.Count - 1;
            }

            // Adds a triangle whose front faces `outward` (Unity: normal = Cross(b - a, c - a)).
            public void Tri(int a, int b, int c, Vector3 outward)
            {
                Vector3 n = Vector3.Cross(Vertices[b] - Vertices[a], Vertices[c] - Vertices[a]);
                if (Vector3.Dot(n, outward) < 0f) { int t = b; b = c; c = t; }
                Triangles.Add(a); Triangles.Add(b); Triangles.Add(c);
            }

            // A grid of (cols x rows) cells from corner along u and v, facing n.
            public void Grid(Vector3 corner, Vector3 u, Vector3 v, Vector3 n, int cols, int rows)
            {
                int start = Vertices.Count;
                for (int j = 0; j <= rows; j++)
                    for (int i = 0; i <= cols; i++)
                        Add(corner + u * ((float)i / cols) + v * ((float)j / rows), n, new Vector2((float)i / cols, (float)j / rows));
                for (int j = 0; j < rows; j++)
                {
                    for (int i = 0; i < cols; i++)
                    {
                        int a = start + j * (cols + 1) + i, b = a + 1, c = a + cols + 1, d = c + 1;
                        Tri(a, b, c, n);
                        Tri(c, b, d, n);
                    }
                }
            }

            public Mesh Build(string name)
            {
                Mesh m = new Mesh();
                m.name = name;
                m.vertices = Vertices.ToArray();
                m.normals = Normals.ToArray();
                m.uv = UV.ToArray();
                // No tangents are set, so mesh.tangents stays empty here. Unity's built-in
                // primitive meshes carry tangents.
                m.triangles = Triangles.ToArray();
                return m;
            }
        }

        internal static Mesh Create(PrimitiveType type)
        {
            Builder b = new Builder();
            switch (type)
            {
                case PrimitiveType.Cube:
                    Vector3[] normals = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
                    foreach (Vector3 n in normals)
                    {
                        Vector3 u = Mathf.Abs(n.y) > 0.5f ? Vector3.right : Vector3.up;
                        Vector3 v = Vector3.Cross(n, u);
                        b.Grid(n * 0.5f - u * 0.5f - v * 0.5f, u, v, n, 1, 1);
                    }
                    return b.Build("Cube");
                case PrimitiveType.Plane:
                    b.Grid(new Vector3(-5f, 0f, -5f), new Vector3(10f, 0f, 0f), new Vector3(0f, 0f, 10f), Vector3.up, 10, 10);
                    return b.Build("Plane");
                case PrimitiveType.Quad:
                    b.Grid(new Vector3(-0.5f, -0.5f, 0f), Vector3.right, Vector3.up, Vector3.back, 1, 1);
                    return b.Build("Quad");
                case PrimitiveType.Sphere:
                    // This grid of 25 × 17 = 425 vertices differs from the vertex and triangle
                    // counts of Unity's built-in sphere. Code that depends on those counts or on
                    // exact vertex positions will not match Unity.
                    Sphere(b, Vector3.zero, 0.5f, 0f, 24, 16);
                    return b.Build("Sphere");
                case PrimitiveType.Cylinder:
                    Cylinder(b, 24, true);
                    return b.Build("Cylinder");
                default:
                    Sphere(b, Vector3.zero, 0.5f, 0.5f, 24, 16);
                    Cylinder(b, 24, false);
                    return b.Build("Capsule");
            }
        }

        // A sphere of the radius; with a stretch, its upper half is raised and its lower half lowered by it (a capsule's ends).
        static void Sphere(Builder b, Vector3 center, float radius, float stretch, int lon, int lat)
        {
            int start = b.Vertices.Count;
            for (int j = 0; j <= lat; j++)
            {
                float theta = Mathf.PI * j / lat;
                for (int i = 0; i <= lon; i++)
                {
                    float phi = 2f * Mathf.PI * i / lon;
                    Vector3 n = new Vector3(Mathf.Sin(theta) * Mathf.Cos(phi), Mathf.Cos(theta), Mathf.Sin(theta) * Mathf.Sin(phi));
                    Vector3 p = center + n * radius + (n.y >= 0f ? Vector3.up : Vector3.down) * stretch;
                    b.Add(p, n, new Vector2((float)i / lon, 1f - (float)j / lat));
                }
            }
            for (int j = 0; j < lat; j++)
            {
                for (int i = 0; i < lon; i++)
                {
                    int a = start + j * (lon + 1) + i, c = a + lon + 1;
                    if (j != 0) b.Tri(a, a + 1, c + 1, b.Normals[a] + b.Normals[a + 1] + b.Normals[c + 1]);
                    if (j != lat - 1) b.Tri(a, c + 1, c, b.Normals[a] + b.Normals[c + 1] + b.Normals[c]);
                }
            }
        }

        static void Cylinder(Builder b, int segments, bool caps)
        {
            int start = b.Vertices.Count;
            for (int i = 0; i <= segments; i++)
            {
                float phi = 2f * Mathf.PI * i / segments;
                Vector3 n = new Vector3(Mathf.Cos(phi), 0f, Mathf.Sin(phi));
                b.Add(n * 0.5f + Vector3.down * (caps ? 1f : 0.5f), n, new Vector2((float)i / segments, 0f));
                b.Add(n * 0.5f + Vector3.up * (caps ? 1f : 0.5f), n, new Vector2((float)i / segments, 1f));
            }
            for (int i = 0; i < segments; i++)
            {
                int a = start + 2 * i;
                b.Tri(a, a + 2, a + 1, b.Normals[a] + b.Normals[a + 2]);
                b.Tri(a + 1, a + 2, a + 3, b.Normals[a] + b.Normals[a + 2]);
            }
            if (!caps) return;
            foreach (float y in new[] { 1f, -1f })
            {
                Vector3 n = new Vector3(0f, y, 0f);
                int center = b.Add(n, n, new Vector2(0.5f, 0.5f));
                int ring = b.Vertices.Count;
                for (int i = 0; i <= segments; i++)
                {
                    float phi = 2f * Mathf.PI * i / segments;
                    b.Add(new Vector3(Mathf.Cos(phi) * 0.5f, y, Mathf.Sin(phi) * 0.5f), n, new Vector2(0.5f + Mathf.Cos(phi) * 0.5f, 0.5f + Mathf.Sin(phi) * 0.5f));
                }
                for (int i = 0; i < segments; i++) b.Tri(center, ring + i, ring + i + 1, n);
            }
        }
    }
}
