/*
 * Links the foldable leaf view to the command signal. After initializing the view, it relays each
 * draw parameter the view emits to ms_Create unchanged.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using System;

namespace Assets.Scripts.Views
{
	public class CCOpeEleAnyFoldableLeafMediator : Mediator
	{
		[CCInject]
		public CCOpeEleAnyFoldableLeafView ccOpeEleAnySashView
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
			ccOpeEleAnySashView.Init();
			ccOpeEleAnySashView.ClickSignal.AddListener(new Action<GALSARENDrawBaseParameter>(DoClick));
		}

		private void DoClick(GALSARENDrawBaseParameter glassParameter)
		{
			ms_Create.Dispatch(glassParameter);
		}
	}
}
