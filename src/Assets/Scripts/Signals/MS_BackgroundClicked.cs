/*
 * Parameterless signal; listeners are invoked on Dispatch with no payload.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_BackgroundClicked : Signal
    {
        public MS_BackgroundClicked()
            : base()
        {
        }
    }
}
