/*
 * Connects the glass-sash panel view to the app-wide signals. On registration it initialises the
 * view and forwards each parameter the view dispatches to MS_AnyCommandCtr. It also maps a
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
    public class CCSHUIAnyGlassSashsMediator : Mediator
    {
        [CCInject]
        public CCSHUIAnyGlassSashsView uiGlassValue { get; set; }

        [CCInject]
        public MS_AnyCommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister()
        {
            uiGlassValue.Init();
            uiGlassValue.ClickSignal.AddListener(DoClick);
            // Both shared signals are raised by CCSHUIBackgroundMediator, from a click on the
            // background panel or an Enter key press.
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            uiGlassValue.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            uiGlassValue.OnCancelButtonClick();
        }

        private void DoClick(UIAnyGlassSashsParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
