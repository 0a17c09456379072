// Stand-in for part of StrangeIoC (ICommand), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.command.api
{
	/// <summary>A command: built and injected for each trigger, then executed.</summary>
	public interface ICommand
	{
		void Execute();
	}
}
