// Stand-in for UnityFBXExporter's FBXExporter (the plug-in can't be had here).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace UnityFBXExporter
{
    /// <summary>
    /// Writes the meshes under a GameObject as an ASCII FBX 7.3 file: one model and geometry per
    /// MeshFilter, vertices baked into world space (x mirrored for FBX's right-handed axes),
    /// triangles and per-corner normals. Materials and textures are not written.
    /// </summary>
    public static class FBXExporter
    {
        /// <summary>
        /// copyMaterials and copyTextures are ignored in this stub, and no material is written into
        /// the file, unlike the UnityFBXExporter plug-in, which writes the materials and, when
        /// these flags are set, copies the material and texture files beside the exported FBX.
        /// </summary>
        public static bool ExportGameObjToFBX(GameObject gameObj, string newPath, bool copyMaterials = false, bool copyTextures = false)
        {
            if (gameObj == null || string.IsNullOrEmpty(newPath))
            {
                return false;
            }
            try
            {
                MeshFilter[] filters = gameObj.GetComponentsInChildren<MeshFilter>();
                StringBuilder objects = new StringBuilder();
                StringBuilder connections = new StringBuilder();
                long nextId = 1000000;
                int models = 0;
                foreach (MeshFilter filter in filters)
                {
                    Mesh mesh = filter.sharedMesh;
                    if (mesh == null || mesh.vertices.Length == 0 || mesh.triangles.Length == 0)
                    {
                        continue;
                    }
                    long geometryId = nextId++;
                    long modelId = nextId++;
                    models++;
                    AppendGeometry(objects, geometryId, filter.name, mesh, filter.transform);
                    objects.Append("\tModel: ").Append(modelId).Append(", \"Model::").Append(Escape(filter.name)).Append("\", \"Mesh\" {\n");
                    objects.Append("\t\tVersion: 232\n\t\tShading: T\n\t\tCulling: \"CullingOff\"\n\t}\n");
                    connections.Append("\tC: \"OO\",").Append(geometryId).Append(',').Append(modelId).Append('\n');
                    connections.Append("\tC: \"OO\",").Append(modelId).Append(",0\n");
                }

                StringBuilder file = new StringBuilder();
                file.Append("; FBX 7.3.0 project file\n");
                file.Append("FBXHeaderExtension:  {\n\tFBXHeaderVersion: 1003\n\tFBXVersion: 7300\n\tCreator: \"SunHouse FBX export\"\n}\n");
                file.Append("GlobalSettings:  {\n\tVersion: 1000\n}\n");
                file.Append("Definitions:  {\n\tVersion: 100\n\tCount: ").Append(models * 2).Append('\n');
                file.Append("\tObjectType: \"Model\" {\n\t\tCount: ").Append(models).Append("\n\t}\n");
                file.Append("\tObjectType: \"Geometry\" {\n\t\tCount: ").Append(models).Append("\n\t}\n}\n");
                file.Append("Objects:  {\n").Append(objects).Append("}\n");
                file.Append("Connections:  {\n").Append(connections).Append("}\n");

                string folder = Path.GetDirectoryName(newPath);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(newPath, file.ToString());
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError("FBX export failed: " + ex.Message);
                return false;
            }
        }

        private static void AppendGeometry(StringBuilder sb, long id, string name, Mesh mesh, Transform transform)
        {
            Vector3[] vertices = mesh.vertices;
            Vector3[] normals = mesh.normals;
            int[] triangles = mesh.triangles;
            sb.Append("\tGeometry: ").Append(id).Append(", \"Geometry::").Append(Escape(name)).Append("\", \"Mesh\" {\n");
            sb.Append("\t\tVertices: *").Append(vertices.Length * 3).Append(" {\n\t\t\ta: ");
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 v = transform.TransformPoint(vertices[i]);
                if (i > 0) sb.Append(',');
                sb.Append(F(-v.x)).Append(',').Append(F(v.y)).Append(',').Append(F(v.z));
            }
            sb.Append("\n\t\t}\n");
            // Mirroring x turns the winding round, so each triangle is written a, c, b; the last
            // corner of a polygon is written as -(index + 1).
            sb.Append("\t\tPolygonVertexIndex: *").Append(triangles.Length).Append(" {\n\t\t\ta: ");
            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                if (t > 0) sb.Append(',');
                sb.Append(triangles[t]).Append(',').Append(triangles[t + 2]).Append(',').Append(-(triangles[t + 1] + 1));
            }
            sb.Append("\n\t\t}\n\t\tGeometryVersion: 124\n");
            if (normals != null && normals.Length == vertices.Length)
            {
                sb.Append("\t\tLayerElementNormal: 0 {\n\t\t\tVersion: 101\n\t\t\tName: \"\"\n");
                sb.Append("\t\t\tMappingInformationType: \"ByPolygonVertex\"\n\t\t\tReferenceInformationType: \"Direct\"\n");
                sb.Append("\t\t\tNormals: *").Append(triangles.Length * 3).Append(" {\n\t\t\t\ta: ");
                for (int t = 0; t + 2 < triangles.Length; t += 3)
                {
                    int[] corners = { triangles[t], triangles[t + 2], triangles[t + 1] };
                    for (int c = 0; c < 3; c++)
                    {
                        Vector3 n = transform.TransformDirection(normals[corners[c]]);
                        if (t > 0 || c > 0) sb.Append(',');
                        sb.Append(F(-n.x)).Append(',').Append(F(n.y)).Append(',').Append(F(n.z));
                    }
                }
                sb.Append("\n\t\t\t}\n\t\t}\n");
                sb.Append("\t\tLayer: 0 {\n\t\t\tVersion: 100\n\t\t\tLayerElement:  {\n\t\t\t\tType: \"LayerElementNormal\"\n\t\t\t\tTypedIndex: 0\n\t\t\t}\n\t\t}\n");
            }
            sb.Append("\t}\n");
        }

        private static string F(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Escape(string name)
        {
            return (name ?? string.Empty).Replace("\"", "'");
        }
    }
}
