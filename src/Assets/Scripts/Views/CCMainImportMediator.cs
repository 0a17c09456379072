/*
 * Hooks the import dialog view into the mediation framework and calls the view's Init once this
 * mediator is registered.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainImportMediator : strange.extensions.mediation.impl.Mediator
    {
        [CCInject]
        public CCMainImportView ccMainImportView { get; set; }

        public override void OnRegister()
        {
            ccMainImportView.Init();
        }

    }
}
