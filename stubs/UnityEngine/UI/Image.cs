// Stand-in for UnityEngine.UI.Image (the engine can't be had here).
namespace UnityEngine.UI
{
    /// <summary>A UI image showing a Sprite; fillAmount is kept within 0..1.</summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1.0f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
