/*
 * Connects the CAS ancillary panel view to the app's signals. It initializes the view, then
 * forwards each UIFrameCASParameter the view dispatches to ms_Create. It also maps the
 * background-click signal to the view's cancel and the return signal to its submit; the view
 * handles parsing, the closing guard and hiding.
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
    public class CCUIFrameCASAncillaryMediator : Mediator
    {
        [CCInject]
        public CCUIFrameCASAncillaryView ccUIFrameCASAncillaryView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }
        [CCInject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// Init comes first because it is where the view hooks its submit and cancel buttons.
        /// </summary>
        public override void OnRegister()
        {
            ///initialize the view
            ccUIFrameCASAncillaryView.Init();

            ///Listen events
            ccUIFrameCASAncillaryView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        /// <summary>
        /// A return lands on the same submit path as the button, so the view's checks also block a
        /// second submit.
        /// </summary>
        private void DoReturn()
        {
            //submit values
            ccUIFrameCASAncillaryView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUIFrameCASAncillaryView.OnCancelButtonClick();
        }

        private void DoClick(UIFrameCASParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
