/*
 * Mediator that initialises the injected double-screen leaf view when it is registered, then
 * passes every parameter raised by the view's click signal unchanged to the injected ms_Create
 * command signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCOpeEleDoubleScreenLeafMediator : Mediator
	{
		[CCInject]
		public CCOpeEleDoubleScreenLeafView ccOpeEleDoubleScreenLeafView{ get; set; }



		[CCInject]
		public MS_CommandCtr ms_Create{ get; set; }


		public override void OnRegister ()
		{
			ccOpeEleDoubleScreenLeafView.Init ();
			ccOpeEleDoubleScreenLeafView.ClickSignal.AddListener (DoClick);
		}

		private void DoClick (BaseParameter leafPara)
		{
			ms_Create.Dispatch (leafPara);
		}
	}
}
