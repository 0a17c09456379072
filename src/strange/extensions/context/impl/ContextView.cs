// Stand-in for part of StrangeIoC (ContextView), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
	/// <summary>The root of a context: a subclass creates its context (usually in Awake); destroying it removes the context.</summary>
	public class ContextView : MonoBehaviour, IContextView
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null)
				context.OnRemove();
		}
	}
}
