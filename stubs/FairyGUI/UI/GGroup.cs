// Stand-in for FairyGUI's GGroup (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>An editor grouping of siblings; it holds nothing itself.</summary>
    public class GGroup : GObject
    {
        public GGroup()
        {
        }
    }
}
