// Stand-in for FairyGUI's GLabel (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// A component showing a title and an icon, kept in its "title" and "icon" children when it
    /// has them.
    /// </summary>
    public class GLabel : GComponent
    {
        string _title = string.Empty;
        string _icon;
        bool _editable = true;

        public GLabel()
        {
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

        /// <summary>Whether its title can be typed in (when the title is a text input).</summary>
        public bool editable
        {
            get
            {
                GTextInput input = GetChild("title") as GTextInput;
                return input != null ? input.editable : _editable;
            }
            set
            {
                _editable = value;
                GTextInput input = GetChild("title") as GTextInput;
                if (input != null)
                    input.editable = value;
            }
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
    }
}
