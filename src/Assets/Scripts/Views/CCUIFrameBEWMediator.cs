/*
 * Wires CCUIFrameBEWView into the app the same way as the ancillary mediator. Init runs first,
 * dispatched parameters go on to ms_Create unchanged, a background click cancels the panel and the
 * return signal submits it.
 */
namespace Assets.Scripts.Views
{
    using Assets.Scripts.Comm;
    using Assets.Scripts.Signals;

    public class CCUIFrameBEWMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUIFrameBEWView ccUIFrameBEWView
        { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIFrameBEWView.Init();

            ccUIFrameBEWView.ClickSignal.AddListener(DoClick);

            ms_BackgroundClicked.AddListener(DoClickBackground);

            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameBEWView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameBEWView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameBEWParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
