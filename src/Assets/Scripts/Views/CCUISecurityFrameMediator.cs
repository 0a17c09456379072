/*
 * Connects the security-frame view to shared signals. On registration it initialises the view and
 * forwards each click parameter to MS_CommandCtr. It also maps a background click to cancel and a
 * return signal to submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCUISecurityFrameMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUISecurityFrameView ccUISecurityFrameView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            // The view is initialised before any listener is attached.
            ccUISecurityFrameView.Init();
            ccUISecurityFrameView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUISecurityFrameView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUISecurityFrameView.OnCancelButtonClick();
        }

        private void DoClick(UISecurityFrameParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
