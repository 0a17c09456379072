/*
 * Connects a sash view to application signals: on registration it initializes the view, forwards
 * the view's click parameter to the create command signal, and maps background-click and return
 * signals onto the view's cancel and submit handlers.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCUIBaseSashMediator : Mediator
    {
        [CCInject]
        public CCUIBaseSashView ccUIBaseSashView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }
        public override void OnRegister()
        {
            // The view is initialized before any listener is attached.
            ccUIBaseSashView.Init();
            ccUIBaseSashView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIBaseSashView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIBaseSashView.OnCancelButtonClick();
        }

        private void DoClick(UIBaseSashParameter parameter)
        {
            // The view's parameter is dispatched unchanged.
            ms_Create.Dispatch(parameter);
        }
    }
}
