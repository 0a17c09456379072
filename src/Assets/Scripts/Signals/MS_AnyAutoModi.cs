/*
 * Declares a StrangeIoC signal whose listeners receive one string argument.
 */
namespace Assets.Scripts.Signals
{
    public class MS_AnyAutoModi : strange.extensions.signal.impl.Signal<string>
    {
        public MS_AnyAutoModi() : base()
        { }
    }
}
