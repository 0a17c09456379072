/*
 * Signal with a single string argument passed to listeners on Dispatch.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_Message : Signal<string>
    {
        public MS_Message()
            : base()
        {
        }
    }
}
