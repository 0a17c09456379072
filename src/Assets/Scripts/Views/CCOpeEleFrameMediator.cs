/*
 * Mediator for the frame tool. After initialising the injected frame view, it subscribes to five
 * of the view's signals and relays each parameter to the injected ms_Create command signal. Bar,
 * join-bar, corner-bar and offset parameters go out at once. Frame clicks are held back by a
 * coroutine for 0.1 s before they are dispatched.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Assets.Scripts.Views
{
	public class CCOpeEleFrameMediator : Mediator
	{
		[CCInject]
		public CCOpeEleFrameView ccOpeEleFrameView{ get; set; }



		[CCInject]
		public MS_CommandCtr ms_Create{ get; set; }


		public override void OnRegister ()
		{
			ccOpeEleFrameView.Init ();
			ccOpeEleFrameView.FrameClickSignal.AddListener (DoClick);
			ccOpeEleFrameView.JoinBarSignal.AddListener (DoJoinBarClick);
			ccOpeEleFrameView.CornerBarSignal.AddListener (DoCornerBarClick);
			ccOpeEleFrameView.UpdateCCbaseOffsetSignal.AddListener (DoUpdateCCBaseOffset);
			ccOpeEleFrameView.BarClickSignal.AddListener (DoBarClick);
		}

        	private void DoBarClick(BarParameter paramterObj)
		{
			ms_Create.Dispatch (paramterObj);
		}
		
		private void DoUpdateCCBaseOffset (UICCBaseOffsetParameter parameter)
		{
			ms_Create.Dispatch (parameter);
		}

		private void DoClick (FrameParameter paramterObj)
		{
			StartCoroutine (SendFrameSignal (paramterObj));
		}
		
		/// <summary>
		/// Runs as a coroutine on this mediator. If its GameObject is deactivated or destroyed
		/// during the 0.1 s wait, the coroutine stops and the frame parameter is never dispatched.
		/// </summary>
		private IEnumerator SendFrameSignal (FrameParameter paramterObj)
		{
			yield return new WaitForSeconds (0.1f);
			ms_Create.Dispatch (paramterObj);
			yield return null;
		}

        private void DoJoinBarClick (JoinBarParameter paramterObj)
		{
			ms_Create.Dispatch (paramterObj);
		}
		
		private IEnumerator SendJoinBarSignal (JoinBarParameter paramterObj)
		{
			yield return new WaitForSeconds (0.1f);
			ms_Create.Dispatch (paramterObj);
			yield return null;
		}

        private void DoCornerBarClick (CornerBarParameter paramterObj)
		{
			ms_Create.Dispatch (paramterObj);
		}
		
		private IEnumerator SendCornerBarSignal (CornerBarParameter paramterObj)
		{
			yield return new WaitForSeconds (0.1f);
			ms_Create.Dispatch (paramterObj);
			yield return null;
		}
	}
}
