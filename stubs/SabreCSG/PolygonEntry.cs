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
        public Vector2[] UV;
        public Mesh BuiltMesh;
        public int BuiltVertexOffset;
        internal int UniqueIndex;

        public static bool IsValidAndBuilt(PolygonEntry entry)
        {
            return entry != null && entry.BuiltMesh != null && entry.Positions != null && entry.Positions.Length > 0;
        }
    }
}
