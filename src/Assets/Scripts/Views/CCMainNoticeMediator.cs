/*
 * Hooks the notice dialog view into the mediation framework and calls the view's Init once this
 * mediator is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainNoticeMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCMainNoticeView ccMainNoticeView { get; set; }

        public override void OnRegister()
        {
            ccMainNoticeView.Init();
        }

    }
}
