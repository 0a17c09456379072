// Stand-in for Robotlegs' EventCommandMap (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using Robotlegs.Bender.Extensions.CommandCenter.API;
using Robotlegs.Bender.Extensions.EventCommand.API;
using Robotlegs.Bender.Extensions.EventManagement.API;
using Robotlegs.Bender.Framework.API;
using Robotlegs.Bender.Framework.Impl;

namespace Robotlegs.Bender.Extensions.EventCommand.Impl
{
	/// <summary>
	/// Listens on the context dispatcher for every mapped value. For each matching event and mapping it builds the
	/// command in a child injector where the event is mapped as its own class (and as the mapped event class),
	/// injects it and calls Execute, in the order the mappings were made.
	/// </summary>
	public class EventCommandMap : IEventCommandMap
	{
		private class Mapping
		{
			public Enum Type;
			public Type EventClass;
			public Type CommandClass;
		}

		private class Mapper : IEventCommandMapper
		{
			private readonly EventCommandMap _map;
			private readonly Enum _type;
			private readonly Type _eventClass;

			public Mapper(EventCommandMap map, Enum type, Type eventClass)
			{
				_map = map;
				_type = type;
				_eventClass = eventClass;
			}

			public void ToCommand<T>()
			{
				ToCommand(typeof(T));
			}

			public void ToCommand(Type commandClass)
			{
				_map.Add(_type, _eventClass, commandClass);
			}
		}

		private readonly IInjector _injector;
		private readonly IEventDispatcher _dispatcher;
		private readonly Dictionary<Enum, List<Mapping>> _mappings = new Dictionary<Enum, List<Mapping>>();

		public EventCommandMap(IInjector injector, IEventDispatcher dispatcher)
		{
			_injector = injector;
			_dispatcher = dispatcher;
		}

		public IEventCommandMapper Map(Enum type, Type eventClass = null)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			return new Mapper(this, type, eventClass);
		}

		public IEventCommandMapper Map<T>(Enum type)
		{
			return Map(type, typeof(T));
		}

		private void Add(Enum type, Type eventClass, Type commandClass)
		{
			if (commandClass == null)
				throw new ArgumentNullException("commandClass");
			if (!typeof(ICommand).IsAssignableFrom(commandClass))
				throw new ArgumentException(commandClass.FullName + " is not an ICommand", "commandClass");
			List<Mapping> list;
			if (!_mappings.TryGetValue(type, out list))
			{
				_mappings[type] = list = new List<Mapping>();
				_dispatcher.AddEventListener<IEvent>(type, OnEvent);
			}
			// the same value, class and command mapped twice runs once
			if (list.Exists(m => m.EventClass == eventClass && m.CommandClass == commandClass))
				return;
			list.Add(new Mapping { Type = type, EventClass = eventClass, CommandClass = commandClass });
		}

		private void OnEvent(IEvent evt)
		{
			List<Mapping> list;
			if (!_mappings.TryGetValue(evt.type, out list))
				return;
			foreach (Mapping mapping in list.ToArray())
			{
				if (mapping.EventClass != null && !mapping.EventClass.IsInstanceOfType(evt))
					continue;
				IInjector child = _injector.CreateChild();
				child.Map(evt.GetType()).ToValue(evt);
				if (mapping.EventClass != null && mapping.EventClass != evt.GetType())
					child.Map(mapping.EventClass).ToValue(evt);
				var command = (ICommand)child.InstantiateUnmapped(mapping.CommandClass);
				command.Execute();
			}
		}
	}
}
