// Stand-in for Robotlegs' IEventCommandMap (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.EventCommand.API
{
	/// <summary>Maps event types to commands run on the context's dispatcher.</summary>
	public interface IEventCommandMap
	{
		/// <summary>Events of this value; with an event class, only events of that class.</summary>
		IEventCommandMapper Map(Enum type, Type eventClass = null);
		IEventCommandMapper Map<T>(Enum type);
	}
}
