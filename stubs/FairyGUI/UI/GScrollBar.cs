// Stand-in for FairyGUI's GScrollBar (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>A scroll bar's parts; scrolling isn't shown, so it only holds its children.</summary>
    public class GScrollBar : GComponent
    {
        public GScrollBar()
        {
        }
    }
}
