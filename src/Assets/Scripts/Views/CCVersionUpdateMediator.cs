/*
 * A Strange IoC mediator that calls Init on its injected CCVersionUpdateView when the mediator is
 * registered.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCVersionUpdateMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCVersionUpdateView ccVersionUpdateView { get; set; }

        public override void OnRegister()
        {
            ccVersionUpdateView.Init();
        }
    }
}
