// Stand-in for FairyGUI's RelationType (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>How an object follows the object it is related to.</summary>
    public enum RelationType
    {
        /// <summary>Its width and height change as much as the target's.</summary>
        Size
    }
}
