/*
 * Wires the leaf panel the same way as the leaf-in-leaf mediator: it initialises CCUILeafView,
 * relays each UIGlassLeafParameter the view submits to the command signal, cancels on a background
 * click and submits on a return signal.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using Assets.Scripts.Interface;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUILeafMediator : Mediator
    {
        [CCInject] public CCUILeafView ccUILeafView { get; set; }

        [CCInject] public Signals.MS_CommandCtr ms_Create { get; set; }

        [CCInject] public Signals.MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [CCInject] public Signals.MS_Return ms_Return { get; set; }


        public override void OnRegister()
        {
            // The view is initialised before listeners are attached, so it is ready when a
            // background or return signal calls into it.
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

        private void DoClick(UIGlassLeafParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
