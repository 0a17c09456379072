/*
 * Connects the double leaf editing view to the signal bus. A ClickSignal from the view is passed
 * on as the payload of MS_AnyCommandCtr, a background click cancels the view's edit, and a return
 * signal submits it.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCSHUIAnyDoubleLeafMediator : Mediator
    {
        [CCInject]
        public CCSHUIAnyDoubleLeafView ccUIAnyDoubleLeafView
        {
            get; set;
        }
        [CCInject]
        public MS_AnyCommandCtr ms_Create
        {
            get; set;
        }
        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked
        {
            get; set;
        }
        [CCInject]
        public MS_AnyReturn ms_Return
        {
            get; set;
        }
        /// <summary>
        /// Listeners are added only after Init, so a signal the view raised inside Init would not
        /// be forwarded.
        /// </summary>
        public override void OnRegister()
        {
            ccUIAnyDoubleLeafView.Init();
            ccUIAnyDoubleLeafView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIAnyDoubleLeafView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {

            ccUIAnyDoubleLeafView.OnCancelButtonClick();
        }
        private void DoClick(UIAnyDoubleLeafParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
