// Stand-in for UnityEngine.UI.Text (the engine can't be had here).
namespace UnityEngine.UI
{
    /// <summary>A UI label; only its string and colour are kept.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        /// <summary>The shown string; null is stored as the empty string.</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
