/*
 * Forwards the save view's ProjectDataChangedSignal to the injected MS_Main_ProjectDataLoad
 * signal, so a data change reported by that view starts a project data load once the mediator has
 * registered.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCUISaveMediator : Mediator
    {
        [CCInject]
        public CCUISaveView ccUISaveView { get; set; }

        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccUISaveView.ProjectDataChangedSignal.AddListener(DoProjectDataChanged);
        }

        private void DoProjectDataChanged()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }

    }   
}
