/*
 * Connects CCOpeEleSecurityFrameView to the command signal. It initialises the view and forwards
 * each payload from the view's ClickSignal to the injected MS_CommandCtr.
 */
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleSecurityFrameMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCOpeEleSecurityFrameView ccOpeEleSecurityFrameView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleSecurityFrameView.Init();
            ccOpeEleSecurityFrameView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// Takes the base type, so whatever parameter the view sends passes through unchanged.
        /// </summary>
        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }

    }
}
