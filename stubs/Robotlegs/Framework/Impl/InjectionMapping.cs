// Stand-in for Robotlegs' injection mapping (the plug-in can't be had here).
using System;
using Robotlegs.Bender.Framework.API;

namespace Robotlegs.Bender.Framework.Impl
{
	/// <summary>One mapping of an injector: how the mapped type is provided.</summary>
	public class InjectionMapping : IInjectionMapping
	{
		private enum Kind { Type, Singleton, Value }

		private readonly Injector _injector;
		private readonly Type _type;
		private Kind _kind = Kind.Type;
		private Type _implType;
		private object _value;
		private bool _created;

		internal InjectionMapping(Injector injector, Type type)
		{
			_injector = injector;
			_type = type;
			_implType = type;
		}

		public void ToSingleton<T>()
		{
			ToSingleton(typeof(T));
		}

		public void ToSingleton(Type type)
		{
			CheckAssignable(type);
			_kind = Kind.Singleton;
			_implType = type;
			_value = null;
			_created = false;
		}

		public void ToValue(object value)
		{
			if (value != null)
				CheckAssignable(value.GetType());
			_kind = Kind.Value;
			_value = value;
			_created = true;
		}

		private void CheckAssignable(Type type)
		{
			if (!_type.IsAssignableFrom(type))
				throw new InjectorException("Mapping " + _type.FullName + " can't be given by " + type.FullName);
		}

		/// <summary>The object for one request. A singleton is built by the injector that owns the mapping and kept.</summary>
		internal object GetValue()
		{
			switch (_kind)
			{
				case Kind.Value:
					return _value;
				case Kind.Singleton:
					if (!_created)
					{
						// stored before its members are injected, so two singletons can inject each other
						_value = _injector.Construct(_implType);
						_created = true;
						_injector.InjectInto(_value);
					}
					return _value;
				default:
					return _injector.InstantiateUnmapped(_implType);
			}
		}
	}
}
