// Stand-in for UnityEngine's Light (the engine can't be had here): a plain component; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
    }
}
