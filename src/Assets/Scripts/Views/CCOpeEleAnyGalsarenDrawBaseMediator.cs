/*
 * Connects the draw-base view to the command signal. OnRegister initializes the view before
 * subscribing, and each GALSARENDrawBaseParameter the view emits is forwarded as is to ms_Create.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
    public class CCOpeEleAnyGalsarenDrawBaseMediator : Mediator
    {
        [CCInject]
        public CCOpeEleAnyGalsarenDrawBaseView ccOpeEleAnyGalsarenDrawBaseView
        {
            get;
            set;
        }

        [CCInject]
        public MS_AnyCommandCtr ms_Create
        {
            get;
            set;
        }

        public override void OnRegister()
        {
            ccOpeEleAnyGalsarenDrawBaseView.Init();

            ccOpeEleAnyGalsarenDrawBaseView.ClickSignal.AddListener(new Action<GALSARENDrawBaseParameter>(DoClick));
        }

        private void DoClick(GALSARENDrawBaseParameter glassParameter)
        {
            ms_Create.Dispatch(glassParameter);
        }
    }
}
