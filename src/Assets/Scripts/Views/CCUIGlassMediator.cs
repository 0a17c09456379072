/*
 * Connects CCUIGlassView to the app's signals: on registration it initialises the view, forwards
 * each submitted UIGlassParameter to MS_CommandCtr, and routes the background-click signal to
 * cancel and the return signal to submit. The view's own active and closing checks make those
 * calls do nothing while the panel is hidden.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Views;

namespace Assets.Scripts.Views
{
    public class CCUIGlassMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCUIGlassView ccUIGlassView { get; set; }
        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }  
        [CCInject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }  
        [CCInject]
        public MS_Return ms_Return { get; set; }  


        public override void OnRegister()
        {
            ccUIGlassView.Init();
            ccUIGlassView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn()
        {
            ccUIGlassView.OnSubmitButtonClick();
        }

        void DoClickBackground()
        {
            ccUIGlassView.OnCancelButtonClick();
        }

        void DoClick(UIGlassParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
