/*
 * Parameterless signal with an empty constructor; dispatch carries no payload.
 */
using strange.extensions.signal.impl;
namespace Assets.Scripts.Signals
{
    public class MS_UpdateBar : Signal
    {
        public MS_UpdateBar(): base ()
        {
        }
    }
}
