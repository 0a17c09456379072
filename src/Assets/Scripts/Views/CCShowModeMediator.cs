/*
 * Initialises the show-mode view on registration and relays its UpdateBarSignal to the injected
 * MS_UpdateBar signal; the relay passes no data, only the event itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCShowModeMediator : Mediator
    {
        [CCInject]
        public CCShowModeView ccShowModeView { get; set; }

        [CCInject]
        public MS_UpdateBar ms_UpdateBar { get; set; }

        public override void OnRegister()
        {
            ccShowModeView.Init();
            ccShowModeView.UpdateBarSignal.AddListener(DoUpdateBar);
        }

        private void DoUpdateBar()
        {
            ms_UpdateBar.Dispatch();
        }
    }
}
