// Stand-in for part of StrangeIoC (BinderExceptionType), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.framework.api
{
	public enum BinderExceptionType
	{
		/// <summary>A binding was asked for a value it can't hold.</summary>
		ILLEGAL_BINDING_VALUE,
	}
}
