// Stand-in for UnityEngine's Renderer and MeshRenderer (the engine can't be had here): materials and settings kept, nothing drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public bool receiveShadows { get; set; } = true;

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>
        /// The renderer's own first material: reading it replaces a material that isn't this renderer's instance by a copy
        /// made for it, as Unity does; setting it puts the given material in place as it is.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null) return null;
                Material m = m_Materials[0];
                if (m.m_InstanceFor != GetInstanceID())
                {
                    Material copy = new Material(m);
                    copy.name = m.name + " (Instance)";
                    copy.m_InstanceFor = GetInstanceID();
                    m_Materials[0] = copy;
                }
                return m_Materials[0];
            }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
    }
}
