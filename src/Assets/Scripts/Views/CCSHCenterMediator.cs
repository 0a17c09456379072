/*
 * Initializes the center view on registration, then relays events to it. Each MS_AnyCommandCtr
 * dispatch passes its parameter to the view's DoCommandCtr, and each MS_AnyUpdateBar dispatch
 * calls UpdateLabelInfo.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
	public class CCSHCenterMediator : Mediator
	{
		[CCInject]
		public CCSHCenterView ccCenterView { get; set; }
		[CCInject]
		public Assets.Scripts.Signals.MS_AnyCommandCtr ms_CommandCtr { get; set; }
		[CCInject]
		public Assets.Scripts.Signals.MS_AnyUpdateBar ms_UpdateBar { get; set; }

		public override void OnRegister()
		{
			ccCenterView.Init();
			ms_CommandCtr.AddListener(new Action<Assets.Scripts.Comm.AnyBaseParameter>(DoCommandCtr));
			ms_UpdateBar.AddListener(new Action(DoUpdateBar));
		}

		void DoUpdateBar()
		{
			ccCenterView.UpdateLabelInfo();
		}

		void DoCommandCtr(Assets.Scripts.Comm.AnyBaseParameter paramterObj)
		{
			ccCenterView.DoCommandCtr(paramterObj);
		}
	}
}
