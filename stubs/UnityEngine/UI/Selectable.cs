// Stand-in for UnityEngine.UI.Selectable (the engine can't be had here).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the controls the user can select. Enabled selectables are listed so that automatic
    /// navigation can find the nearest one in a direction.
    /// </summary>
    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        private static readonly List<Selectable> s_Selectables = new List<Selectable>();

        [SerializeField] private bool m_Interactable = true;

        /// <summary>Whether the control takes input; turning it off drops the selection if it holds it.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                    return;
                m_Interactable = value;
                EventSystem system = EventSystem.current;
                if (!m_Interactable && system != null && system.currentSelectedGameObject == gameObject)
                    system.SetSelectedGameObject(null);
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }

        public virtual Selectable FindSelectableOnUp()
        {
            return FindSelectable(transform.rotation * Vector3.up);
        }

        public virtual Selectable FindSelectableOnDown()
        {
            return FindSelectable(transform.rotation * Vector3.down);
        }

        /// <summary>
        /// The interactable selectable that lies most nearly along dir from this control's rect edge:
        /// the one with the highest (distance along dir) / (squared distance).
        /// </summary>
        private Selectable FindSelectable(Vector3 dir)
        {
            dir = dir.normalized;
            Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
            Vector3 pos = transform.TransformPoint(GetPointOnRectEdge(GetComponent<RectTransform>(), localDir));
            float maxScore = float.NegativeInfinity;
            Selectable bestPick = null;
            s_Selectables.RemoveAll(s => s == null);
            foreach (Selectable sel in s_Selectables)
            {
                if (sel == this || !sel.IsInteractable())
                    continue;
                RectTransform selRect = sel.GetComponent<RectTransform>();
                Vector3 selCenter = selRect != null ? (Vector3)selRect.rect.center : Vector3.zero;
                Vector3 myVector = sel.transform.TransformPoint(selCenter) - pos;
                float dot = Vector3.Dot(dir, myVector);
                if (dot <= 0)
                    continue;
                float score = dot / myVector.sqrMagnitude;
                if (score > maxScore)
                {
                    maxScore = score;
                    bestPick = sel;
                }
            }
            return bestPick;
        }

        // The point where a ray from the rect's centre in direction dir leaves the rect.
        private static Vector3 GetPointOnRectEdge(RectTransform rect, Vector2 dir)
        {
            if (rect == null)
                return Vector3.zero;
            if (dir != Vector2.zero)
                dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
            Rect r = rect.rect;
            return r.center + Vector2.Scale(r.size, dir * 0.5f);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Selectables.Contains(this))
                s_Selectables.Add(this);
        }

        protected override void OnDisable()
        {
            s_Selectables.Remove(this);
            base.OnDisable();
        }
    }
}
