/*
 * Connects CCUIWallView to the command pipeline: after the view is initialised on registration,
 * every UIWallParameter its ClickSignal emits is passed unchanged to the injected MS_CommandCtr
 * signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCUIWallMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUIWallView ccUIWallView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIWallView.Init();
            ccUIWallView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(UIWallParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
