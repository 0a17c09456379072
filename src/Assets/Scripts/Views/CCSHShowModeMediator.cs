/*
 * Strange mediator that runs the show mode view's Init and then forwards its UpdateBarSignal to
 * MS_AnyUpdateBar. Because Init runs first, the signal it raises during its initial 2D setup fires
 * before this listener exists, so only later mode switches reach MS_AnyUpdateBar.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCSHShowModeMediator : Mediator
    {
        [CCInject]
        public CCSHShowModeView ccShowModeView
        {
            get; set;
        }
        [CCInject]
        public MS_AnyUpdateBar ms_UpdateBar
        {
            get; set;
        }

        public override void OnRegister()
        {
            ccShowModeView.Init();
            ccShowModeView.UpdateBarSignal.AddListener(DoUpdateBar);
        }
        private void DoUpdateBar()
        {
            ms_UpdateBar.Dispatch();
        }
    }
}
