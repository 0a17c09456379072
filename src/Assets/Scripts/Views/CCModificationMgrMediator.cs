using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Opens the edit panel of the selection on a double click, or the one a clicked dimension label names.
    /// </summary>
    public class CCModificationMgrMediator : Mediator
    {
        [CCInject]
        public CCModificationMgrView ccModificationMgrView { get; set; }
        [CCInject]
        public MS_AutoModi ms_autoModi { get; set; }
        [CCInject]
        public MS_DoubleClicked ms_DoubleClicked { get; set; }

        public override void OnRegister()
        {
            ccModificationMgrView.Init();
            ms_autoModi.AddListener(DoAutoModi);
            ms_DoubleClicked.AddListener(DoDoubleClick);
        }

        void DoDoubleClick()
        {
            ccModificationMgrView.OnModificationClick();
        }

        void DoAutoModi(string _name)
        {
            ccModificationMgrView.OnModificationClick(_name);
        }
    }
}
