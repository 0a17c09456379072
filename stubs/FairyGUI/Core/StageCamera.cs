// Stand-in for FairyGUI's StageCamera (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// The camera the UI is drawn with. Nothing is drawn here, so there is nothing to set up.
    /// </summary>
    public class StageCamera : MonoBehaviour
    {
        /// <summary>Makes sure the UI camera exists; the UI is not rendered, so it needs none.</summary>
        public static void CheckMainCamera()
        {
        }
    }
}
