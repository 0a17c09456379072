/*
 * Declares a StrangeIoC signal carrying an AnyBaseParameter; the ancillary bar mediator dispatches
 * it.
 */
using Assets.Scripts.Comm;

namespace Assets.Scripts.Signals
{
    public class MS_AnyCommandCtr : strange.extensions.signal.impl.Signal<AnyBaseParameter>
    {
        public MS_AnyCommandCtr() : base()
        {
            
        }
    }
}
