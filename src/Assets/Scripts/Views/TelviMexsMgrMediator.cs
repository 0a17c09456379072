/*
 * Connects the project list view to the app-wide signals. After initializing the view, it
 * subscribes so that a project-data load rebuilds the left menu through UpdateLeftMenu and a
 * remote load through RemoteUpdateLeftMenu. Every DataFilterSignal raised by the view is
 * dispatched again as MS_Main_ProjectDataFilter, so the view only raises its own signal and never
 * dispatches the global ones itself.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views {
    public class TelviMexsMgrMediator : Mediator {

        [CCInject]
        public TelviMexsMgrView telviMexsMgrView { get; set; }
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }
        [CCInject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }
        [CCInject]
        public MS_Main_ProjectDataFilter ms_Main_ProjectDataFilter { get; set; }

        override public void OnRegister() {
            telviMexsMgrView.Init();
            telviMexsMgrView.DataFilterSignal.AddListener(DoDataFilter);
            ms_Main_ProjectDataLoad.AddListener(DoDataLoad);
            ms_Main_RemotoDataLoad.AddListener(DoRemoteDataLoad);
        }

        private void DoRemoteDataLoad() {
            telviMexsMgrView.RemoteUpdateLeftMenu();
        }

        private void DoDataLoad() {
            telviMexsMgrView.UpdateLeftMenu();
        }

        private void DoDataFilter() {
            ms_Main_ProjectDataFilter.Dispatch();
        }
    }
}
