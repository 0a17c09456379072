/*
 * Connects the ancillary bar view to application signals. When registered, it initialises the
 * view, forwards each click from the view as an MS_AnyCommandCtr dispatch carrying the same
 * UIAnyBarListParameter, cancels the view on a background click and submits it on a return signal.
 * Injection must fill the view and all three signals before OnRegister runs, because OnRegister
 * calls Init and adds listeners on them.
 */
using Assets.Scripts.Comm;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCSHUIBarAncillaryMediator : strange.extensions.mediation.impl.Mediator
    {
        public CCSHUIBarAncillaryMediator() : base()
        { }


        [CCInject]
        public CCSHUIBarAncillaryView ccUIBarAncillaryView { get; set; }

        [CCInject]
        public Signals.MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public Signals.MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public Signals.MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIBarAncillaryView.Init();
            ccUIBarAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIBarAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIBarAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIAnyBarListParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
