// Stand-in for Robotlegs' Event (the plug-in can't be had here).
using System;
using Robotlegs.Bender.Extensions.EventManagement.API;

namespace Robotlegs.Bender.Extensions.EventManagement.Impl
{
	/// <summary>Base event: carries the enum value listeners and command mappings match on.</summary>
	public class Event : IEvent
	{
		private readonly Enum _type;

		public Event(Enum type)
		{
			_type = type;
		}

		public Enum type
		{
			get { return _type; }
		}

		public override string ToString()
		{
			return GetType().Name + "(" + _type + ")";
		}
	}
}
