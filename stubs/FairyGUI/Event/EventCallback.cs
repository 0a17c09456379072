// Stand-in for FairyGUI's event callback delegates (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>A handler that ignores the event's context.</summary>
    public delegate void EventCallback0();

    /// <summary>A handler that reads the event's context (sender, data).</summary>
    public delegate void EventCallback1(EventContext context);
}
