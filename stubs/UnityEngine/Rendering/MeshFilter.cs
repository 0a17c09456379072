// Stand-in for UnityEngine's MeshFilter (the engine can't be had here): holds the mesh, instancing it on first read of .mesh as Unity does.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        // The instance id of the filter that owns m_Mesh as its own instance; a copied component (Instantiate) keeps the
        // original's id, so its first .mesh read makes its own copy, as in Unity.
        int m_OwnerId;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; m_OwnerId = 0; }
        }

        /// <summary>The filter's own mesh: reading it copies a shared mesh once (an empty one when there is none).</summary>
        public Mesh mesh
        {
            get
            {
                if (m_OwnerId != GetInstanceID() || m_Mesh == null)
                {
                    Mesh m = m_Mesh == null ? new Mesh() : m_Mesh.Copy();
                    if (m_Mesh != null) m.name = m_Mesh.name + " Instance";
                    m_Mesh = m;
                    m_OwnerId = GetInstanceID();
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_OwnerId = GetInstanceID(); }
        }
    }
}
