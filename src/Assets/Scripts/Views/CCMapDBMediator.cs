/*
 * Connects CCMapDBView to two injected signals. Once the mediator registers, it initialises the
 * view, and after that both the remote-load and the filter signal rebuild the map list through the
 * view's RefreshPanel coroutine.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMapDBMediator : Mediator
    {
        public CCMapDBMediator()
        {
        }

        [CCInject]
        public CCMapDBView ccMapDBView { get; set; }

        [CCInject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }

        [CCInject]
        public MS_Main_DataFilter ms_Main_DataFilter { get; set; }

        public override void OnRegister()
        {
            ccMapDBView.Init();
            ms_Main_RemotoDataLoad.AddListener(DoDataLoad);
            ms_Main_DataFilter.AddListener(DoDataFilter);
        }

        private void DoDataLoad()
        {
            // The coroutine is started on the mediator, and only while the view is active and
            // enabled; otherwise the refresh is skipped.
            if (ccMapDBView.isActiveAndEnabled)
                StartCoroutine(ccMapDBView.RefreshPanel());
        }

        private void DoDataFilter()
        {
            if (ccMapDBView.isActiveAndEnabled)
                StartCoroutine(ccMapDBView.RefreshPanel());
        }
    }
}
