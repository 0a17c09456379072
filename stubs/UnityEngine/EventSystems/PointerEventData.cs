// Stand-in for UnityEngine.EventSystems.PointerEventData (the engine can't be had here).
namespace UnityEngine.EventSystems
{
    /// <summary>A pointer (mouse or touch) event: where it is and where it was pressed.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>Current screen position of the pointer.</summary>
        public Vector2 position { get; set; }

        /// <summary>Screen position where the pointer was pressed.</summary>
        public Vector2 pressPosition { get; set; }

        /// <summary>The camera of the raycaster that found the object the pointer entered.</summary>
        public Camera enterEventCamera { get; set; }
    }
}
