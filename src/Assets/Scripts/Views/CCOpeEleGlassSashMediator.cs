/*
 * Connects CCOpeEleGlassSashView to the command signal. It initialises the view and forwards every
 * SashParameter the view sends to the injected MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassSashMediator : Mediator
    {
        [CCInject]
        public CCOpeEleGlassSashView ccOpeEleGlassSashView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            // Calling Init here is what wires the view's button so it can set CmdType.
            ccOpeEleGlassSashView.Init();
            ccOpeEleGlassSashView.ClickSignal.AddListener(DoClick);
        }
        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
