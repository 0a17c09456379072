// Stand-in for Robotlegs' ICommand (the plug-in can't be had here).
namespace Robotlegs.Bender.Extensions.CommandCenter.API
{
	/// <summary>A command: built and injected for each trigger, then executed.</summary>
	public interface ICommand
	{
		void Execute();
	}
}
