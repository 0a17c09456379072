/*
 * Wires CCOpeEleAnySashView to the MS_AnyCommandCtr signal. On registration it runs the view's
 * Init to hook its button, then forwards every sash parameter the view dispatches to ms_Create
 * unchanged.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnySashMediator : Mediator {
        [CCInject]
        public CCOpeEleAnySashView ccOpeEleAnySashView { get; set; }
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }
        public override void OnRegister() {
            ccOpeEleAnySashView.Init();
            ccOpeEleAnySashView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(GALSARENDrawBaseParameter glassParameter) {
            ms_Create.Dispatch(glassParameter);
        }
    }
}
