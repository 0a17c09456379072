// Stand-in for FairyGUI's GTextField (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>A text.</summary>
    public class GTextField : GObject
    {
        protected string _text = string.Empty;

        public GTextField()
        {
        }

        public override string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }
}
