/*
 * Connects a CCBarView to the command pipeline: on registration it initialises the view's camera
 * and forwards every UIBarParameter raised by its ClickSignal to MS_CommandCtr.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCBarMediator : Mediator
    {
        [CCInject]
        public CCBarView ccBarView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccBarView.Init();
            ccBarView.ClickSignal.AddListener(
               DoClick
            );
        }

        void DoClick(UIBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
