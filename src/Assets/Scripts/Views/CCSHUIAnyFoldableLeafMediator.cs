/*
 * Connects the foldable leaf panel to shared signals. OnRegister runs the view's Init, forwards
 * the view's ClickSignal payload to the shared command signal, and maps a background click to
 * cancel and a return signal to submit. The view's handlers ignore these calls while the panel is
 * inactive, so an idle panel is unaffected.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyFoldableLeafMediator : Mediator
    {
        [CCInject]
        public CCSHUIAnyFoldableLeafView ccUILeafView {get;set;}

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUILeafView.Init();
            ccUILeafView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUILeafView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUILeafView.OnCancelButtonClick();
        }

        private void DoClick(UIAnyFoldableLeafParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
