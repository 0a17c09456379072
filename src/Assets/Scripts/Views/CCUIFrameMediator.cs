/*
 * Connects a CCUIFrameView to app signals: OnRegister initialises the view and forwards its
 * ClickSignal payload to MS_CommandCtr. It also maps MS_Return to the view's submit and
 * MS_BackgroundClicked to its cancel.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIFrameMediator : Mediator
    {
        [CCInject]public CCUIFrameView ccUIFrameView { get; set; }
        [CCInject]public MS_CommandCtr ms_Create { get; set; }
        [CCInject] public MS_BackgroundClicked ms_BackgroundClicked { get; set;}
        [CCInject] public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            // Init runs before any listener is added, so the view's fields exist before a signal
            // reaches it.
            ccUIFrameView.Init();
            ccUIFrameView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }

    }

}
