/*
 * Connects the bar button view to the command signal. Once registered, it initializes the view and
 * passes each bar parameter the view emits to ms_Create unchanged.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
    public class CCOpeEleAnyBarMediator : Mediator
    {
        [CCInject]
        public CCOpeEleAnyBarView ccOpeEleAnyBarView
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
            // The view's button handler is attached here, before this mediator starts listening
            // for the view's placement signal.
            ccOpeEleAnyBarView.Init();
            ccOpeEleAnyBarView.ClickSignal.AddListener(new Action<GALSARENBarParameter>(DoClick));
        }

        private void DoClick(GALSARENBarParameter paramterObj)
        {
            ms_Create.Dispatch(paramterObj);
        }
    }
}
