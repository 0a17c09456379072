// Stand-in for Robotlegs' injector (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Robotlegs.Bender.Framework.API;

namespace Robotlegs.Bender.Framework.Impl
{
	/// <summary>
	/// Maps types to providers and fills the [Inject] fields and properties of the objects it builds or is handed.
	/// A child injector looks in its own mappings first, then in its parent's.
	/// </summary>
	public class Injector : IInjector
	{
		private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly Dictionary<Type, InjectionMapping> _mappings = new Dictionary<Type, InjectionMapping>();
		private readonly Injector _parent;

		public Injector()
		{
		}

		private Injector(Injector parent)
		{
			_parent = parent;
		}

		public IInjector CreateChild()
		{
			return new Injector(this);
		}

		public IInjectionMapping Map<T>()
		{
			return Map(typeof(T));
		}

		public IInjectionMapping Map(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			// a new mapping replaces an old one of the same type
			var mapping = new InjectionMapping(this, type);
			_mappings[type] = mapping;
			return mapping;
		}

		public bool HasMapping(Type type)
		{
			return FindMapping(type) != null;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T));
		}

		public object GetInstance(Type type)
		{
			InjectionMapping mapping = FindMapping(type);
			if (mapping == null)
				throw new InjectorException("No mapping for " + type.FullName);
			return mapping.GetValue();
		}

		public object InstantiateUnmapped(Type type)
		{
			object instance = Construct(type);
			InjectInto(instance);
			return instance;
		}

		/// <summary>
		/// The Robotlegs injector also injects into [Inject] methods and then calls [PostConstruct]
		/// methods. This stub fills only [Inject] fields and properties, so no such method is ever
		/// called here.
		/// </summary>
		public void InjectInto(object target)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			// base classes first, so a subclass sees its base's members filled
			var chain = new List<Type>();
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo field in t.GetFields(MemberFlags))
				{
					if (field.IsDefined(typeof(InjectAttribute), true))
						field.SetValue(target, Resolve(field.FieldType, target, field.Name));
				}
				foreach (PropertyInfo property in t.GetProperties(MemberFlags))
				{
					if (!property.IsDefined(typeof(InjectAttribute), true))
						continue;
					MethodInfo setter = property.GetSetMethod(true);
					if (setter == null)
						throw new InjectorException("[Inject] property " + t.FullName + "." + property.Name + " has no setter");
					setter.Invoke(target, new[] { Resolve(property.PropertyType, target, property.Name) });
				}
			}
		}

		/// <summary>Creates the object: a constructor marked [Inject] or the one with most parameters, each parameter resolved by type.</summary>
		internal object Construct(Type type)
		{
			if (type.IsAbstract || type.IsInterface)
				throw new InjectorException("Can't instantiate " + type.FullName + ": it is abstract or an interface");
			if (typeof(UnityEngine.Component).IsAssignableFrom(type))
				throw new InjectorException("Can't instantiate the component " + type.FullName + ": components are added to GameObjects");
			ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public);
			if (ctors.Length == 0)
				ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic);
			if (ctors.Length == 0)
				throw new InjectorException("Can't instantiate " + type.FullName + ": no constructor");
			ConstructorInfo ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false))
				?? ctors.OrderByDescending(c => c.GetParameters().Length).First();
			ParameterInfo[] parameters = ctor.GetParameters();
			var args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].HasDefaultValue && !HasMapping(parameters[i].ParameterType))
					args[i] = parameters[i].DefaultValue;
				else
					args[i] = Resolve(parameters[i].ParameterType, type, parameters[i].Name);
			}
			try
			{
				return ctor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				throw new InjectorException("Constructor of " + type.FullName + " failed: " + e.InnerException.Message, e.InnerException);
			}
		}

		private object Resolve(Type type, object target, string member)
		{
			InjectionMapping mapping = FindMapping(type);
			if (mapping == null)
			{
				Type targetType = target as Type ?? target.GetType();
				throw new InjectorException("No mapping for " + type.FullName + " needed by " + targetType.FullName + "." + member);
			}
			return mapping.GetValue();
		}

		private InjectionMapping FindMapping(Type type)
		{
			for (Injector injector = this; injector != null; injector = injector._parent)
			{
				InjectionMapping mapping;
				if (injector._mappings.TryGetValue(type, out mapping))
					return mapping;
			}
			return null;
		}
	}
}
