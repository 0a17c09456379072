// Stand-in for SabreCSG's CSGModelBase (the plug-in can't be had here).
using System.Collections.Generic;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    /// <summary>
    /// A CSG model: brushes are child objects, and Build turns them into meshes under
    /// "MeshGroup": "MaterialMesh" children (MeshFilter + MeshRenderer, one per material) and a
    /// "CollisionMesh" child (MeshCollider). Every brush the project makes is additive, so the
    /// build is a union that keeps each brush's polygons as built polygons: overlapping volumes are
    /// not merged and inner faces stay. Built polygons are in the model's local space.
    /// </summary>
    public class CSGModelBase : MonoBehaviour
    {
        private readonly List<Brush> brushes = new List<Brush>();
        private readonly List<Polygon> builtPolygons = new List<Polygon>();
        private readonly List<PolygonEntry> polygonEntries = new List<PolygonEntry>();
        private int nextUniqueIndex;

        public List<Brush> GetBrushes()
        {
            brushes.RemoveAll(b => b == null);
            return brushes;
        }

        /// <summary>
        /// Adds a primitive brush as a child object. A zero size means the unit size, and a zero
        /// rotation (default(Quaternion)) means no rotation.
        /// </summary>
        public GameObject CreateBrush(PrimitiveBrushType brushType, Vector3 localPosition, Vector3 localSize = default(Vector3),
            Quaternion localRotation = default(Quaternion), Material material = null, CSGMode csgMode = CSGMode.Add, string brushName = null)
        {
            Polygon[] polygons = BrushFactory.Generate(brushType);
            Vector3 size = localSize == Vector3.zero ? Vector3.one : localSize;
            foreach (Polygon polygon in polygons)
            {
                foreach (Vertex vertex in polygon.Vertices)
                {
                    vertex.Position = Vector3.Scale(vertex.Position, size);
                }
                polygon.CalculatePlane();
                polygon.ResetVertexNormals();
                polygon.Material = material;
            }
            GameObject brushObject = AddBrush(brushName ?? brushType.ToString(), polygons, csgMode);
            brushObject.transform.localPosition = localPosition;
            bool noRotation = localRotation.x == 0f && localRotation.y == 0f && localRotation.z == 0f && localRotation.w == 0f;
            brushObject.transform.localRotation = noRotation ? Quaternion.identity : localRotation;
            return brushObject;
        }

        /// <summary>Adds a brush made of the given polygons (kept by reference) as a child object.</summary>
        public GameObject CreateCustomBrush(Polygon[] polygons)
        {
            return AddBrush("CustomBrush", polygons, CSGMode.Add);
        }

        private GameObject AddBrush(string name, Polygon[] polygons, CSGMode csgMode)
        {
            GameObject brushObject = new GameObject(name);
            brushObject.transform.SetParent(transform, false);
            PrimitiveBrush brush = brushObject.AddComponent<PrimitiveBrush>();
            brush.Mode = csgMode;
            foreach (Polygon polygon in polygons)
            {
                polygon.UniqueIndex = nextUniqueIndex++;
            }
            brush.SetPolygons(polygons);
            brushes.Add(brush);
            return brushObject;
        }

        /// <summary>Every brush's own polygons.</summary>
        public List<Polygon> GetAllSourcePolygons()
        {
            List<Polygon> result = new List<Polygon>();
            foreach (Brush brush in GetBrushes())
            {
                result.AddRange(brush.GetPolygons());
            }
            return result;
        }

        public Brush FindBrushFromPolygon(Polygon sourcePolygon)
        {
            foreach (Brush brush in GetBrushes())
            {
                foreach (Polygon polygon in brush.GetPolygons())
                {
                    if (polygon == sourcePolygon || (sourcePolygon != null && polygon.UniqueIndex == sourcePolygon.UniqueIndex))
                    {
                        return brush;
                    }
                }
            }
            return null;
        }

        public PolygonEntry GetVisualPolygonEntry(int uniqueIndex)
        {
            foreach (PolygonEntry entry in polygonEntries)
            {
                if (entry.UniqueIndex == uniqueIndex)
                {
                    return entry;
                }
            }
            return null;
        }

        public Polygon[] BuiltPolygonsByIndex(int uniqueIndex)
        {
            return builtPolygons.FindAll(p => p.UniqueIndex == uniqueIndex).ToArray();
        }

        /// <summary>
        /// Rebuilds the meshes from the brushes whose objects are active themselves (the arguments are accepted for
        /// the plug-in's signature; every build is complete and immediate).
        /// </summary>
        public void Build(bool forceRebuild = false, bool buildInBackground = false)
        {
            builtPolygons.Clear();
            polygonEntries.Clear();

            Matrix4x4 toModel = transform.worldToLocalMatrix;
            foreach (Brush brush in GetBrushes())
            {
                // Brushes whose mode is not Add are skipped and add nothing to the build here,
                // whereas SabreCSG carves subtractive brushes out of the model.
                if (!brush.gameObject.activeSelf || brush.Mode != CSGMode.Add)
                {
                    continue;
                }
                Matrix4x4 brushToModel = toModel * brush.transform.localToWorldMatrix;
                foreach (Polygon polygon in brush.GetPolygons())
                {
                    if (polygon == null || polygon.Vertices == null || polygon.Vertices.Length < 3)
                    {
                        continue;
                    }
                    Polygon built = polygon.DeepCopy();
                    built.Transfer(brushToModel);
                    built.UniqueIndex = polygon.UniqueIndex;
                    built.Material = polygon.Material;
                    builtPolygons.Add(built);
                }
            }

            Transform old = transform.Find("MeshGroup");
            if (old != null)
            {
                old.SetParent(null, false);
                Object.Destroy(old.gameObject);
            }
            GameObject meshGroup = new GameObject("MeshGroup");
            meshGroup.layer = gameObject.layer;
            meshGroup.transform.SetParent(transform, false);

            // One visual mesh per material, in the order the materials first appear.
            List<Material> materials = new List<Material>();
            List<List<Polygon>> groups = new List<List<Polygon>>();
            foreach (Polygon built in builtPolygons)
            {
                int index = materials.FindIndex(m => (object)m == (object)built.Material);
                if (index < 0)
                {
                    materials.Add(built.Material);
                    groups.Add(new List<Polygon>());
                    index = materials.Count - 1;
                }
                groups[index].Add(built);
            }
            for (int g = 0; g < groups.Count; g++)
            {
                GameObject materialMesh = new GameObject("MaterialMesh");
                materialMesh.layer = gameObject.layer;
                materialMesh.transform.SetParent(meshGroup.transform, false);
                Mesh mesh = BuildMesh(groups[g], true);
                materialMesh.AddComponent<MeshFilter>().sharedMesh = mesh;
                materialMesh.AddComponent<MeshRenderer>().material = materials[g];
            }

            GameObject collisionMesh = new GameObject("CollisionMesh");
            collisionMesh.layer = gameObject.layer;
            collisionMesh.transform.SetParent(meshGroup.transform, false);
            collisionMesh.AddComponent<MeshCollider>().sharedMesh = BuildMesh(builtPolygons, false);
        }

        private Mesh BuildMesh(List<Polygon> polygons, bool recordEntries)
        {
            List<Vector3> positions = new List<Vector3>();
            List<Vector3> normals = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<int> triangles = new List<int>();
            Mesh mesh = new Mesh();
            foreach (Polygon polygon in polygons)
            {
                int offset = positions.Count;
                int[] polygonTriangles = polygon.Triangulate(offset);
                if (recordEntries)
                {
                    polygonEntries.Add(new PolygonEntry
                    {
                        Positions = polygon.GetPositions(),
                        UV = polygon.GetUVs(),
                        UniqueIndex = polygon.UniqueIndex,
                        BuiltMesh = mesh,
                        BuiltVertexOffset = offset,
                    });
                }
                positions.AddRange(polygon.GetPositions());
                normals.AddRange(polygon.GetNormals());
                uvs.AddRange(polygon.GetUVs());
                triangles.AddRange(polygonTriangles);
            }
            mesh.vertices = positions.ToArray();
            mesh.normals = normals.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateBounds();
            return mesh;
        }
    }
}
