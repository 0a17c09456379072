/*
 * Connects CCOpeEleBarView to the command layer: once registered, it initialises the view and
 * passes each BarParameter that the view's ClickSignal emits, unchanged, to the MS_CommandCtr
 * dispatch.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Views;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCOpeEleBarMediator : Mediator
    {
		[CCInject]
		public CCOpeEleBarView ccOpeEleBarView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
			ccOpeEleBarView.Init();
			ccOpeEleBarView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BarParameter paramterObj)
        {
            ms_Create.Dispatch(paramterObj);
        }
    }
}
