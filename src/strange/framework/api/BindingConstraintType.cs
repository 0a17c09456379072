// Stand-in for part of StrangeIoC (BindingConstraintType), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.framework.api
{
	public enum BindingConstraintType
	{
		/// <summary>One value; adding another replaces it.</summary>
		ONE,
		/// <summary>Any number of values.</summary>
		MANY,
	}
}
