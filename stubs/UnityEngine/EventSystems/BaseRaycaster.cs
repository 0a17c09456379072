// Stand-in for UnityEngine.EventSystems.BaseRaycaster (the engine can't be had here).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A raycaster finds the objects under a screen position. Enabled raycasters are listed so that
    /// EventSystem.RaycastAll can ask each of them.
    /// </summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        private static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        internal static List<BaseRaycaster> enabledRaycasters
        {
            get
            {
                s_Raycasters.RemoveAll(r => r == null);
                return s_Raycasters;
            }
        }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        /// <summary>The camera the hits are seen through; null for a screen-space overlay.</summary>
        public abstract Camera eventCamera { get; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Raycasters.Contains(this))
                s_Raycasters.Add(this);
        }

        protected override void OnDisable()
        {
            s_Raycasters.Remove(this);
            base.OnDisable();
        }
    }
}
