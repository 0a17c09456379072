// Stand-in for RuntimeSceneGizmo's GizmoComponent; the plug-in's ComponentClickedEvent is in src/RuntimeSceneGizmo.
namespace RuntimeSceneGizmo
{
    /// <summary>The part of the scene gizmo that was clicked (no parts are named by the project).</summary>
    public enum GizmoComponent
    {
    }
}
