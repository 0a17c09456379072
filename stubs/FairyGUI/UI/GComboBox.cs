// Stand-in for FairyGUI's GComboBox (the FairyGUI plug-in isn't in the repository).
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>
    /// A drop-down: its items (shown texts) and the selected one. Picking an item is the caller's
    /// part (set selectedIndex, then call onChanged).
    /// </summary>
    public class GComboBox : GComponent
    {
        string[] _items = new string[0];
        int _selectedIndex = -1;
        EventListener _onChanged;

        public GComboBox()
        {
        }

        public EventListener onChanged
        {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        /// <summary>
        /// New items keep the selection when it still fits, select the last when it doesn't, and the
        /// first when none was selected; no items select none.
        /// </summary>
        public string[] items
        {
            get { return _items; }
            set
            {
                _items = value ?? new string[0];
                if (_items.Length > 0)
                {
                    if (_selectedIndex >= _items.Length)
                        _selectedIndex = _items.Length - 1;
                    else if (_selectedIndex == -1)
                        _selectedIndex = 0;
                }
                else
                    _selectedIndex = -1;
            }
        }

        /// <summary>The selected item's index (-1: none). Setting it by code fires nothing.</summary>
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value >= 0 && value < _items.Length ? value : -1; }
        }

        /// <summary>Reads the items a package lists for it (items="a,b").</summary>
        internal override void Setup(XML xml, UIPackage pkg)
        {
            base.Setup(xml, pkg);
            if (xml.HasAttribute("items"))
                items = xml.GetAttribute("items").Split(',');
        }

        /// <summary>The selected item's text.</summary>
        public override string text
        {
            get { return _selectedIndex >= 0 ? _items[_selectedIndex] : string.Empty; }
            set { selectedIndex = System.Array.IndexOf(_items, value); }
        }
    }
}
