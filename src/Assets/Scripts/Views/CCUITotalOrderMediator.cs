/*
 * Wires CCUITotalOrderView into the signal system: registration initialises the view, and after
 * each MS_Main_DataLoad dispatch the view rebuilds its order list.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCUITotalOrderMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUITotalOrderView ccUITotalOrderView { get; set; }

        [CCInject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }

        public override void OnRegister()
        {
            ccUITotalOrderView.Init();
            ms_Main_DataLoad.AddListener(DoDataLoad);
        }

        private void DoDataLoad()
        {
            ccUITotalOrderView.LoadOrder();
        }
    }
}
