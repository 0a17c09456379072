/*
 * Wires CCOpeEleArcUniformView to MS_AnyCommandCtr. Registration runs the view's Init and
 * subscribes DoClick, which forwards each single-draw parameter from ClickSignal to ms_Create.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views {
    public class CCOpeEleArcUniformMediator : Mediator {
        [CCInject]
        public CCOpeEleArcUniformView ccOpeEleArcUniformView { get; set; }
        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }
        public override void OnRegister() {
            ccOpeEleArcUniformView.Init();
            ccOpeEleArcUniformView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(AnyBaseParameter glassParameter) {
            ms_Create.Dispatch(glassParameter);
        }
    }
}
