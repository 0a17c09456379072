/*
 * Wires CCOpeEleCompletionGlassView to MS_AnyCommandCtr. Registration runs the view's Init and
 * subscribes DoClick to its ClickSignal, which forwards each received parameter unchanged to
 * ms_Create.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views {
    public class CCOpeEleCompletionGlassMediator : Mediator {
        [CCInject]
        public CCOpeEleCompletionGlassView ccOpeEleAnySingleDrawView { get; set; }
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }
        public override void OnRegister() {
            ccOpeEleAnySingleDrawView.Init();
            ccOpeEleAnySingleDrawView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(AnyBaseParameter glassParameter) {
            ms_Create.Dispatch(glassParameter);
        }
    }
}
