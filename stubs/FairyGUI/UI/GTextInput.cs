// Stand-in for FairyGUI's GTextInput (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// An editable text. Text set by code fires nothing; typing is the caller's part (set text,
    /// then call onChanged / onSubmit).
    /// </summary>
    public class GTextInput : GTextField
    {
        EventListener _onChanged;
        EventListener _onSubmit;
        EventListener _onFocusIn;
        EventListener _onFocusOut;

        public GTextInput()
        {
            editable = true;
        }

        protected override DisplayObject CreateDisplayObject()
        {
            return new InputTextField(this);
        }

        public InputTextField inputTextField
        {
            get { return (InputTextField)displayObject; }
        }

        public bool editable { get; set; }

        /// <summary>The characters typing may enter, as a regular expression's character rule.</summary>
        public string restrict { get; set; }

        public EventListener onChanged
        {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }

        public EventListener onSubmit
        {
            get { return _onSubmit ?? (_onSubmit = new EventListener(this, "onSubmit")); }
        }

        public EventListener onFocusIn
        {
            get { return _onFocusIn ?? (_onFocusIn = new EventListener(this, "onFocusIn")); }
        }

        public EventListener onFocusOut
        {
            get { return _onFocusOut ?? (_onFocusOut = new EventListener(this, "onFocusOut")); }
        }

        /// <summary>Selects length characters from start (the whole rest when length is -1).</summary>
        /// <summary>Selects characters; nothing is shown here, so no selection is kept.</summary>
        public void SetSelection(int start, int length)
        {
        }
    }
}
