// Stand-in for part of StrangeIoC (Injector), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
	/// <summary>
	/// Fills the fields and properties marked [Inject] or [CCInject] (with its key as the binding name) by type from
	/// the binder; extras handed in (by type, unnamed) come first. Base classes' members are filled first.
	/// </summary>
	public class Injector : IInjector
	{
		/// <summary>
		/// DeclaredOnly makes each class in the chain give only its own members, so an inherited
		/// member is set once. NonPublic lets private [Inject] fields and properties be filled.
		/// </summary>
		private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public Injector(IInjectionBinder binder)
		{
			this.binder = binder;
		}

		public IInjectionBinder binder { get; private set; }

		public object Instantiate(IInjectionBinding binding)
		{
			var b = (InjectionBinding)binding;
			// HasInstance holds for a VALUE binding, and for a SINGLETON once its instance is
			// kept. That object is returned as it is, with no second injection.
			if (b.HasInstance)
				return b.value;
			if (b.type == InjectionBindingType.SINGLETON)
			{
				// kept before its members are filled, so two singletons can inject each other
				object instance = Construct(b.ClassToBuild, null);
				b.SetSingleton(instance);
				Inject(instance);
				return instance;
			}
			// A DEFAULT binding builds a new object on every call, from the bound class or else
			// the key type, with no extras.
			return Instantiate(b.ClassToBuild);
		}

		public object Instantiate(Type type, IDictionary<Type, object> extras = null)
		{
			object instance = Construct(type, extras);
			// The same extras serve both the constructor's parameters and the members filled
			// afterwards.
			return Inject(instance, extras);
		}

		public object Inject(object target, IDictionary<Type, object> extras = null)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			var chain = new List<Type>();
			// Each type is inserted at the front, so the chain runs base first. For B : A the
			// chain is [A, B], and A's members are set before B's.
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo field in t.GetFields(MemberFlags))
				{
					object name;
					if (IsInjected(field, out name))
						field.SetValue(target, Resolve(field.FieldType, name, extras, t, field.Name));
				}
				foreach (PropertyInfo property in t.GetProperties(MemberFlags))
				{
					object name;
					if (!IsInjected(property, out name))
						continue;
					// Passing true also returns a private setter, so a property with a private
					// setter can be injected. A get-only property throws NO_SETTER.
					MethodInfo setter = property.GetSetMethod(true);
					if (setter == null)
						throw new InjectionException(t.FullName + "." + property.Name + " is marked for injection but has no setter", InjectionExceptionType.NO_SETTER);
					setter.Invoke(target, new[] { Resolve(property.PropertyType, name, extras, t, property.Name) });
				}
			}
			return target;
		}

		private static bool IsInjected(MemberInfo member, out object name)
		{
			name = null;
			// [CCInject] is checked before [Inject], and its key becomes the binding name. A plain
			// [Inject] leaves the name null.
			var cc = (CCInjectAttribute)member.GetCustomAttribute(typeof(CCInjectAttribute), true);
			if (cc != null)
			{
				name = cc.key;
				return true;
			}
			return member.IsDefined(typeof(InjectAttribute), true);
		}

		private object Resolve(Type type, object name, IDictionary<Type, object> extras, Type owner, string member)
		{
			object extra;
			// Extras only apply to unnamed members and match the exact declared type.
			// MediationBinder keys the view by its own class, so a member typed as a base class or
			// interface of that view goes to the binder instead.
			if (name == null && extras != null && extras.TryGetValue(type, out extra))
				return extra;
			IInjectionBinding binding = binder.GetBinding(type, name);
			if (binding == null)
				throw new InjectionException("Nothing is bound for " + type.FullName + (name == null ? "" : " named " + name) + ", needed by " + owner.FullName + "." + member, InjectionExceptionType.NULL_BINDING);
			return Instantiate(binding);
		}

		/// <summary>The parameterless constructor, or the one with fewest parameters, each resolved by type.</summary>
		private object Construct(Type type, IDictionary<Type, object> extras)
		{
			if (type.IsAbstract || type.IsInterface)
				throw new InjectionException("Can't build " + type.FullName + ": it is abstract or an interface", InjectionExceptionType.NOT_INSTANTIABLE);
			// Components can't be built with a constructor, so they are rejected here.
			// MediationBinder adds them with AddComponent and then only injects them.
			if (typeof(UnityEngine.Component).IsAssignableFrom(type))
				throw new InjectionException("Can't build the component " + type.FullName + ": components are added to GameObjects", InjectionExceptionType.NOT_INSTANTIABLE);
			// The constructor with the fewest parameters wins, public or not. With () and (IFoo)
			// present, () is chosen. Its parameters resolve unnamed, from the extras first and
			// then the binder.
			ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.OrderBy(c => c.GetParameters().Length).FirstOrDefault();
			if (ctor == null)
				throw new InjectionException("Can't build " + type.FullName + ": no constructor", InjectionExceptionType.NOT_INSTANTIABLE);
			ParameterInfo[] parameters = ctor.GetParameters();
			var args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				args[i] = Resolve(parameters[i].ParameterType, null, extras, type, parameters[i].Name);
			try
			{
				return ctor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				// Invoke wraps a throwing constructor, so the exception the constructor threw is
				// unwrapped into the message and kept as the inner exception.
				throw new InjectionException("The constructor of " + type.FullName + " failed: " + e.InnerException.Message, InjectionExceptionType.NOT_INSTANTIABLE, e.InnerException);
			}
		}
	}
}
