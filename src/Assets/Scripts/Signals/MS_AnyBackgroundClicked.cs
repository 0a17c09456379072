/*
 * Declares a parameterless StrangeIoC signal; the ancillary bar mediator cancels on it.
 */
namespace Assets.Scripts.Signals
{
    public class MS_AnyBackgroundClicked : strange.extensions.signal.impl.Signal
    {
        public MS_AnyBackgroundClicked():base()
        {
            
        }
    }
}
