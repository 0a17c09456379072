/*
 * Hooks the name-input dialog view into the mediation framework and calls the view's Init once
 * this mediator is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainGetnameMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCMainGetnameView ccMainGetnameView { get; set; }

        public override void OnRegister()
        {
            ccMainGetnameView.Init();
        }

    }
}
