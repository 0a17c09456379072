/*
 * Parameterless signal; listeners learn only that it was dispatched.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_Return : Signal
    {
        public MS_Return()
            : base()
        {
        }
    }
}
