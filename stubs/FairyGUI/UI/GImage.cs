// Stand-in for FairyGUI's GImage (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>A picture from the package; nothing is drawn.</summary>
    public class GImage : GObject
    {
        public GImage()
        {
        }
    }
}
