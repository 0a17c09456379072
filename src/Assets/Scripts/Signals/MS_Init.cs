/*
 * Parameterless signal; dispatching it carries no data, only the event itself.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_Init:Signal
    {
        public MS_Init()
            : base()
        {
        }
    }
}
