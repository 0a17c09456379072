/*
 * Ties CCOrderPriceView to the injected MS_Main_ProjectDataLoad signal; on registration it only
 * calls the view's Init and subscribes nothing.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCOrderPriceMediator : Mediator
    {
        [CCInject]
        public CCOrderPriceView ccOrderPriceView { get; set; }
        [CCInject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        public CCOrderPriceMediator()
        {
        }

        public override void OnRegister()
        {
            ccOrderPriceView.Init();
        }
    }
}
