// Stand-in for FairyGUI's ScrollPane (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// The scrolling of a list, with its pull-to-refresh footer. Nothing scrolls on screen; the
    /// pull event fires when called.
    /// </summary>
    public class ScrollPane : EventDispatcher
    {
        EventListener _onPullUpRelease;

        internal ScrollPane()
        {
        }

        /// <summary>The component shown below the content when it is pulled up.</summary>
        public GComponent footer { get; internal set; }

        /// <summary>How much of the footer stays shown after a pull; nothing is shown here.</summary>
        public void LockFooter(float size)
        {
        }

        /// <summary>Fired when the content is pulled up past its end and let go.</summary>
        public EventListener onPullUpRelease
        {
            get { return _onPullUpRelease ?? (_onPullUpRelease = new EventListener(this, "onPullUpRelease")); }
        }
    }
}
