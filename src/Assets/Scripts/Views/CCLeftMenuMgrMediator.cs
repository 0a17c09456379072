/*
 * Mediator that initializes the left menu view when registered and then forwards each
 * MS_ResetDrawTool dispatch to the view's ResetDrawTool.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCLeftMenuMgrMediator : Mediator
    {
        public CCLeftMenuMgrMediator()
        {
        }

        [CCInject]
        public CCLeftMenuMgrView ccLeftMenuMgrView
        {
            get;
            set;
        }

        [CCInject]
        public MS_ResetDrawTool ms_ResetDrawTool
        {
            get;
            set;
        }

        public override void OnRegister()
        {
            // Both properties must be set before OnRegister runs, because it dereferences them
            // directly.
            ccLeftMenuMgrView.Init();
            ms_ResetDrawTool.AddListener(DoResetDrawTool);
        }

        void DoResetDrawTool()
        {
            ccLeftMenuMgrView.ResetDrawTool();
        }
    }
}
