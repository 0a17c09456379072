/*
 * Links the message center view to the MS_Message signal. OnRegister initializes the view, and
 * from then on each string dispatched on the signal goes to the view's DoMessage.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCMessageCenterMediator : Mediator
    {
        public CCMessageCenterMediator()
        {
        }

        [CCInject]
        public CCMessageCenterView ccMessageCenterView
        {
            get;
            set;
        }

        [CCInject]
        public MS_CommandCtr ms_Create
        {
            get;
            set;
        }

        [CCInject]
        public MS_Message ms_Message
        {
            get;
            set;
        }

        public override void OnRegister()
        {
            // Init runs before the listener is added because DoMessage needs the list, title text
            // and prefab that Init prepares.
            ccMessageCenterView.Init();
            ms_Message.AddListener(DoSendMessage);
        }

        void DoSendMessage(string obj)
        {
            ccMessageCenterView.DoMessage(obj);
        }
    }
}
