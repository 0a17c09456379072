/*
 * Connects CCOpeEleScreenSashView to the command signal. It initialises the view and forwards
 * every SashParameter the view sends to the injected MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleScreenSashMediator : Mediator
    {
        [CCInject]
        public CCOpeEleScreenSashView ccOpeEleScreenSashView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleScreenSashView.Init();
            ccOpeEleScreenSashView.ClickSignal.AddListener(DoClick);
        }
        /// <summary>
        /// Takes the base type, so the view's SashParameter passes through unchanged.
        /// </summary>
        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
