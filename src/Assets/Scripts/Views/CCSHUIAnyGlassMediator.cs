/*
 * Connects the glass panel to shared signals. OnRegister first runs the view's Init, then forwards
 * each payload of the view's ClickSignal to the shared command signal. It also turns a background
 * click into the view's cancel and a return signal into its submit.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyGlassMediator : Mediator
    {
        [CCInject]
        public CCSHUIAnyGlassView uiGlassValue {get;set;}

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister()
        {
            uiGlassValue.Init();
            uiGlassValue.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            uiGlassValue.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            uiGlassValue.OnCancelButtonClick();
        }

        private void DoClick(UIAnyGlassParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
