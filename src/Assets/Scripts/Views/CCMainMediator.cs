/*
 * Forwards the main view's two load requests to the injected signals: ProductDataLoad triggers
 * ms_Main_DataLoad and ProjectDataLoad triggers ms_Main_ProjectDataLoad. The view's Init is called
 * before the listeners are attached.
 */
using Assets.Scripts.Signals;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCMainView ccMainView { get; set; }

        [CCInject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public override void OnRegister()
        {
            ccMainView.Init();

            ccMainView.ProductDataLoad.AddListener(this.DoDataLoad);
            ccMainView.ProjectDataLoad.AddListener(this.DoProjectDataLoad);
        }

        private void DoProjectDataLoad()
        {
            ms_Main_ProjectDataLoad.Dispatch();
        }

        void DoDataLoad()
        {
            ms_Main_DataLoad.Dispatch();
        }
    }
}
