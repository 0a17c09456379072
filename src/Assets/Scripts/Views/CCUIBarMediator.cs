/*
 * Binds CCUIBarView to app-wide signals. OnRegister calls the view's Init first, then relays each
 * UIBarParameter from the view's ClickSignal to MS_CommandCtr. It maps MS_BackgroundClicked to the
 * view's OnCancelButtonClick and MS_Return to its OnSubmitButtonClick. Each handler is a one-line
 * pass-through, so the mediator itself adds no guard against repeated or hidden-panel calls.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
namespace Assets.Scripts.Views
{
    public class CCUIBarMediator : Mediator
    {
        [CCInject]
        public CCUIBarView ccUIBarView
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
            ccUIBarView.Init();
            ccUIBarView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn()
        {
            ccUIBarView.OnSubmitButtonClick();
        }

        void DoClickBackground()
        {
            ccUIBarView.OnCancelButtonClick();
        }

        void DoClick(UIBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
