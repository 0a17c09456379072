// Stand-in for UnityEngine.UI.InputField (the engine can't be had here).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// An editable text field. Setting text to a different string fires onValueChanged. The field
    /// is focused after ActivateInputField (or a click) and loses focus when deselected.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [NonSerialized] private bool m_AllowInput;

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>The field's string; null is stored as the empty string and NUL characters are dropped.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = (value ?? "").Replace("\0", string.Empty);
                if (m_Text == newText)
                    return;
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>True while the field takes typed input.</summary>
        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        /// <summary>Selects the field and gives it focus, if it is active and interactable.</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            EventSystem system = EventSystem.current;
            if (system != null && system.currentSelectedGameObject != gameObject && !system.alreadySelecting)
                system.SetSelectedGameObject(gameObject);
            m_AllowInput = true;
        }

        private void DeactivateInputField()
        {
            m_AllowInput = false;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        // A copy made by Instantiate starts unfocused.
        protected override void Awake()
        {
            base.Awake();
            m_AllowInput = false;
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }
    }
}
