/*
 * Registers the background view. Its click and return signals are forwarded unchanged to
 * MS_BackgroundClicked and MS_Return, after Init has run.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIBackgroundMediator : Mediator
    {
        [CCInject]
        public CCUIBackgroundView ccUIBackgroundView { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIBackgroundView.Init();
            ccUIBackgroundView.ClickSignal.AddListener(DoClick);
            ccUIBackgroundView.ReturnSignal.AddListener(DoReturn);
        }

        void DoClick()
        {
            ms_BackgroundClicked.Dispatch();
        }

        void DoReturn()
        {
            ms_Return.Dispatch();
        }
    }
}
