/*
 * Wires a CCUIFrameCAView into the app's signals. After initializing the view, it forwards every
 * UIFrameCAParameter from the view's ClickSignal to ms_Create. It also turns the background-click
 * signal into the view's cancel call and the return signal into its submit call.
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
    public class CCUIFrameCAMediator : Mediator
    {
        [CCInject]
        public CCUIFrameCAView ccUIFrameCAView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }
        [CCInject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// The view is initialized before any listener is added, so its setup is finished before
        /// these signals can drive it.
        /// </summary>
        public override void OnRegister()
        {
            ///initialize the view
            ccUIFrameCAView.Init();

            ///Listen events
            ccUIFrameCAView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        /// <summary>
        /// Return and the submit button share one path in the view.
        /// </summary>
        private void DoReturn()
        {
            //submit values
            ccUIFrameCAView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameCAView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameCAParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
