/*
 * Parameterless signal with an empty constructor; dispatch carries no payload.
 */
using strange.extensions.signal.impl;
namespace Assets.Scripts.Signals
{
    public class MS_UpdateLeaf : Signal
    {
        public MS_UpdateLeaf(): base()
        {
        }
    }
}
