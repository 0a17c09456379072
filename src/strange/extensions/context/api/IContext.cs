// Stand-in for part of StrangeIoC (IContext), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.context.api
{
	/// <summary>A context: its bindings, its start-up, and the views that register with it.</summary>
	public interface IContext
	{
		object contextView { get; }
		IContext Start();
		void Launch();
		void AddView(object view);
		void RemoveView(object view);
		/// <summary>The context view is gone: views no longer register here.</summary>
		void OnRemove();
	}
}
