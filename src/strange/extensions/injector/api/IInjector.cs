// Stand-in for part of StrangeIoC (IInjector), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;

namespace strange.extensions.injector.api
{
	/// <summary>Builds bound objects and fills [Inject] / [CCInject] members from the binder.</summary>
	public interface IInjector
	{
		IInjectionBinder binder { get; }
		/// <summary>The object a binding gives (building and injecting it when needed).</summary>
		object Instantiate(IInjectionBinding binding);
		/// <summary>Builds an object of the type and injects it; extras (by type) come before the binder's bindings.</summary>
		object Instantiate(Type type, IDictionary<Type, object> extras = null);
		object Inject(object target, IDictionary<Type, object> extras = null);
	}
}
