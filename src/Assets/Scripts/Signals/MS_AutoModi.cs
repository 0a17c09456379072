/*
 * Signal with one string payload passed to its listeners on Dispatch.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_AutoModi:Signal<string>
    {
        public MS_AutoModi(): base ()
        {
        }
    }
}
