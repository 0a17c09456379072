// Stand-in for the TriLib model loader (AssetLoader, AssetLoaderOptions) and its BoneRelationship (the plug-in can't be had here; src/TriLib/Extras holds BoneRelationshipList).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TriLib
{
    public class AssetLoaderOptions
    {
        public bool DontLoadCameras;
        public bool DontLoadLights;
        public bool DontLoadMaterials;

        public static AssetLoaderOptions CreateInstance()
        {
            return new AssetLoaderOptions();
        }
    }

    /// <summary>
    /// Reads the ASCII FBX that UnityFBXExporter writes: each model becomes a child of the returned object with
    /// its geometry as a mesh (vertices and triangles, x mirrored back into Unity's axes). Other files are refused.
    /// </summary>
    public class AssetLoader : IDisposable
    {
        public GameObject LoadFromFile(string filename, AssetLoaderOptions options = null, GameObject wrapperGameObject = null)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Model file not found", filename);
            }
            string text = File.ReadAllText(filename);
            if (!text.StartsWith("; FBX"))
            {
                throw new NotSupportedException("Only ASCII FBX files are read by this build (TriLib stand-in): " + filename);
            }
            Dictionary<string, Mesh> meshes = new Dictionary<string, Mesh>();
            foreach (Match g in Regex.Matches(text, @"Geometry: (\d+), ""[^""]*"", ""Mesh"" \{\s*Vertices: \*\d+ \{\s*a: ([^}]*)\}\s*PolygonVertexIndex: \*\d+ \{\s*a: ([^}]*)\}"))
            {
                string[] xyz = g.Groups[2].Value.Split(',');
                Vector3[] vertices = new Vector3[xyz.Length / 3];
                for (int i = 0; i < vertices.Length; i++)
                {
                    vertices[i] = new Vector3(-Number(xyz[3 * i]), Number(xyz[3 * i + 1]), Number(xyz[3 * i + 2]));
                }
                // Mirroring x turned the winding round, so the exporter wrote each triangle a, c, -(b + 1).
                int[] corners = Array.ConvertAll(g.Groups[3].Value.Split(','), c => int.Parse(c.Trim(), CultureInfo.InvariantCulture));
                int[] triangles = new int[corners.Length];
                for (int t = 0; t + 2 < corners.Length; t += 3)
                {
                    triangles[t] = corners[t];
                    triangles[t + 1] = -corners[t + 2] - 1;
                    triangles[t + 2] = corners[t + 1];
                }
                meshes[g.Groups[1].Value] = new Mesh { vertices = vertices, triangles = triangles };
            }
            GameObject root = new GameObject(Path.GetFileNameWithoutExtension(filename));
            foreach (Match m in Regex.Matches(text, @"Model: (\d+), ""Model::([^""]*)"""))
            {
                GameObject model = new GameObject(m.Groups[2].Value);
                model.transform.SetParent(root.transform, false);
                Match geometry = Regex.Match(text, @"C: ""OO"",(\d+)," + m.Groups[1].Value + "\n");
                if (geometry.Success && meshes.ContainsKey(geometry.Groups[1].Value))
                {
                    model.AddComponent<MeshFilter>().sharedMesh = meshes[geometry.Groups[1].Value];
                    model.AddComponent<MeshRenderer>();
                }
            }
            return root;
        }

        private static float Number(string text)
        {
            return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
        }
    }
}

namespace TriLib.Extras
{
    /// <summary>Links a humanoid avatar bone to a bone of the loaded skeleton.</summary>
    [Serializable]
    public class BoneRelationship
    {
        public string HumanBone;
        public string BoneName;
        public bool Optional;

        public BoneRelationship(string humanBone, string boneName, bool optional)
        {
            HumanBone = humanBone;
            BoneName = boneName;
            Optional = optional;
        }
    }
}
