/*
 * Connects the fold-leaf view to the command controller: OnRegister initialises the view, then
 * each ClickSignal payload is dispatched unchanged through MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassFoldLeafMediator : Mediator
    {
        [CCInject]
        public CCOpeEleGlassFoldLeafView ccOpeEleGlassFoldLeafView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        public override void OnRegister()
        {
            // Init is called once here; calling it again would add a second button listener.
            ccOpeEleGlassFoldLeafView.Init();
            ccOpeEleGlassFoldLeafView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
