/*
 * On registration this mediator initializes the injected setting view. Its private
 * DoProjectDataChanged dispatches the injected MS_Main_ProjectDataLoad signal, which
 * TelviMexsMgrMediator turns into a left-menu rebuild.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views {
    public class CCSettingMediator : Mediator {

        [CCInject]
        public CCSettingView ccSettingView { get; set; }
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        override public void OnRegister() {
            ccSettingView.Init();
        }

        private void DoProjectDataChanged() {
            ms_Main_ProjectDataLoad.Dispatch();
        }
    }
}
