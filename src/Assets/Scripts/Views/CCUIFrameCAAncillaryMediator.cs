/*
 * Connects the CA ancillary panel view to the app's signals. On registration it initializes the
 * view and forwards each parameter the view sends to ms_Create. It also turns the shared
 * background-click signal into the view's cancel call and the return signal into its submit call;
 * the view itself does the parsing and closing.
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
    public class CCUIFrameCAAncillaryMediator : Mediator
    {
        [CCInject]
        public CCUIFrameCAAncillaryView ccUIFrameCAAncillaryView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }
        [CCInject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// Init runs first because Init is what hooks the view's submit and cancel buttons, and
        /// those buttons lead to ClickSignal.
        /// </summary>
        public override void OnRegister()
        {
            ///initialize the view
            ccUIFrameCAAncillaryView.Init();

            ///Listen events
            ccUIFrameCAAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        /// <summary>
        /// A return goes through the same submit path as the button, so the view's active and
        /// closing checks also keep it from submitting twice.
        /// </summary>
        private void DoReturn()
        {
            //submit values
            ccUIFrameCAAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameCAAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameCAParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
