// Stand-in for UnityEngine.UI.Toggle (the engine can't be had here).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// An on/off switch. A change of isOn fires onValueChanged; inside an active ToggleGroup, turning
    /// one on turns the others off, and the last one on stays on unless the group allows switch-off.
    /// </summary>
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        // The enabled toggles; those whose group is a ToggleGroup are that group's members.
        internal static readonly List<Toggle> s_EnabledToggles = new List<Toggle>();

        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group = value;
                if (value != null && m_IsOn && IsActive())
                    value.NotifyToggleOn(this);
            }
        }

        private void Set(bool value)
        {
            if (m_IsOn == value)
                return;

            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
            }

            m_OnValueChanged.Invoke(m_IsOn);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_EnabledToggles.Contains(this))
                s_EnabledToggles.Add(this);
            if (m_Group != null && m_IsOn)
                m_Group.NotifyToggleOn(this);
        }

        protected override void OnDisable()
        {
            s_EnabledToggles.Remove(this);
            base.OnDisable();
        }
    }
}
