/*
 * Runs the rename view's Init once the mediator registers with that view.
 */
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainRenameMediator : Mediator
    {
        [CCInject]
        public CCMainRenameView ccMainRenameView { get; set; }

        public override void OnRegister()
        {
            ccMainRenameView.Init();
        }
    }
}
