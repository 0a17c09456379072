/*
 * Links CCArcBarView to MS_CommandCtr: OnRegister initializes the view first, then subscribes
 * DoClick, which forwards each UIBarParameter from the view's ClickSignal unchanged as the command
 * signal's payload.
 */
using Assets.Scripts.Comm;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCArcBarMediator : Mediator
    {
        [CCInject]
        public CCArcBarView ccBarView { get; set; }

        [CCInject]
        public Signals.MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccBarView.Init();

            ccBarView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(UIBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
