using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.Utils
{
    /// <summary>
    /// Lists are null until assigned. Triangles holds indices into Vertices.
    /// </summary>
    class ObjectNode
    {
        public List<Vector2> UV;
        public List<Vector3> Normals;
        public List<Vector3> Vertices;
        public List<int> Triangles;//顶点索引
        public string Name;
    }
}
