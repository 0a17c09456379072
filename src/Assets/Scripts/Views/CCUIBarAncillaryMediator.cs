/*
 * Connects the bar-spacing panel to app-wide signals. OnRegister first runs the view's Init so its
 * buttons and toggles are wired. It then forwards each UIBarParameter from the panel to
 * MS_CommandCtr, treats MS_BackgroundClicked as Cancel and treats MS_Return as Submit. The view's
 * own activeInHierarchy checks make these global signals do nothing while the panel is hidden.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
namespace Assets.Scripts.Views
{
    public class CCUIBarAncillaryMediator : Mediator
    {
        [CCInject]
        public CCUIBarAncillaryView ccUIBarAncillaryView
        {
            get;
            set;
        }
        [CCInject]
        public MS_CommandCtr ms_Create
        {
            get;
            set;
        }
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked
        {
            get;
            set;
        }
        [CCInject]
        public MS_Return ms_Return
        {
            get;
            set;
        }

        public override void OnRegister()
        {
            ccUIBarAncillaryView.Init();
            ccUIBarAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn()
        {
            ccUIBarAncillaryView.OnSubmitButtonClick();
        }

        void DoClickBackground()
        {
            ccUIBarAncillaryView.OnCancelButtonClick();
        }

        void DoClick(UIBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
