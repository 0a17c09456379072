// Stand-in for part of StrangeIoC (View), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	/// <summary>
	/// A view registers with its context when it comes alive (Awake or Start, whichever runs) so its mediators are
	/// made, and unregisters in OnDestroy. The context is that of the nearest ContextView above it, else the first
	/// context; a view that comes alive before any context waits for one.
	/// </summary>
	public class View : MonoBehaviour, IView
	{
		public bool registeredWithContext { get; set; }

		protected virtual void Awake()
		{
			if (!registeredWithContext)
				Context.RegisterView(this);
		}

		protected virtual void Start()
		{
			if (!registeredWithContext)
				Context.RegisterView(this);
		}

		protected virtual void OnDestroy()
		{
			Context.UnregisterView(this);
		}
	}
}
