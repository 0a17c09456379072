/*
 * Wires CCOpeEleDoubleGlassLeafView to MS_CommandCtr: OnRegister initialises the view before
 * subscribing to its ClickSignal, and DoClick sends each emitted parameter, received in its
 * BaseParameter form, straight to the command dispatch.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Views;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCOpeEleDoubleGlassLeafMediator : Mediator
    {
		[CCInject]
		public CCOpeEleDoubleGlassLeafView ccOpeEleDoubleGlassLeafView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
			ccOpeEleDoubleGlassLeafView.Init();
			ccOpeEleDoubleGlassLeafView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(BaseParameter leafPara)
        {
            ms_Create.Dispatch(leafPara);
        }
    }
}
