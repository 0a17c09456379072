// Stand-in for part of StrangeIoC (CommandBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.extensions.command.api;
using strange.framework.api;
using strange.framework.impl;

namespace strange.extensions.command.impl
{
	/// <summary>
	/// A binding keyed by its trigger and created with the MANY constraint, so it can hold several
	/// command classes.
	/// </summary>
	public class CommandBinding : Binding, ICommandBinding
	{
		public CommandBinding(object trigger) : base(trigger, BindingConstraintType.MANY)
		{
		}

		public bool isOneOff { get; private set; }

		public new ICommandBinding To<T>()
		{
			return To(typeof(T));
		}

		public new ICommandBinding To(object value)
		{
			Type type = value as Type;
			// Only types that implement ICommand are accepted; a null value, an instance or any
			// other type throws ILLEGAL_BINDING_VALUE before anything is stored.
			if (type == null || !typeof(ICommand).IsAssignableFrom(type))
				throw new BinderException("Binding " + key + " takes command classes, not " + value, BinderExceptionType.ILLEGAL_BINDING_VALUE);
			base.To(type);
			return this;
		}

		public ICommandBinding Once()
		{
			isOneOff = true;
			return this;
		}

		/// <summary>
		/// These explicit IBinding members send the base interface's To calls through the checked
		/// versions above.
		/// </summary>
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
