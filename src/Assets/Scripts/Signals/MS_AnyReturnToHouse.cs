/*
 * Declares a parameterless StrangeIoC signal; listeners subscribe with AddListener and receive no
 * data.
 */
namespace Assets.Scripts.Signals
{
    public class MS_AnyReturnToHouse : strange.extensions.signal.impl.Signal
    {
        public MS_AnyReturnToHouse()
            : base()
        { }
    }
}
