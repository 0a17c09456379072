// Stand-in for part of StrangeIoC (InjectionBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.extensions.injector.api;
using strange.framework.api;
using strange.framework.impl;

namespace strange.extensions.injector.impl
{
	/// <summary>Bind&lt;T&gt;() alone gives T itself; To&lt;U&gt;() gives a U; ToSingleton keeps the first one made; ToValue gives the value.</summary>
	public class InjectionBinding : Binding, IInjectionBinding
	{
		private InjectionBindingType _type = InjectionBindingType.DEFAULT;

		public InjectionBinding(Type key) : base(key, BindingConstraintType.ONE)
		{
		}

		public InjectionBindingType type
		{
			get { return _type; }
		}

		public new IInjectionBinding To<T>()
		{
			return To(typeof(T));
		}

		public new IInjectionBinding To(object value)
		{
			Type type = value as Type;
			if (type == null)
				return ToValue(value);
			if (!((Type)key).IsAssignableFrom(type))
				throw new InjectionException(type.FullName + " can't be given for " + ((Type)key).FullName, InjectionExceptionType.NOT_INSTANTIABLE);
			base.To(type);
			return this;
		}

		public new IInjectionBinding ToName(object name)
		{
			base.ToName(name);
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			// a value stays a value
			if (_type != InjectionBindingType.VALUE)
				_type = InjectionBindingType.SINGLETON;
			return this;
		}

		public IInjectionBinding ToValue(object value)
		{
			if (value != null && !((Type)key).IsInstanceOfType(value))
				throw new InjectionException(value.GetType().FullName + " can't be given for " + ((Type)key).FullName, InjectionExceptionType.NOT_INSTANTIABLE);
			_type = InjectionBindingType.VALUE;
			base.To(value);
			return this;
		}

		/// <summary>The class to build: the bound class, or the key itself when nothing was bound.</summary>
		internal Type ClassToBuild
		{
			get { return (value as Type) ?? (Type)key; }
		}

		/// <summary>A singleton, once made, is kept as the binding's value.</summary>
		internal void SetSingleton(object instance)
		{
			base.To(instance);
		}

		internal bool HasInstance
		{
			get { return _type == InjectionBindingType.VALUE || (_type == InjectionBindingType.SINGLETON && value != null && !(value is Type)); }
		}

		IBinding IBinding.To<T>()
		{
			return To<T>();
		}

		IBinding IBinding.To(object value)
		{
			return To(value);
		}

		IBinding IBinding.ToName(object name)
		{
			return ToName(name);
		}
	}
}
