/*
 * Connects the left menu view to the global reset-tool signal. The view is initialised on
 * registration, and each reset dispatch clears its highlighted tool icons.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHLeftMenuMgrMediator : Mediator
    {
        [CCInject]
        public CCSHLeftMenuMgrView ccLeftMenuMgrView { get; set; }

        [CCInject]
        public MS_AnyResetDrawTool ms_ResetDrawTool { get; set; }

        public override void OnRegister()
        {
            ccLeftMenuMgrView.Init();
            ms_ResetDrawTool.AddListener(DoResetTool);
        }

        void DoResetTool()
        {
            ccLeftMenuMgrView.DoResetTool();
        }
    }
}
