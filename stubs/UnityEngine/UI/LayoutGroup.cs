// Stand-in for UnityEngine.UI.LayoutGroup (the engine can't be had here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the components that lay out their children.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
