/*
 * Connects the fold-leaf panel to the app's signals. On registration it calls the view's Init and
 * forwards each UIFoldLeafParameter from the view's ClickSignal to ms_Create. It maps
 * ms_BackgroundClicked to the view's cancel handler and ms_Return to its submit handler.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCUIFoldLeafMediator : Mediator
	{
		[CCInject]
		public CCUIFoldLeafView ccUIFoldLeafView
		{
			get;
			set;
		}

		[CCInject]
		public MS_CommandCtr ms_Create
		{
			get;
			set;
		}

		[CCInject]
		public MS_BackgroundClicked ms_BackgroundClicked
		{
			get;
			set;
		}

		[CCInject]
		public MS_Return ms_Return
		{
			get;
			set;
		}

		public override void OnRegister()
		{
			ccUIFoldLeafView.Init();
			ccUIFoldLeafView.ClickSignal.AddListener(DoClick);
			ms_BackgroundClicked.AddListener(DoClickBackground);
			ms_Return.AddListener(DoReturn);
		}

		private void DoReturn()
		{
			ccUIFoldLeafView.OnSubmitButtonClick();
		}

		private void DoClickBackground()
		{
			ccUIFoldLeafView.OnCancelButtonClick();
		}

		private void DoClick(UIFoldLeafParameter parameter)
		{
			ms_Create.Dispatch(parameter);
		}
	}
}
