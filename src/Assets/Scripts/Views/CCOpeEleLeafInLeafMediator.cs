/*
 * Connects CCOpeEleLeafInLeafView to the command signal. It initialises the view and forwards
 * every LeafParameter the view sends to the injected MS_CommandCtr.
 */
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleLeafInLeafMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCOpeEleLeafInLeafView ccOpeEleLeafInLeafView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleLeafInLeafView.Init();
            ccOpeEleLeafInLeafView.ClickSignal.AddListener(DoClick);
        }
        /// <summary>
        /// Takes the base type, so the view's LeafParameter passes through unchanged.
        /// </summary>
        private void DoClick(BaseParameter flyscreenParameter)
        {
            ms_Create.Dispatch(flyscreenParameter);
        }
    }
}
