/*
 * Relays the order list view's ProjectDataChangedSignal to the injected MS_Main_ProjectDataLoad
 * signal: once the mediator registers, each dispatch from the view dispatches the load signal with
 * no arguments.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainOrderListMediator : Mediator
    {
        [CCInject]
        public CCMainOrderListView ccMainOrderListView { get; set; }

        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccMainOrderListView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }

}
