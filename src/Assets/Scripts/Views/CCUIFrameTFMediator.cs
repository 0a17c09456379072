/*
 * Binds a CCUIFrameTFView to app signals: its ClickSignal payload goes to MS_CommandCtr, MS_Return
 * triggers the view's submit, and MS_BackgroundClicked triggers its cancel.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIFrameTFMediator : Mediator
    {
        [CCInject]public CCUIFrameTFView ccUIFrameTFView { get; set; }
        [CCInject]public MS_CommandCtr ms_Create { get; set; }
        [CCInject] public MS_BackgroundClicked ms_BackgroundClicked { get; set;}
        [CCInject] public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            // Init is called before any listener is added, so the view's fields are ready when a
            // signal arrives.
            ccUIFrameTFView.Init();
            ccUIFrameTFView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameTFView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameTFView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameTFParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }

    }

}
