// Stand-in for Robotlegs' Unity TransformContextView (the plug-in can't be had here).
using System;
using UnityEngine;

namespace Robotlegs.Bender.Platforms.Unity.Extensions.ContextViews.Impl
{
	/// <summary>The context's root: handed to IContext.Configure, it maps its Transform for injection.</summary>
	public class TransformContextView
	{
		public TransformContextView(Transform view)
		{
			if (view == null)
				throw new ArgumentNullException("view");
			this.view = view;
		}

		public Transform view { get; private set; }
	}
}
