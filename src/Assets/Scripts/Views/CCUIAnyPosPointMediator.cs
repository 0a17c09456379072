/*
 * Wires the position-point view to the shared signals. Registration initialises the view, forwards
 * every ClickSignal parameter to MS_AnyCommandCtr, maps Return to submit and maps a background
 * click to cancel. Because Init runs here, the view's item list and prefab exist only after this
 * mediator registers.
 */
using Assets.Scripts.Comm;
using System;
using UnityEngine;

namespace Assets.Scripts.Views {
    public class CCUIAnyPosPointMediator : strange.extensions.mediation.impl.Mediator {
        [CCInject]
        public CCUIAnyPosPointView ccUIAnyPosPointView { get; set; }

        [CCInject]
        public Signals.MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public Signals.MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public Signals.MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister() {
            ccUIAnyPosPointView.Init();
            ccUIAnyPosPointView.ClickSignal.AddListener(new Action<UIAnyPosPointParameter>(DoClick));
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn() {
            ccUIAnyPosPointView.OnSubmitButtonClick();
        }

        void DoClickBackground() {
            ccUIAnyPosPointView.OnCancelButtonClick();
        }

        void DoClick(UIAnyPosPointParameter parameter) {
            ms_Create.Dispatch(parameter);
        }
    }
}
