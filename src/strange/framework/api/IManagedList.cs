// Stand-in for part of StrangeIoC (IManagedList), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;

namespace strange.framework.api
{
	/// <summary>A list of values managed under a constraint (one value or many).</summary>
	public interface IManagedList
	{
		IManagedList Add(object value);
		IManagedList Add(object[] list);
		IManagedList Remove(object value);
		IManagedList Remove(object[] list);
		/// <summary>The one value, or the array of values, or null.</summary>
		object value { get; }
	}
}
