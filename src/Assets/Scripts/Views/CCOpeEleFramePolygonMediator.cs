/*
 * Mediator that initialises the injected polygon-frame view when it is registered, then relays
 * each FrameParameter raised by the view's FrameClickSignal to the injected ms_Create command
 * signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCOpeEleFramePolygonMediator : Mediator
	{
		[CCInject]
		public CCOpeEleFramePolygonView ccOpeEleFramePolygonView{ get; set; }



		[CCInject]
		public MS_CommandCtr ms_Create{ get; set; }


		public override void OnRegister ()
		{
			ccOpeEleFramePolygonView.Init ();
			ccOpeEleFramePolygonView.FrameClickSignal.AddListener (DoClick);
		}

		private void DoClick (FrameParameter paramterObj)
		{
			ms_Create.Dispatch (paramterObj);
		}
	}
}
