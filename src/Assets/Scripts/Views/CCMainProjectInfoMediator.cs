/*
 * Runs the project info view's Init once the mediator registers with that view.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainProjectInfoMediator : Mediator
    {
        [CCInject]
        public CCMainProjectInfoView ccMainProjectInfoView { get; set; }

        public override void OnRegister()
        {
            ccMainProjectInfoView.Init();
        }
    }
}
