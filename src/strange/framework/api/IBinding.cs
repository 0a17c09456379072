// Stand-in for part of StrangeIoC (IBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;

namespace strange.framework.api
{
	/// <summary>A key bound to values, under an optional name.</summary>
	public interface IBinding
	{
		object key { get; }
		/// <summary>The values (see ISemiBinding.value).</summary>
		object value { get; }
		object name { get; }
		ISemiBinding values { get; }
		IBinding To<T>();
		IBinding To(object value);
		IBinding ToName(object name);
	}
}
