// Stand-in for part of StrangeIoC (ContextKeys), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.context.api
{
	/// <summary>Names of the context's own injection bindings.</summary>
	public enum ContextKeys
	{
		/// <summary>The context itself (IContext).</summary>
		CONTEXT,
		/// <summary>The context view's GameObject.</summary>
		CONTEXT_VIEW,
	}
}
