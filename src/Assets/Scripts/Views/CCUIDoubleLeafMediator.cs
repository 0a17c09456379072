/*
 * Connects the double-leaf panel to the app's signals. On registration it initializes the view and
 * forwards each UIDoubleLeafParameter from the view's ClickSignal to ms_Create. It maps
 * ms_BackgroundClicked to the view's cancel and ms_Return to its submit.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
	public class CCUIDoubleLeafMediator : Mediator
	{
		[CCInject]
		public CCUIDoubleLeafView ccUIDoubleLeafView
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
			// Init has to run before the listeners are added, since submit and cancel rely on the
			// controls it looks up.
			ccUIDoubleLeafView.Init();
			ccUIDoubleLeafView.ClickSignal.AddListener(DoClick);
			ms_BackgroundClicked.AddListener(DoClickBackground);
			ms_Return.AddListener(DoReturn);
		}

		private void DoReturn()
		{
			ccUIDoubleLeafView.OnSubmitButtonClick();
		}

		private void DoClickBackground()
		{
			ccUIDoubleLeafView.OnCancelButtonClick();
		}

		private void DoClick(UIDoubleLeafParameter parameter)
		{
			ms_Create.Dispatch(parameter);
		}
	}
}
