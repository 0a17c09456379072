/*
 * Calls Init on the injected CCCaptureCameraView when this mediator registers, so the view has its
 * camera and OssApi before use.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.Rendering;
using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCCaptureCameraViewMediator : Mediator
    {
        [CCInject]
        public CCCaptureCameraView ccCaptureCameraView { get; set; }

        public override void OnRegister()
        {
            ccCaptureCameraView.Init();
        }
    }
}
