using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// Writing meshes as OBJ text (ComObjExport, used by the model export): world positions,
    /// x mirrored into OBJ's right-handed space, faces reversed to match, and indices that run on
    /// across the meshes of one export.
    /// </summary>
    public class ObjExportTests
    {
        private static MeshFilter Triangle(string name, Vector3 position, string material)
        {
            var go = new GameObject(name);
            go.transform.position = position;
            var filter = go.AddComponent<MeshFilter>();
            var mesh = new Mesh();
            mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
            mesh.triangles = new[] { 0, 1, 2 };
            filter.sharedMesh = mesh;
            var mat = new Material(Shader.Find("Standard"));
            mat.name = material;
            go.AddComponent<MeshRenderer>().material = mat;
            return filter;
        }

        [Fact]
        public void MeshesOfOneExportShareTheVertexNumbering()
        {
            var first = Triangle("A", new Vector3(2, 0, 0), "Glass");
            var second = Triangle("B", Vector3.zero, "Frame");

            ComObjExport.Start();
            string a = ComObjExport.MeshToString(first, first.transform);
            string b = ComObjExport.MeshToString(second, second.transform);
            ComObjExport.End();

            Assert.Contains("v -2 0 0\n", a);
            Assert.Contains("v -3 0 0\n", a);
            Assert.Contains("usemtl Glass\n", a);
            Assert.Contains("f 2 1 3\n", a);
            Assert.Contains("usemtl Frame\n", b);
            Assert.Contains("f 5 4 6\n", b);

            ComObjExport.Start();
            string again = ComObjExport.MeshToString(second, second.transform);
            ComObjExport.End();
            Assert.Contains("f 2 1 3\n", again);
        }
    }
}
