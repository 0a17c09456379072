/*
 * Connects CCUIFrameBEWAncillaryView to the app's signals. On registration it initializes the
 * view, forwards each parameter the view dispatches to ms_Create, and turns the background-clicked
 * and return signals into the view's cancel and submit. The view's own active and closing checks
 * decide whether those calls do anything.
 */
namespace Assets.Scripts.Views
{
    using Assets.Scripts.Comm;
    using Assets.Scripts.Signals;

    public class CCUIFrameBEWAncillaryMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUIFrameBEWAncillaryView ccUIFrameBEWAncillaryView
        { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIFrameBEWAncillaryView.Init();

            ccUIFrameBEWAncillaryView.ClickSignal.AddListener(DoClick);

            ms_BackgroundClicked.AddListener(DoClickBackground);

            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIFrameBEWAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameBEWAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameBEWParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
