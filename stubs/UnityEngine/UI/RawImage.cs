// Stand-in for UnityEngine.UI.RawImage (the engine can't be had here).
namespace UnityEngine.UI
{
    /// <summary>A UI element showing a Texture as is.</summary>
    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
