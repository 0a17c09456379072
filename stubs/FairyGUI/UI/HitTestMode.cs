// Stand-in for FairyGUI's HitTestMode (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>How a panel in the scene is hit by the pointer.</summary>
    public enum HitTestMode
    {
        Default
    }
}
