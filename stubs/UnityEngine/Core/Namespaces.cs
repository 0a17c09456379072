// Stand-in for the UnityEngine sub-namespaces src/ only imports (the engine can't be had here): nothing of them is used.
// A namespace without a type isn't written to the assembly, so each holds one internal marker type.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.Profiling { internal static class NamespaceMarker { } }
namespace UnityEngine.U2D { internal static class NamespaceMarker { } }
namespace UnityEngine.Sprites { internal static class NamespaceMarker { } }
namespace UnityEngine.Serialization { internal static class NamespaceMarker { } }
namespace UnityEngine.Experimental.Rendering { internal static class NamespaceMarker { } }
