/*
 * Parameterless signal with an empty constructor; Dispatch passes no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_DoubleClicked : Signal
    {
        public MS_DoubleClicked(): base()
        {
        }
    }
}
