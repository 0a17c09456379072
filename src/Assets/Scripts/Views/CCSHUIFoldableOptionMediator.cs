/*
 * Connects the foldable-options view to the shared app signals. On registration it initialises the
 * view, routes the Return signal to the view's submit and routes a background click to its cancel.
 * DoClick passes a UIAnyFoldableLeafParameter unchanged onto the MS_AnyCommandCtr command signal.
 */
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views {
    public class CCSHUIFoldableOptionMediator : strange.extensions.mediation.impl.Mediator {
        [CCInject]
        public CCSHUIFoldableOptionsView ccUILeafView { get; set; }

        [CCInject]
        public Signals.MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public Signals.MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public Signals.MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister() {
            ccUILeafView.Init();
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn() {
            ccUILeafView.OnSubmitButtonClick();
        }

        void DoClickBackground() {
            ccUILeafView.OnCancelButtonClick();
        }

        void DoClick(UIAnyFoldableLeafParameter parameter) {
            ms_Create.Dispatch(parameter);
        }
    }
}
