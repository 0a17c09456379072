// Stand-in for part of StrangeIoC (InjectionBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.extensions.injector.api;
using strange.framework.impl;

namespace strange.extensions.injector.impl
{
	/// <summary>Injection bindings by type and name, with the injector that reads them.</summary>
	public class InjectionBinder : Binder, IInjectionBinder
	{
		public InjectionBinder()
		{
			// The injector gets this binder, so GetInstance and the injector's own member lookups
			// read the same bindings.
			injector = new Injector(this);
		}

		public IInjector injector { get; private set; }

		protected override Binding CreateBinding(object key)
		{
			Type type = key as Type;
			// Injection bindings accept only Type keys, so a key such as a string throws
			// NULL_BINDING here and no binding is created.
			if (type == null)
				throw new InjectionException("Injection bindings are keyed by type, not by " + key, InjectionExceptionType.NULL_BINDING);
			return new InjectionBinding(type);
		}

		public new IInjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public IInjectionBinding Bind(Type key)
		{
			return (IInjectionBinding)AddBinding(key);
		}

		public new IInjectionBinding GetBinding<T>(object name = null)
		{
			return GetBinding(typeof(T), name);
		}

		public IInjectionBinding GetBinding(Type key, object name = null)
		{
			return (IInjectionBinding)base.GetBinding(key, name);
		}

		public void Unbind<T>(object name = null)
		{
			Unbind(typeof(T), name);
		}

		public void Unbind(Type key, object name = null)
		{
			base.Unbind(key, name);
		}

		public T GetInstance<T>(object name = null)
		{
			return (T)GetInstance(typeof(T), name);
		}

		public object GetInstance(Type key, object name = null)
		{
			// A missing type and name pair throws, with the name shown when there is one.
			// Otherwise the injector decides what comes back. For example, the singleton
			// ICommandBinder bound in MVCSContext is built and injected on the first call, and
			// that same instance is returned on every later call.
			IInjectionBinding binding = GetBinding(key, name);
			if (binding == null)
				throw new InjectionException("Nothing is bound for " + key.FullName + (name == null ? "" : " named " + name), InjectionExceptionType.NULL_BINDING);
			return injector.Instantiate(binding);
		}
	}
}
