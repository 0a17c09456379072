/*
 * Relays the scene raycast view's signals. An element name from an auto-modify hit goes to
 * ms_autoModi, and a double click goes to ms_DoubleClicked with no data.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
	public class CCSHRayCastMediator : Mediator
	{
		[CCInject]
		public CCSHRayCastView ccRayCastView
		{
			get;
			set;
		}

		[CCInject]
		public MS_AnyAutoModi ms_autoModi
		{
			get;
			set;
		}

		[CCInject]
		public MS_AnyDoubleClicked ms_DoubleClicked
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			// The view caches its shared UI and scene references before any signal can fire.
			ccRayCastView.Init();
			ccRayCastView.AudoModiSignal.AddListener(new Action<string>(DoAutoModi));
			ccRayCastView.DoubleSignal.AddListener(new Action(DoDoubleClicked));
		}

		private void DoDoubleClicked()
		{
			ms_DoubleClicked.Dispatch();
		}

		private void DoAutoModi(string _name)
		{
			ms_autoModi.Dispatch(_name);
		}
	}
}
