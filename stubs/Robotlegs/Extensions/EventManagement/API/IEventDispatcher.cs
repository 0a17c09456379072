// Stand-in for Robotlegs' IEventDispatcher (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.EventManagement.API
{
	/// <summary>Sends events to the listeners added for their type.</summary>
	public interface IEventDispatcher
	{
		void AddEventListener(Enum type, Action listener);
		/// <summary>The listener receives events of this type that are a T; others are passed over.</summary>
		void AddEventListener<T>(Enum type, Action<T> listener);
		void RemoveEventListener(Enum type, Action listener);
		void RemoveEventListener<T>(Enum type, Action<T> listener);
		void Dispatch(IEvent evt);
	}
}
