// Stand-in for Robotlegs' EventDispatcher (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using Robotlegs.Bender.Extensions.EventManagement.API;

namespace Robotlegs.Bender.Extensions.EventManagement.Impl
{
	/// <summary>
	/// Listeners per enum value (two enums with the same number are different keys). A listener is added once;
	/// a dispatch calls the listeners present when it starts, in the order they were added.
	/// </summary>
	public class EventDispatcher : IEventDispatcher
	{
		private class Entry
		{
			public Delegate Listener;
			public Action<IEvent> Call;
		}

		private readonly Dictionary<Enum, List<Entry>> _listeners = new Dictionary<Enum, List<Entry>>();

		public void AddEventListener(Enum type, Action listener)
		{
			Add(type, listener, evt => listener());
		}

		public void AddEventListener<T>(Enum type, Action<T> listener)
		{
			Add(type, listener, evt =>
			{
				// events of another class under the same value are not for this listener
				if (evt is T)
					listener((T)(object)evt);
			});
		}

		public void RemoveEventListener(Enum type, Action listener)
		{
			Remove(type, listener);
		}

		public void RemoveEventListener<T>(Enum type, Action<T> listener)
		{
			Remove(type, listener);
		}

		public void Dispatch(IEvent evt)
		{
			if (evt == null)
				throw new ArgumentNullException("evt");
			if (evt.type == null)
				throw new ArgumentException("The event has no type", "evt");
			List<Entry> list;
			if (!_listeners.TryGetValue(evt.type, out list) || list.Count == 0)
				return;
			foreach (Entry entry in list.ToArray())
			{
				// a listener removed by an earlier one in this dispatch is not called
				if (list.Contains(entry))
					entry.Call(evt);
			}
		}

		private void Add(Enum type, Delegate listener, Action<IEvent> call)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (listener == null)
				throw new ArgumentNullException("listener");
			List<Entry> list;
			if (!_listeners.TryGetValue(type, out list))
				_listeners[type] = list = new List<Entry>();
			if (list.Exists(e => e.Listener.Equals(listener)))
				return;
			list.Add(new Entry { Listener = listener, Call = call });
		}

		private void Remove(Enum type, Delegate listener)
		{
			List<Entry> list;
			if (type != null && listener != null && _listeners.TryGetValue(type, out list))
				list.RemoveAll(e => e.Listener.Equals(listener));
		}
	}
}
