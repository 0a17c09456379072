// Stand-in for part of StrangeIoC (ICommandBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.command.api
{
	/// <summary>Binds triggers to commands and runs them when a trigger fires.</summary>
	public interface ICommandBinder
	{
		ICommandBinding Bind<T>();
		ICommandBinding Bind(object trigger);
		ICommandBinding GetBinding<T>();
		void Unbind<T>();
		void Unbind(object trigger);
		/// <summary>Runs the commands bound to the trigger; the data is injected into them by type.</summary>
		void ReactTo(object trigger, object data = null);
	}
}
