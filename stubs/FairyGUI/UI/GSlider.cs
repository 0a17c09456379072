// Stand-in for FairyGUI's GSlider (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// A slider's value. A value set by code fires nothing; dragging is the caller's part (set
    /// value, then call onChanged).
    /// </summary>
    public class GSlider : GComponent
    {
        EventListener _onChanged;

        public GSlider()
        {
        }

        public double value { get; set; }

        public EventListener onChanged
        {
            get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); }
        }
    }
}
