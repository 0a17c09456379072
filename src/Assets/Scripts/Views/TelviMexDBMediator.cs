/*
 * Subscribes TelviMexDBView to the remote-data-load and project-filter signals. Either signal
 * starts RefreshPanel as a coroutine, but only while the view is active and enabled.
 */
using Assets.Scripts.Signals;
using BestHTTP;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class TelviMexDBMediator : Mediator
    {
        [CCInject]
        public TelviMexDBView telviMexDBView { get; set; }
        [CCInject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }
        [CCInject]
        public MS_Main_ProjectDataFilter ms_Main_ProjectDataFilter { get; set; }

        public TelviMexDBMediator()
        {
        }

        public override void OnRegister()
        {
            telviMexDBView.Init();
            ms_Main_RemotoDataLoad.AddListener(DoDataLoad);
            ms_Main_ProjectDataFilter.AddListener(DoDataFilter);
        }

        private void DoDataLoad()
        {
            // The coroutine runs on this mediator, so Unity stops it if the mediator's GameObject
            // is deactivated or destroyed.
            if (telviMexDBView.isActiveAndEnabled)
                StartCoroutine(telviMexDBView.RefreshPanel());
        }

        private void DoDataFilter()
        {
            if (telviMexDBView.isActiveAndEnabled)
                StartCoroutine(telviMexDBView.RefreshPanel());
        }
    }
}
