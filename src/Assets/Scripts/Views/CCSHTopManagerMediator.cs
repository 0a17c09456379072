/*
 * Connects the top toolbar view to commands. After the view is initialized, its save signal
 * dispatches ms_AnySave and its return signal dispatches ms_AnyReturnToHouse, both without data.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
	public class CCSHTopManagerMediator : Mediator
	{
		[CCInject]
		public CCSHTopManagerView ccCenterView
		{
			get;
			set;
		}

		[CCInject]
		public MS_AnySave ms_AnySave
		{
			get;
			set;
		}

		[CCInject]
		public MS_AnyReturnToHouse ms_AnyReturnToHouse
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			ccCenterView.Init();

			ccCenterView.saveSignal.AddListener(new Action(DoSave));

			ccCenterView.returnSignal.AddListener(delegate { ms_AnyReturnToHouse.Dispatch(); });
		}

		private void DoSave()
		{
			ms_AnySave.Dispatch();
		}
	}
}
