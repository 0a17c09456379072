/*
 * Connects the leaf-in-leaf panel to app-wide signals: on registration it initialises the view,
 * forwards each parameter the view submits to the command signal, cancels the panel on a
 * background click and submits it on a return signal.
 */
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUILeafInLeafMediator : Mediator
    {
        [CCInject] public CCUILeafInLeafView ccUILeafView { get; set; }

        [CCInject] public Signals.MS_CommandCtr ms_Create { get; set; }

        [CCInject] public Signals.MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject] public Signals.MS_Return ms_Return { get; set; }

        public override void OnRegister()
        {
            // Init runs before any listener is attached, so the view's controls are wired before a
            // background or return signal can reach it.
            ccUILeafView.Init();
            ccUILeafView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        private void DoReturn()
        {
            ccUILeafView.OnSubmitButtonClick();
        }

        private void DoClickBackground()
        {
            ccUILeafView.OnCancelButtonClick();
        }

        private void DoClick(UILeafInLeafParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
