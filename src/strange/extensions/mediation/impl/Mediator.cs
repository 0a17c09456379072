// Stand-in for part of StrangeIoC (Mediator), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	/// <summary>
	/// A component the mediation binder adds beside its view: injected (the view among its members), then
	/// OnRegister; OnRemove when the view is destroyed.
	/// </summary>
	public class Mediator : MonoBehaviour
	{
		/// <summary>Called before injection.</summary>
		public virtual void PreRegister()
		{
		}

		/// <summary>Called once the mediator is injected.</summary>
		public virtual void OnRegister()
		{
		}

		/// <summary>Called when the view goes, before the mediator is destroyed.</summary>
		public virtual void OnRemove()
		{
		}
	}
}
