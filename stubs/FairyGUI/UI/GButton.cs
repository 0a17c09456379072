// Stand-in for FairyGUI's GButton (the FairyGUI plug-in isn't in the repository).
using System;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>
    /// A button: a title and an icon (kept in its "title" and "icon" children when it has them),
    /// and a selected state that a click toggles when it is a check button.
    /// </summary>
    public class GButton : GComponent
    {
        string _title = string.Empty;
        string _icon;
        bool _selected;
        EventListener _onChanged;

        public GButton()
        {
            onClick.ownCallback += OnOwnClick;
        }

        internal ButtonMode mode { get; set; }

        /// <summary>Fired when the selected state changes, by a click or by code.</summary>
        public EventListener onChanged
        {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        public bool selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value)
                    return;
                _selected = value;
                onChanged.Call();
            }
        }

        public string title
        {
            get
            {
                GObject t = GetChild("title");
                return t != null ? t.text : _title;
            }
            set
            {
                _title = value;
                GObject t = GetChild("title");
                if (t != null)
                    t.text = value;
            }
        }

        public override string text
        {
            get { return title; }
            set { title = value; }
        }

        public override string icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                GObject i = GetChild("icon");
                if (i != null)
                    i.icon = value;
            }
        }

        void OnOwnClick(EventContext context)
        {
            if (mode == ButtonMode.Check)
                selected = !selected;
        }

        internal override void Setup(XML xml, UIPackage pkg)
        {
            base.Setup(xml, pkg);
            if (xml.HasAttribute("mode"))
                mode = (ButtonMode)Enum.Parse(typeof(ButtonMode), xml.GetAttribute("mode"));
        }
    }
}
