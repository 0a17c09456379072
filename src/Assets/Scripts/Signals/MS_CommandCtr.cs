/*
 * Signal carrying one BaseParameter, dispatched by mediators such as CCArcBarMediator.
 */
using Assets.Scripts.Comm;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Signals
{
    public class MS_CommandCtr : Signal<BaseParameter>
    {
        public MS_CommandCtr() : base ()
        {
        }
    }
}
