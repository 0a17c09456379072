/*
 * Initializes the injected CCOrderListView when the mediator is registered, and turns the view's
 * project-data-changed signal into a dispatch of the injected MS_Main_ProjectDataLoad signal.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCOrderListMediator : Mediator
    {
        [CCInject]
        public CCOrderListView ccOrderListView { get; set; }

        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccOrderListView.Init();
            // Each change the view raises starts a new project data load, with no arguments
            // passed.
            ccOrderListView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
