// Stand-in for FairyGUI's ButtonMode (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>What a click does to a button's selected state.</summary>
    internal enum ButtonMode
    {
        /// <summary>Nothing.</summary>
        Common,
        /// <summary>Toggles it.</summary>
        Check
    }
}
