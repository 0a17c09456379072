/*
 * Initialises a CCUIFrameSAAncillaryView when the mediator registers and passes every parameter
 * the view dispatches on ClickSignal straight to MS_CommandCtr.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIFrameSAAncillaryMediator : Mediator
    {
        [CCInject]public CCUIFrameSAAncillaryView ccUIFrameSAAncillaryView { get; set; }
        [CCInject]public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            // Init comes first, so the view's inputs and buttons are wired before it is listened
            // to.
            ccUIFrameSAAncillaryView.Init();
            ccUIFrameSAAncillaryView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(UIFrameSAParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }

}
