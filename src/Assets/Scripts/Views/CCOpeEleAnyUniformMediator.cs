/*
 * Wires CCOpeEleAnyUniformView to MS_AnyCommandCtr. Registration runs the view's Init and
 * subscribes to BarSignal, so every bar parameter the view emits is forwarded unchanged to
 * ms_Create.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnyUniformMediator : Mediator {
        [CCInject]
        public CCOpeEleAnyUniformView ccOpeEleUniformView { get; set; }
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }
        public override void OnRegister() {
            ccOpeEleUniformView.Init();
            ccOpeEleUniformView.BarSignal.AddListener(DoClick);
        }

        void DoClick(GALSARENBarParameter barParameter) {
            ms_Create.Dispatch(barParameter);
        }
    }
}
