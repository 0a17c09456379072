// Stand-in for UnityEngine.UI.Graphic (the engine can't be had here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A drawn UI element: its colour, its rect, and whether pointer raycasts can hit it.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>The nearest Canvas at or above this element.</summary>
        internal Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        /// <summary>True when the screen point falls inside this element's rect as seen by the camera.</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            RectTransform rect = rectTransform;
            return rect != null && RectTransformUtility.RectangleContainsScreenPoint(rect, sp, eventCamera);
        }
    }
}
