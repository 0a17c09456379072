// Stand-in for FairyGUI's GRichTextField (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>A text that may hold markup; the markup is kept as written.</summary>
    public class GRichTextField : GTextField
    {
        public GRichTextField()
        {
        }
    }
}
