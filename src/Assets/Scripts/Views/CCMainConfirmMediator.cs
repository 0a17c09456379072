/*
 * When registered, calls Init on the confirm view; that Init has an empty body.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    public class CCMainConfirmMediator : Mediator
    {
        [CCInject]
        public CCMainConfirmView ccMainConfirmView { get; set; }

        public override void OnRegister()
        {
            ccMainConfirmView.Init();
        }
    }
}
