/*
 * Initializes the injected capture view on registration, which caches its camera and publishes the
 * view.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
	public class CCSHCaptureMediator : Mediator
	{
		[CCInject]
		public CCSHCaptureView ccSHCaptureView { get; set; }

		public override void OnRegister()
		{
			ccSHCaptureView.Init();
		}
	}
}
