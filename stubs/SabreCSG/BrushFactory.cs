// Stand-in for SabreCSG's BrushFactory (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    /// <summary>
    /// Polygons of the primitive brushes, centred on the origin with an extent of 1 along each
    /// axis (-0.5 to 0.5), every face turned outwards.
    /// </summary>
    public static class BrushFactory
    {
        private const int RoundSides = 16;
        private const int SphereRings = 8;

        public static Polygon[] GenerateCube()
        {
            Vector3[] c =
            {
                new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, -0.5f, -0.5f),
                new Vector3(0.5f, 0.5f, -0.5f), new Vector3(-0.5f, 0.5f, -0.5f),
                new Vector3(-0.5f, -0.5f, 0.5f), new Vector3(0.5f, -0.5f, 0.5f),
                new Vector3(0.5f, 0.5f, 0.5f), new Vector3(-0.5f, 0.5f, 0.5f),
            };
            List<Polygon> faces = new List<Polygon>
            {
                Face(c[0], c[1], c[2], c[3]), // -z
                Face(c[5], c[4], c[7], c[6]), // +z
                Face(c[4], c[0], c[3], c[7]), // -x
                Face(c[1], c[5], c[6], c[2]), // +x
                Face(c[3], c[2], c[6], c[7]), // +y
                Face(c[4], c[5], c[1], c[0]), // -y
            };
            return Finish(faces);
        }

        internal static Polygon[] GenerateCylinder()
        {
            List<Polygon> faces = new List<Polygon>();
            Vector3[] bottom = Ring(-0.5f, 0.5f, RoundSides);
            Vector3[] top = Ring(0.5f, 0.5f, RoundSides);
            for (int i = 0; i < RoundSides; i++)
            {
                int j = (i + 1) % RoundSides;
                faces.Add(Face(bottom[i], bottom[j], top[j], top[i]));
            }
            faces.Add(Face(top));
            faces.Add(Face(bottom));
            return Finish(faces);
        }

        internal static Polygon[] GenerateCone()
        {
            List<Polygon> faces = new List<Polygon>();
            Vector3[] bottom = Ring(-0.5f, 0.5f, RoundSides);
            Vector3 apex = new Vector3(0f, 0.5f, 0f);
            for (int i = 0; i < RoundSides; i++)
            {
                faces.Add(Face(bottom[i], bottom[(i + 1) % RoundSides], apex));
            }
            faces.Add(Face(bottom));
            return Finish(faces);
        }

        internal static Polygon[] GenerateSphere()
        {
            List<Polygon> faces = new List<Polygon>();
            Vector3[][] rings = new Vector3[SphereRings - 1][];
            for (int r = 1; r < SphereRings; r++)
            {
                float angle = Mathf.PI * r / SphereRings;
                rings[r - 1] = Ring(0.5f * Mathf.Cos(angle), 0.5f * Mathf.Sin(angle), RoundSides);
            }
            Vector3 north = new Vector3(0f, 0.5f, 0f);
            Vector3 south = new Vector3(0f, -0.5f, 0f);
            for (int i = 0; i < RoundSides; i++)
            {
                int j = (i + 1) % RoundSides;
                faces.Add(Face(rings[0][i], rings[0][j], north));
                for (int r = 0; r + 1 < rings.Length; r++)
                {
                    faces.Add(Face(rings[r][i], rings[r][j], rings[r + 1][j], rings[r + 1][i]));
                }
                faces.Add(Face(rings[rings.Length - 1][i], rings[rings.Length - 1][j], south));
            }
            return Finish(faces);
        }

        internal static Polygon[] Generate(PrimitiveBrushType type)
        {
            switch (type)
            {
                case PrimitiveBrushType.Cylinder: return GenerateCylinder();
                case PrimitiveBrushType.Sphere: return GenerateSphere();
                case PrimitiveBrushType.Cone: return GenerateCone();
                default: return GenerateCube();
            }
        }

        private static Vector3[] Ring(float y, float radius, int sides)
        {
            Vector3[] ring = new Vector3[sides];
            for (int i = 0; i < sides; i++)
            {
                float angle = 2f * Mathf.PI * i / sides;
                ring[i] = new Vector3(radius * Mathf.Cos(angle), y, radius * Mathf.Sin(angle));
            }
            return ring;
        }

        private static Polygon Face(params Vector3[] points)
        {
            Vertex[] vertices = new Vertex[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                vertices[i] = new Vertex(points[i], Vector3.zero, Vector2.zero);
            }
            return new Polygon(vertices, null);
        }

        /// <summary>Turns every face away from the origin, sets its normals and planar UVs.</summary>
        private static Polygon[] Finish(List<Polygon> faces)
        {
            foreach (Polygon face in faces)
            {
                if (Vector3.Dot(face.Plane.normal, face.GetCenterPoint()) < 0f)
                {
                    Vertex[] reversed = face.Vertices;
                    System.Array.Reverse(reversed);
                    face.SetVertices(reversed);
                }
                face.ResetVertexNormals();
                Vector3 normal = face.Plane.normal;
                Vector3 east = Vector3.Cross(normal, Mathf.Abs(normal.y) < 0.9f ? Vector3.up : Vector3.forward).normalized;
                Vector3 north = Vector3.Cross(east, normal);
                foreach (Vertex vertex in face.Vertices)
                {
                    vertex.UV = new Vector2(Vector3.Dot(vertex.Position, east), Vector3.Dot(vertex.Position, north));
                }
            }
            return faces.ToArray();
        }
    }
}
