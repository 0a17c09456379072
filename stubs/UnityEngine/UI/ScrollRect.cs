// Stand-in for UnityEngine.UI.ScrollRect (the engine can't be had here); the code only looks it up.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
