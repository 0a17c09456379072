/*
 * Connects CCMapsMgrView, the category menu, to application signals. Both the local and the remote
 * data-load signals rebuild the menu. The view's own DataFilterSignal is re-dispatched as
 * MS_Main_DataFilter, which CCMapDBMediator answers by refreshing the map list.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMapsMgrMediator : Mediator
    {
        public CCMapsMgrMediator()
        {
        }

        [CCInject]
        public CCMapsMgrView ccMapsMgrView { get; set; }

        [CCInject]
		public MS_Main_DataLoad ms_Main_DataLoad {get;set;}

        [CCInject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }

        [CCInject]
        public MS_Main_DataFilter ms_Main_DataFilter { get; set; }

        public override void OnRegister()
        {
            ccMapsMgrView.Init();
			ccMapsMgrView.DataFilterSignal.AddListener(DoDataFilter);
            ms_Main_DataLoad.AddListener(DoDataLoad);
            ms_Main_RemotoDataLoad.AddListener(DoRemoteDataLoad);
        }

        private void DoRemoteDataLoad()
        {
            ccMapsMgrView.RemoteUpdateLeftMenu();
        }

		private void DoDataLoad()
		{
			ccMapsMgrView.UpdateLeftMenu ();

		}

		private void DoDataFilter()
		{
			ms_Main_DataFilter.Dispatch();
		}
    }
}
