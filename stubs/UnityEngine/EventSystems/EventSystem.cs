// Stand-in for UnityEngine.EventSystems.EventSystem (the engine can't be had here).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Holds the selected GameObject and asks the enabled raycasters what lies under a screen
    /// position. The first enabled EventSystem is the current one.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(e => e == null);
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
            set
            {
                int index = s_EventSystems.IndexOf(value);
                if (index > 0)
                {
                    s_EventSystems.RemoveAt(index);
                    s_EventSystems.Insert(0, value);
                }
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        /// <summary>True while a selection change is being sent out.</summary>
        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        /// <summary>
        /// Makes selected the selected object: the old one's IDeselectHandlers hear of it first, then
        /// the new one's ISelectHandlers. A change asked for while one is being sent is refused.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            try
            {
                if (selected == m_CurrentSelected)
                    return;

                GameObject previous = m_CurrentSelected;
                if (previous != null)
                {
                    foreach (IDeselectHandler handler in previous.GetComponents<IDeselectHandler>())
                        if (IsEnabledHandler(handler))
                            handler.OnDeselect(pointer);
                }

                m_CurrentSelected = selected;
                if (selected != null)
                {
                    foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                        if (IsEnabledHandler(handler))
                            handler.OnSelect(pointer);
                }
            }
            finally
            {
                m_SelectionGuard = false;
            }
        }

        // Events reach only components that are enabled and active, as in Unity.
        private static bool IsEnabledHandler(object handler)
        {
            Behaviour behaviour = handler as Behaviour;
            return behaviour == null || behaviour.isActiveAndEnabled;
        }

        /// <summary>
        /// Asks every enabled raycaster for the objects under eventData.position and sorts the hits
        /// front to back.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster module in BaseRaycaster.enabledRaycasters.ToArray())
            {
                if (module == null || !module.IsActive())
                    continue;
                module.Raycast(eventData, raycastResults);
            }
            raycastResults.Sort(RaycastComparer);
        }

        private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
        {
            // Hits seen through a camera: the camera drawn last (highest depth) is in front.
            if (lhs.module != rhs.module)
            {
                Camera lhsCamera = lhs.module != null ? lhs.module.eventCamera : null;
                Camera rhsCamera = rhs.module != null ? rhs.module.eventCamera : null;
                if (lhsCamera != null && rhsCamera != null && lhsCamera.depth != rhsCamera.depth)
                    return rhsCamera.depth.CompareTo(lhsCamera.depth);
            }

            if (lhs.depth != rhs.depth)
                return rhs.depth.CompareTo(lhs.depth);
            if (lhs.distance != rhs.distance)
                return lhs.distance.CompareTo(rhs.distance);
            return lhs.index.CompareTo(rhs.index);
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        /// <summary>
        /// True when a raycaster finds a UI object under the pointer: the mouse for negative ids,
        /// else the touch with that finger id (false when no such touch is down).
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 position;
            if (pointerId < 0)
            {
                position = Input.mousePosition;
            }
            else
            {
                bool found = false;
                position = Vector2.zero;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.fingerId == pointerId)
                    {
                        position = touch.position;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }

            PointerEventData eventData = new PointerEventData(this);
            eventData.position = position;
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(eventData, results);
            return results.Count > 0;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_EventSystems.Contains(this))
                s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }
    }
}
