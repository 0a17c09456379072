// Stand-in for FairyGUI's EventDispatcher (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>
    /// Base of everything that owns event listeners (objects, controllers, display objects).
    /// </summary>
    public class EventDispatcher
    {
        /// <summary>
        /// Free user data of the sender. GObject.data is this field, so a handler may read it
        /// straight off EventContext.sender.
        /// </summary>
        public object data;
    }
}
