/*
 * Connects the frame ancillary view to application signals. OnRegister initialises the view,
 * forwards its ClickSignal parameters to the MS_CommandCtr signal, and maps a background click to
 * cancel and a return signal to submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIFrameAncillaryMediator : Mediator
    {
        public CCUIFrameAncillaryMediator()
        {
        }

        [CCInject] public CCUIFrameAncillaryView ccUIFrameAncillaryView { get; set; }

        [CCInject] public MS_CommandCtr ms_Create { get; set; }

        [CCInject] public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject] public MS_Return ms_Return { get; set; }

        /// <summary>
        /// The view's submit returns early while closing, so a return signal that arrives during
        /// the slide-out sends nothing.
        /// </summary>
        public override void OnRegister()
        {
            ccUIFrameAncillaryView.Init();
            ccUIFrameAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
