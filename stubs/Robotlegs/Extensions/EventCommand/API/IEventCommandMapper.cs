// Stand-in for Robotlegs' event command mapper (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.EventCommand.API
{
	public interface IEventCommandMapper
	{
		/// <summary>Each matching event builds a T, injects it (the event included) and calls Execute.</summary>
		void ToCommand<T>();
		void ToCommand(Type commandClass);
	}
}
