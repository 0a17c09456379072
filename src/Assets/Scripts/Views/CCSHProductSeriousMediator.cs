/*
 * Strange mediator that, once registered, starts the injected product series view by calling its
 * Init.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCSHProductSeriousMediator : Mediator
    {
        [CCInject]
        public CCSHProductSeriousView ccSHProductSeriousView
        {
            get; set;
        }

        public override void OnRegister()
        {
            ccSHProductSeriousView.Init();
        }
    }
}
