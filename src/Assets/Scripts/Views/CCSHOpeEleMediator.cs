/*
 * Connects a generic operation button view to the application signals. Clicks go to the shared
 * command signal, and the view's reset request becomes a global reset-tool dispatch.
 * CCSHLeftMenuMgrMediator listens for that dispatch.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHOpeEleMediator : Mediator
    {
        [CCInject]
        public CCSHOpeEleView ccOpeEleView { get; set; }

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_AnyResetDrawTool ms_ResetDrawTool { get; set; }

        public override void OnRegister()
        {
            ccOpeEleView.Init();
            ccOpeEleView.ClickSignal.AddListener(DoClick);
            ccOpeEleView.ResetDrawTool.AddListener(DoResetDrawTool);
        }

        void DoClick(AnyBaseParameter basepara)
        {
            ms_Create.Dispatch(basepara);
        }

        /// <summary>
        /// Turns the view-local reset signal into the application-wide one, so the left menu clears
        /// its tool highlights.
        /// </summary>
        void DoResetDrawTool()
        {
            ms_ResetDrawTool.Dispatch();
        }
    }
}
