/*
 * Initialises a CCUIFrameSAView on registration and forwards each UIFrameSAParameter from its
 * ClickSignal to MS_CommandCtr unchanged.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCUIFrameSAMediator : Mediator
    {
        [CCInject]public CCUIFrameSAView ccUIFrameSAView { get; set; }
        [CCInject]public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            // Init runs before the listener is added, so the view is wired first.
            ccUIFrameSAView.Init();
            ccUIFrameSAView.ClickSignal.AddListener(DoClick);
        }

        private void DoClick(UIFrameSAParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }

}
