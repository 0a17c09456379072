/*
 * Once registered, initialises the injected local database view and forwards each of its load
 * signals to the injected MS_LoadModel signal, which is dispatched with no arguments.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCUILocalDBMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUILocalDBView ccUILocalDBView { get; set; }

        [CCInject]
        public MS_LoadModel ms_LoadModel { get; set; }

        public override void OnRegister()
        {
            ccUILocalDBView.Init();
            ccUILocalDBView.LoadSignal.AddListener(DoLoad);
        }

        private void DoLoad()
        {
            ms_LoadModel.Dispatch();
        }
    }
}
