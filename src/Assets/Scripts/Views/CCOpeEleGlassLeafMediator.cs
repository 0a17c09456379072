/*
 * Connects the glass leaf view to the command controller: OnRegister calls the view's Init, then
 * forwards each ClickSignal payload unchanged through MS_CommandCtr.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassLeafMediator : Mediator
    {
        [CCInject]
        public CCOpeEleGlassLeafView ccOpeEleGlassLeafView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassLeafView.Init();
            ccOpeEleGlassLeafView.ClickSignal.AddListener(DoClick);
        }

        /// <summary>
        /// The parameter is passed through as it is; this mediator adds no checks.
        /// </summary>
        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
