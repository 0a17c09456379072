/*
 * Bridges the free frame view and the command signal. It initializes the view, then forwards each
 * AnyFrameParameter the view emits to ms_Create without change.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
	public class CCOpeEleAnyFrameMediator : Mediator
	{
		[CCInject]
		public CCOpeEleAnyFrameView ccOpeEleAnyFrameView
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
			ccOpeEleAnyFrameView.Init();

			ccOpeEleAnyFrameView.AnyFrameSignal.AddListener(new Action<AnyFrameParameter>(DoClick));
		}

		private void DoClick(AnyFrameParameter barParameter)
		{
			ms_Create.Dispatch(barParameter);
		}
	}
}
