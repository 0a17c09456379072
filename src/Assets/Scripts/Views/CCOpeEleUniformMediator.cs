/*
 * Registers the uniform-bar view. It calls Init and forwards each BarParameter the view dispatches
 * to the MS_CommandCtr signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCOpeEleUniformMediator : Mediator
    {
        [CCInject]
        public CCOpeEleUniformView ccOpeEleUniformView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            // Init runs before the listener is attached.
            ccOpeEleUniformView.Init();
            ccOpeEleUniformView.BarSignal.AddListener(DoClick);
        }

        void DoClick(BarParameter barParameter)
        {
            ms_Create.Dispatch(barParameter);
        }
    }
}
