/*
 * Parameterless signal whose listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
   public class MS_LoadModel:Signal
    {
        public MS_LoadModel():base ()
        {
        }
    }
}
