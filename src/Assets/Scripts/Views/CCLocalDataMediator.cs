/*
 * When registered, initializes the local data view and passes each RemoteDataLoadSignal from it on
 * by dispatching MS_Main_RemotoDataLoad.
 */
using Assets.Scripts.Signals;
using UnityEngine;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCLocalDataMediator : Mediator
    {
        [CCInject]
        public CCLocalDataView ccLocalDataView { get; set; }

        [CCInject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }


        public override void OnRegister()
        {
            ccLocalDataView.Init();
            // Adding the listener after Init is enough, because Init's download coroutine waits
            // for the request before it can dispatch.
            ccLocalDataView.RemoteDataLoadSignal.AddListener(DoRemoteDataLoad);
        }

        private void DoRemoteDataLoad()
        {
            ms_Main_RemotoDataLoad.Dispatch();
        }


    }
}
