// Stand-in for SabreCSG's PolygonEntry (the plug-in can't be had here).
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    /// <summary>
    /// One built polygon in the model's visual mesh: its vertices run from BuiltVertexOffset in
    /// BuiltMesh, in the model's local space.
    /// </summary>
    public class PolygonEntry
    {
        public Vector3[] Positions;
        public Vector3[] Normals;
        public Vector2[] UV;
        public int[] Triangles;
        public Material Material;
        public int UniqueIndex;
        public Mesh BuiltMesh;
        public int BuiltVertexOffset;
        public int BuiltTriangleOffset;

        public static bool IsValidAndBuilt(PolygonEntry entry)
        {
            return entry != null && entry.BuiltMesh != null && entry.Positions != null && entry.Positions.Length > 0;
        }
    }
}
