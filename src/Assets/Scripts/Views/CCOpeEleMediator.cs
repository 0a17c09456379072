/*
 * Connects CCOpeEleView to two injected signals. Click payloads are forwarded as BaseParameter
 * through MS_CommandCtr, and the view's ResetDrawTool signal is relayed through MS_ResetDrawTool.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;
using UnityEngine;
using Assets.Scripts.Utils;
using Assets.Scripts.Comm;
namespace Assets.Scripts.Views
{
    public class CCOpeEleMediator : Mediator
    {
        [CCInject]
        public CCOpeEleView ccOpeEleView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }
        [CCInject]
        public MS_ResetDrawTool ms_ResetDrawTool { get; set; }

        public override void OnRegister()
        {
            // The view is initialised before its two signals get listeners.
            ccOpeEleView.Init();
            ccOpeEleView.ClickSignal.AddListener(DoClick);
            ccOpeEleView.ResetDrawTool.AddListener(DoResetDrawTool);
        }
        private void DoClick(BaseParameter basepara)
        {
            ms_Create.Dispatch(basepara);
        }
        /// <summary>
        /// Relays the reset without a payload, so the listeners of MS_ResetDrawTool decide what is
        /// reset.
        /// </summary>
        private void DoResetDrawTool()
        {
            ms_ResetDrawTool.Dispatch();
        }
    }
}
