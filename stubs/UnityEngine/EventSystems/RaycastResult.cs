// Stand-in for UnityEngine.EventSystems.RaycastResult (the engine can't be had here).
namespace UnityEngine.EventSystems
{
    /// <summary>One hit of a raycaster: the object, the raycaster, and what orders hits front to back.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }
}
