/*
 * Connects the frame A view to application signals. OnRegister initialises the view, forwards its
 * ClickSignal parameters to the MS_CommandCtr signal, and maps a background click to the view's
 * cancel and a return signal to its submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCUIFrameAMediator : Mediator
    {
        public CCUIFrameAMediator()
        {
        }

        [CCInject] public CCUIFrameAView ccUIFrameAView { get; set; }

        [CCInject] public MS_CommandCtr ms_Create { get; set; }

        [CCInject] public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject] public MS_Return ms_Return { get; set; }

        /// <summary>
        /// Init runs before any listener is added, so the view is set up before any signal can
        /// reach it.
        /// </summary>
        public override void OnRegister()
        {
            ccUIFrameAView.Init();
            ccUIFrameAView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameAView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameAView.OnCancelButtonClick();

        }

        private void DoClick(UIFrameAParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
