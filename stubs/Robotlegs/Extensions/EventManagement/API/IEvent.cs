// Stand-in for Robotlegs' IEvent (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.EventManagement.API
{
	/// <summary>An event, keyed by an enum value.</summary>
	public interface IEvent
	{
		Enum type { get; }
	}
}
