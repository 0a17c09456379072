/*
 * Connects the bar editing view to the app-wide signals. On registration it initialises the view
 * and forwards each UIAnyBarParameter the view dispatches to MS_AnyCommandCtr. It also maps a
 * background click to the view's Cancel and a return signal to its Submit.
 */
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHUIBarMediator : Mediator
    {
        [CCInject]
        public CCSHUIBarView ccUIBarView { get; set; }

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }


        public override void OnRegister()
        {
            ccUIBarView.Init();
            ccUIBarView.ClickSignal.AddListener(DoClick);
            // These shared signals come from CCSHUIBackgroundMediator, so a click on the
            // background or an Enter key press reaches this view through them.
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUIBarView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIBarView.OnCancelButtonClick();
        }

        private void DoClick(UIAnyBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
