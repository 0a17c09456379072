/*
 * Bridges the ray-cast view to application signals: on registration it initialises the view, then
 * relays the view's label-name signal to MS_AutoModi and its double-click signal to
 * MS_DoubleClicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using Assets.Scripts.Signals;

namespace Assets.Scripts.Views
{
    public class CCRayCastMediator : Mediator
    {
        [CCInject]
        public CCRayCastView ccRayCastView { get; set; }

        [CCInject]
        public MS_AutoModi ms_autoModi { get; set; }

        [CCInject]
        public MS_DoubleClicked ms_DoubleClicked { get; set; }

        /// <summary>
        /// Init comes first because it looks up the EventSystem and GraphicRaycaster that the
        /// view's Update relies on.
        /// </summary>
        public override void OnRegister()
        {
            ccRayCastView.Init();
            ccRayCastView.AudoModiSignal.AddListener(DoAutoModi);
            ccRayCastView.DoubleSignal.AddListener(DoDoubleClicked);
        }

        private void DoDoubleClicked()
        {
            ms_DoubleClicked.Dispatch();
        }

        private void DoAutoModi(string _name)
        {
            ms_autoModi.Dispatch(_name);
        }
    }
}
