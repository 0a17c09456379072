// Stand-in for SabreCSG's Vertex (the plug-in can't be had here).
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    /// <summary>A polygon corner: position, normal and texture coordinate.</summary>
    public class Vertex : IDeepCopyable<Vertex>
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 UV;

        public Vertex(Vector3 position, Vector3 normal, Vector2 uv)
        {
            Position = position;
            Normal = normal;
            UV = uv;
        }

        public Vertex DeepCopy()
        {
            return new Vertex(Position, Normal, UV);
        }

        public override string ToString()
        {
            return "(" + Position + ", " + Normal + ", " + UV + ")";
        }
    }
}
