/*
 * Registers the uniform-glass view with the framework. OnRegister calls the view's Init, then
 * forwards every bar and glass parameter the view emits to the MS_CommandCtr signal.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
namespace Assets.Scripts.Views
{
    public class CCOpeEleUniformGlassMediator : Mediator
    {
        [CCInject]
        public CCOpeEleUniformGlassView ccOpeEleUniformView { get; set; }

        [CCInject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            // Init runs before the listeners are attached, so the button and panel are wired by
            // the time any signal can fire.
            ccOpeEleUniformView.Init();
            ccOpeEleUniformView.BarSignal.AddListener(DoClick);
            ccOpeEleUniformView.GlassSignal.AddListener(DoGlass);
        }

        void DoGlass(GlassParameter glassParameter)
        {
            ms_Create.Dispatch(glassParameter);
        }

        void DoClick(BarParameter barParameter)
        {
            ms_Create.Dispatch(barParameter);
        }
    }
}
