// Stand-in for part of StrangeIoC (Binding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.framework.api;

namespace strange.framework.impl
{
	/// <summary>A key bound to values (a SemiBinding) under an optional name. Naming it re-files it in its binder.</summary>
	public class Binding : IBinding
	{
		protected readonly object _key;
		protected readonly SemiBinding _value = new SemiBinding();
		protected object _name;

		internal Binder binder;

		public Binding(object key, BindingConstraintType valueConstraint)
		{
			_key = key;
			_value.constraint = valueConstraint;
		}

		public object key
		{
			get { return _key; }
		}

		public object value
		{
			get { return _value.value; }
		}

		public object name
		{
			get { return _name; }
		}

		public ISemiBinding values
		{
			get { return _value; }
		}

		public virtual IBinding To<T>()
		{
			return To(typeof(T));
		}

		public virtual IBinding To(object value)
		{
			if (value == null)
				throw new BinderException("Binding " + _key + " can't be bound to null", BinderExceptionType.ILLEGAL_BINDING_VALUE);
			_value.Add(value);
			return this;
		}

		public virtual IBinding ToName(object name)
		{
			object old = _name;
			_name = name;
			if (binder != null)
				binder.Refile(this, old);
			return this;
		}
	}
}
