/*
 * Connects CCOpeEleGlassView to the command signal. It initialises the view and forwards every
 * GlassParameter the view sends to the injected MS_CommandCtr.
 */
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleGlassMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCOpeEleGlassView ccOpeEleGlassView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccOpeEleGlassView.Init();
            ccOpeEleGlassView.ClickSignal.AddListener(DoClick);
        }
        /// <summary>
        /// Takes the base type, so the view's GlassParameter passes through unchanged.
        /// </summary>
        private void DoClick(BaseParameter glassParameter)
        {
            ms_Create.Dispatch(glassParameter);
        }
    }
}
