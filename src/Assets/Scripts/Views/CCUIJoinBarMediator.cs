/*
 * Connects CCUIJoinBarView to the app's signals: OnRegister initialises the view, forwards each
 * UIJoinBarParameter from its ClickSignal to MS_CommandCtr, and sends the background-click signal
 * to cancel and the return signal to submit. The view's active and closing checks keep those calls
 * from acting while the panel is hidden.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCUIJoinBarMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUIJoinBarView ccUIJoinBarView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }
        [CCInject]
        public MS_Return ms_Return { get; set; }  


        public override void OnRegister()
        {
            ccUIJoinBarView.Init();
            ccUIJoinBarView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }
        void DoReturn()
        {
            ccUIJoinBarView.OnSubmitButtonClick();
        }
        void DoClickBackground()
        {
            ccUIJoinBarView.OnCancelButtonClick();
        }
        void DoClick(UIJoinBarParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }


    }
}
