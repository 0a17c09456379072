/*
 * Relays input from the shared background panel to app-wide signals. A click on its button becomes
 * MS_AnyBackgroundClicked, and an Enter or Return key press becomes MS_AnyReturn. The panel
 * mediators listen to these signals to cancel or submit their own views.
 */
using Assets.Scripts.Views;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHUIBackgroundMediator : Mediator
    {
        
        [CCInject]
        public CCSHUIBackgroundView ccUIBackgroundView { get; set; }

        [CCInject]
        public MS_AnyBackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject]
        public MS_AnyReturn ms_Return { get; set; }

        public override void OnRegister()
        {
            ccUIBackgroundView.Init();
            ccUIBackgroundView.ClickSignal.AddListener(DoClick);
            ccUIBackgroundView.ReturnSignal.AddListener(DoReturn);
        }


        private void DoClick()
        {
            ms_BackgroundClicked.Dispatch();
        }

        private void DoReturn()
        {
            ms_Return.Dispatch();
        }
    }
}
