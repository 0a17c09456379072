/*
 * Links the frame-bar height view to the app signals. On registration it initialises the view,
 * relays each ClickSignal dispatch onto MS_AnyCommandCtr, sends Return to the view's submit and
 * sends a background click to its cancel. The view's own _closing check keeps Return from
 * submitting twice.
 */
using Assets.Scripts.Comm;
using System;
using UnityEngine;

namespace Assets.Scripts.Views {
    public class CCSHUIFrameBarMediator : strange.extensions.mediation.impl.Mediator {
        [CCInject]
        public CCSHUIFrameBarView ccUIFrameBarView { get; set; }

        [CCInject]
        public Signals.MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public Signals.MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public Signals.MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister() {
            ccUIFrameBarView.Init();
            ccUIFrameBarView.ClickSignal.AddListener(new Action<UIAnyFrameBarParameter>(DoClick));
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn() {
            ccUIFrameBarView.OnSubmitButtonClick();
        }

        void DoClickBackground() {
            ccUIFrameBarView.OnCancelButtonClick();
        }

        void DoClick(UIAnyFrameBarParameter parameter) {
            ms_Create.Dispatch(parameter);
        }
    }
}
