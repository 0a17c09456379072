/*
 * Wires CCOpeEleAnySingleDrawView to MS_AnyCommandCtr. Registration runs the view's Init and
 * subscribes DoClick, which passes each single-draw parameter straight to ms_Create as an
 * AnyBaseParameter.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views {
    public class CCOpeEleAnySingleDrawMediator : Mediator {
        [CCInject]
        public CCOpeEleAnySingleDrawView ccOpeEleAnySingleDrawView { get; set; }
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
