/*
 * Connects the corner-bar-group panel to the app's signals. Once registered, it initializes the
 * view and forwards each parameter from the view's ClickSignal to ms_Create. It treats
 * ms_BackgroundClicked as a cancel and ms_Return as a submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCUICornerBarGroupMediator : Mediator
	{
		[CCInject]
		public CCUICornerBarGroupView ccUICornerGroupView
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
			// Init must come first, so the view's input fields and buttons are looked up before
			// any signal can reach its submit.
			ccUICornerGroupView.Init();
			ccUICornerGroupView.ClickSignal.AddListener(DoClick);
			ms_BackgroundClicked.AddListener(DoClickBackground);
			ms_Return.AddListener(DoReturn);
		}

		private void DoReturn()
		{
			ccUICornerGroupView.OnSubmitButtonClick();
		}

		private void DoClickBackground()
		{
			ccUICornerGroupView.OnCancelButtonClick();
		}

		private void DoClick(UICornerBarGroupParameter parameter)
		{
			ms_Create.Dispatch(parameter);
		}
	}
}
