// Stand-in for FairyGUI's InputTextField (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// The display object of a GTextInput. Its text, rule and events are the input's own, so a
    /// handler added here or on the input is the same handler.
    /// </summary>
    public class InputTextField : Container
    {
        readonly GTextInput _owner;

        internal InputTextField(GTextInput owner)
        {
            _owner = owner;
        }

        public string text
        {
            get { return _owner.text; }
            set { _owner.text = value; }
        }

        public string restrict
        {
            get { return _owner.restrict; }
            set { _owner.restrict = value; }
        }

        public EventListener onChanged
        {
            get { return _owner.onChanged; }
        }

        public EventListener onSubmit
        {
            get { return _owner.onSubmit; }
        }

        public EventListener onKeyDown
        {
            get { return _owner.onKeyDown; }
        }
    }
}
