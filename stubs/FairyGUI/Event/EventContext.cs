// Stand-in for FairyGUI's EventContext (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// What a handler gets: the object whose listener fired, the event's type and its data.
    /// </summary>
    public class EventContext
    {
        public EventDispatcher sender { get; internal set; }
        public string type { get; internal set; }
        public object data { get; set; }
    }
}
