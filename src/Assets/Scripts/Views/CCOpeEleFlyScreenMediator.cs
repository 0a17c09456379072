/*
 * Mediator that initialises the injected fly-screen view when it is registered, then passes every
 * FlyScreenParameter the view raises straight on to the injected ms_Create command signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCOpeEleFlyScreenMediator : Mediator
	{
		[CCInject]
		public CCOpeEleFlyScreenView ccOpeEleScreenView{ get; set; }



		[CCInject]
		public MS_CommandCtr ms_Create{ get; set; }


		public override void OnRegister ()
		{
			ccOpeEleScreenView.Init ();
			ccOpeEleScreenView.ClickSignal.AddListener (DoClick);
		}

		private void DoClick (BaseParameter flyscreenParameter)
		{
			ms_Create.Dispatch (flyscreenParameter);
		}
	}
}
