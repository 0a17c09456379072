/*
 * Connects CCCenterView to injected signals. It forwards the view's SignalMessage strings to
 * MS_Message, and it routes MS_CommandCtr, MS_UpdateBar and MS_LoadModel dispatches to the view's
 * DoCommandCtr, UpdateBar and Load.
 */
using Assets.Scripts.Signals;
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Comm;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCCenterMediator : Mediator
    {
        [CCInject]
        public CCCenterView ccCenterView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_CommandCtr { get; set; }

        [CCInject]
        public MS_UpdateBar ms_UpdateBar { get; set; }

        [CCInject]
        public MS_LoadModel ms_LoadModel { get; set; }

        [CCInject]
        public MS_Message ms_Message { get; set; }

        public override void OnRegister()
        {
            // Init runs before any listener is attached, so every handled dispatch finds the view
            // already initialised.
            this.ccCenterView.Init();
            ccCenterView.SignalMessage.AddListener(DoMessageSignal);
            ms_CommandCtr.AddListener(DoCommandCtr);
            ms_UpdateBar.AddListener(DoUpdateBar);
            ms_LoadModel.AddListener(DoLoadModel);
        }

        private void DoMessageSignal(string obj)
        {
            ms_Message.Dispatch(obj);
        }

        private void DoLoadModel()
        {
            ccCenterView.Load();
        }

        private void DoUpdateBar()
        {
            ccCenterView.UpdateBar();
        }

        private void DoCommandCtr(BaseParameter paramterObj)
        {
            ccCenterView.DoCommandCtr(paramterObj);
        }
    }
}
