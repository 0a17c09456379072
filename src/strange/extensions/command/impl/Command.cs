// Stand-in for part of StrangeIoC (Command), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.extensions.command.api;

namespace strange.extensions.command.impl
{
	/// <summary>Base command: the command binder builds it, injects it and calls Execute.</summary>
	public class Command : ICommand
	{
		public virtual void Execute()
		{
		}
	}
}
