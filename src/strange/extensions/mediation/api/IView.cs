// Stand-in for part of StrangeIoC (IView), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.mediation.api
{
	/// <summary>A view that registers with its context when it comes alive.</summary>
	public interface IView
	{
		bool registeredWithContext { get; set; }
	}
}
