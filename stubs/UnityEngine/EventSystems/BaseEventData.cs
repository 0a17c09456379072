// Stand-in for UnityEngine.EventSystems.BaseEventData (the engine can't be had here).
namespace UnityEngine.EventSystems
{
    /// <summary>Data of an event sent through an EventSystem.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        /// <summary>The EventSystem the event goes through.</summary>
        protected EventSystem eventSystem { get; private set; }
    }
}
