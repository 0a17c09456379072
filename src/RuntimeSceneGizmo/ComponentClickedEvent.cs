/*
 * A UnityEvent raised with the clicked GizmoComponent, marked Serializable so Unity can store its
 * listeners.
 */
using System;
using UnityEngine.Events;

namespace RuntimeSceneGizmo
{
    [Serializable]
    public class ComponentClickedEvent : UnityEvent<GizmoComponent> {}
}
