/*
 * Initialises the injected CCMineView when the mediator registers; it listens to no signals, so
 * the view handles its own button events.
 */
using Assets.Scripts.App.Core;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMineMediator : Mediator
    {
        public CCMineMediator()
        {
        }

        [CCInject]
        public CCMineView ccMineView { get; set; }

        public override void OnRegister()
        {
            ccMineView.Init();
        }
    }
}
