/*
 * When registered, calls Init on the about view; that Init has an empty body.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
	public class CCAboutMediator : Mediator
	{
        [CCInject]
        public CCAboutView ccAboutView { get; set; }

        public override void OnRegister () {
            ccAboutView.Init();
        }
    }
}
