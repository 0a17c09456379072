/*
 * Routes modification requests to the modification manager view. A double-click calls its
 * parameterless OnModificationClick, and an auto-modify signal calls the overload with the given
 * name.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHModificationMgrMediator : Mediator
    {
        [CCInject]
        public CCSHModificationMgrView ccModificationMgrView { get; set; }
        [CCInject]
        public MS_AnyUpdateBar ms_updateBar { get; set; }
        [CCInject]
        public MS_AnyAutoModi ms_autoModi { get; set; }
        [CCInject]
        public MS_AnyDoubleClicked ms_DoubleClicked { get; set; }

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

        /// <summary>
        /// The name from the auto-modify signal is passed through to the view unchanged.
        /// </summary>
        void DoAutoModi(string _name)
        {
            ccModificationMgrView.OnModificationClick(_name);
        }
    }
}
