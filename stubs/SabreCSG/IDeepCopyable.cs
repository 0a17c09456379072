// Stand-in for SabreCSG's IDeepCopyable interface (the plug-in can't be had here).
namespace Sabresaurus.SabreCSG
{
    public interface IDeepCopyable<T>
    {
        T DeepCopy();
    }
}
