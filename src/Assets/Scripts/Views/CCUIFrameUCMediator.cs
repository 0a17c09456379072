/*
 * Mediator for the UC frame panel. OnRegister runs the view's Init, sends each UIFrameUCParameter
 * from its ClickSignal on to MS_CommandCtr, and routes MS_BackgroundClicked to the view's cancel
 * and MS_Return to its submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIFrameUCMediator : Mediator
    {
        [CCInject]
        public CCUIFrameUCView ccUIFrameUCView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIFrameUCView.Init();
            ccUIFrameUCView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameUCView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameUCView.OnCancelButtonClick();
        }

        /// <summary>
        /// The parameter is passed on unchanged; this mediator adds nothing to it.
        /// </summary>
        private void DoClick(UIFrameUCParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
