// Stand-in for part of StrangeIoC (ICommandBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.framework.api;

namespace strange.extensions.command.api
{
	/// <summary>A trigger bound to the commands it runs, in the order bound.</summary>
	public interface ICommandBinding : IBinding
	{
		new ICommandBinding To<T>();
		new ICommandBinding To(object value);
		/// <summary>The binding goes after its first firing.</summary>
		ICommandBinding Once();
		bool isOneOff { get; }
	}
}
