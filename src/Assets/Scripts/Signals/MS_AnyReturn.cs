/*
 * Declares a parameterless StrangeIoC signal; the ancillary bar mediator submits its view on it.
 */
namespace Assets.Scripts.Signals
{
    public class MS_AnyReturn : strange.extensions.signal.impl.Signal
    {
        public MS_AnyReturn():base()
        {
            
        }
    }
}
