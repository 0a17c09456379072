// Stand-in for FairyGUI's Controller (the FairyGUI plug-in isn't in the repository).
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    /// <summary>
    /// A component's page switch: a list of named pages, one of them selected.
    /// </summary>
    public class Controller : EventDispatcher
    {
        readonly List<string> _pageNames = new List<string>();
        int _selectedIndex = -1;
        EventListener _onChanged;

        internal Controller(string name, IEnumerable<string> pageNames)
        {
            this.name = name;
            _pageNames.AddRange(pageNames);
            _selectedIndex = _pageNames.Count > 0 ? 0 : -1;
        }

        public string name { get; private set; }

        /// <summary>Fired when the selected page changes.</summary>
        public EventListener onChanged
        {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        /// <summary>Selecting another page fires onChanged; -1 selects none.</summary>
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                    return;
                SetSelectedIndex(value);
                onChanged.Call();
            }
        }

        /// <summary>Selects a page without firing onChanged; there must be such a page.</summary>
        public void SetSelectedIndex(int value)
        {
            if (value < -1 || value >= _pageNames.Count)
                throw new IndexOutOfRangeException("Controller " + name + " has no page " + value);
            _selectedIndex = value;
        }
    }
}
