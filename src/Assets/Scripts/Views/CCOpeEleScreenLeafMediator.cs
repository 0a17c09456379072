/*
 * Connects CCOpeEleScreenLeafView to the command signal. It initialises the view and forwards
 * every LeafParameter the view sends to the injected MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleScreenLeafMediator : Mediator
    {
        [CCInject]
        public CCOpeEleScreenLeafView ccOpeEleScreenLeafView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleScreenLeafView.Init();
            ccOpeEleScreenLeafView.ClickSignal.AddListener(DoClick);
        }
        /// <summary>
        /// Takes the base type, so the view's LeafParameter passes through unchanged.
        /// </summary>
        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
