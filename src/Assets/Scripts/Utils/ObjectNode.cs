using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Triangles is null until assigned; it holds indices into Vertices.
    /// </summary>
    class ObjectNode
    {
        public List<Vector2> UV = new List<Vector2>();
        public List<Vector3> Normals = new List<Vector3>();
        public List<Vector3> Vertices = new List<Vector3>();
        public List<int> Triangles;//顶点索引
        public string Name;
    }
}
