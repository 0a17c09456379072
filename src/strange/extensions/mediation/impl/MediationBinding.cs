// Stand-in for part of StrangeIoC (MediationBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.extensions.mediation.api;
using strange.framework.api;
using strange.framework.impl;

namespace strange.extensions.mediation.impl
{
	public class MediationBinding : Binding, IMediationBinding
	{
		public MediationBinding(object viewType) : base(viewType, BindingConstraintType.MANY)
		{
		}

		public new IMediationBinding To<T>()
		{
			return To(typeof(T));
		}

		public new IMediationBinding To(object value)
		{
			Type type = value as Type;
			if (type == null || !typeof(Mediator).IsAssignableFrom(type))
				throw new BinderException("View " + key + " binds to mediator classes, not " + value, BinderExceptionType.ILLEGAL_BINDING_VALUE);
			base.To(type);
			return this;
		}

		IBinding IBinding.To<T>()
		{
			return To<T>();
		}

		IBinding IBinding.To(object value)
		{
			return To(value);
		}
	}
}
