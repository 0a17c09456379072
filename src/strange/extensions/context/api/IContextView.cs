// Stand-in for part of StrangeIoC (IContextView), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.context.api
{
	/// <summary>The MonoBehaviour at the root of a context.</summary>
	public interface IContextView
	{
		IContext context { get; set; }
	}
}
