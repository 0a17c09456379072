/*
 * Hooks the move-to dialog view into the mediation framework and calls the view's Init once this
 * mediator is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainMoveToMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCMainMoveToView ccMainMoveToView { get; set; }

        public override void OnRegister()
        {
            ccMainMoveToView.Init();
        }

    }
}
