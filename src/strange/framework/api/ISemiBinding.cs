// Stand-in for part of StrangeIoC (ISemiBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;

namespace strange.framework.api
{
	/// <summary>One side of a binding (its values), kept by SemiBinding.</summary>
	public interface ISemiBinding : IManagedList
	{
		/// <summary>A BindingConstraintType: ONE keeps the last value, MANY keeps them all.</summary>
		Enum constraint { get; set; }
		/// <summary>With MANY, a value already present is not added again.</summary>
		bool uniqueValues { get; set; }
	}
}
