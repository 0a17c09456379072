/*
 * Registers the wall view. It calls Init and forwards each parameter from the view's ClickSignal
 * to the MS_CommandCtr signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCOpeEleWallMediator : Mediator
    {
        [CCInject]
        public CCOpeEleWallView ccOpeEleWallView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleWallView.Init();
            ccOpeEleWallView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter flyscreenParameter)
        {
            ms_Create.Dispatch(flyscreenParameter);
        }
    }
}
