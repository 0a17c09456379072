/*
 * Wires a CCUIFrameCASView into the app's signals. After initializing the view, it forwards every
 * UIFrameCASParameter from the view's ClickSignal to ms_Create. It also routes the
 * background-click signal to the view's cancel call and the return signal to its submit call.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Utils;
using Assets.Scripts.Signals;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.Profiling;
using strange.extensions.command.impl;
using System.Resources;

namespace Assets.Scripts.Views
{
    public class CCUIFrameCASMediator : Mediator
    {
        [CCInject]
        public CCUIFrameCASView ccUIFrameCASView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }
        [CCInject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// The view is set up before listeners are added, so its buttons are hooked before these
        /// signals can reach it.
        /// </summary>
        public override void OnRegister()
        {
            ///initialize the view
            ccUIFrameCASView.Init();

            ///Listen events
            ccUIFrameCASView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        /// <summary>
        /// Return and the submit button share one path in the view.
        /// </summary>
        private void DoReturn()
        {
            //submit values
            ccUIFrameCASView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameCASView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameCASParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
