// Stand-in for SabreCSG's GameObject extension AddOrGetComponent (the plug-in can't be had here).
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    public static class GameObjectExtensions
    {
        /// <summary>The component of type T on the object, added first if it has none.</summary>
        public static T AddOrGetComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
