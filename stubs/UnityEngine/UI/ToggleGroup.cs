// Stand-in for UnityEngine.UI.ToggleGroup (the engine can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Keeps at most one of its toggles on. Its toggles are the enabled ones whose group it is.</summary>
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool m_AllowSwitchOff;

        /// <summary>Whether every toggle of the group may be off at once.</summary>
        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        private List<Toggle> Members()
        {
            Toggle.s_EnabledToggles.RemoveAll(t => t == null);
            return Toggle.s_EnabledToggles.Where(t => t.group == this).ToList();
        }

        /// <summary>Turns every other toggle of the group off.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            List<Toggle> members = Members();
            if (toggle == null || !members.Contains(toggle))
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));

            foreach (Toggle other in members)
            {
                if (other == toggle)
                    continue;
                other.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            return Members().Any(t => t.isOn);
        }

        /// <summary>The toggles of the group that are on.</summary>
        public IEnumerable<Toggle> ActiveToggles()
        {
            return Members().Where(t => t.isOn);
        }

        /// <summary>
        /// On start a group that forbids switch-off gets its first toggle on when none is, and a
        /// group with several toggles on keeps only the first.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            List<Toggle> members = Members();
            if (!m_AllowSwitchOff && members.Count != 0 && !members.Any(t => t.isOn))
                members[0].isOn = true;

            Toggle first = null;
            foreach (Toggle toggle in members.Where(t => t.isOn).ToList())
            {
                if (first == null)
                    first = toggle;
                else
                    toggle.isOn = false;
            }
        }
    }
}
