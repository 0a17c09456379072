// Stand-in for part of StrangeIoC (CommandBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.framework.impl;

namespace strange.extensions.command.impl
{
	/// <summary>
	/// Runs the commands bound to a trigger: each is built by the injector (the trigger's data injected by its type),
	/// then executed. A one-off binding goes before its commands run.
	/// </summary>
	public class CommandBinder : Binder, ICommandBinder
	{
		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		protected override Binding CreateBinding(object key)
		{
			return new CommandBinding(key);
		}

		public new ICommandBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public virtual new ICommandBinding Bind(object trigger)
		{
			return (ICommandBinding)AddBinding(trigger);
		}

		public new ICommandBinding GetBinding<T>()
		{
			return (ICommandBinding)GetBinding(typeof(T), null);
		}

		public new void Unbind<T>()
		{
			Unbind(typeof(T));
		}

		public virtual void Unbind(object trigger)
		{
			base.Unbind(trigger, null);
		}

		public virtual void ReactTo(object trigger, object data = null)
		{
			var extras = new Dictionary<Type, object>();
			if (data != null)
				extras[data.GetType()] = data;
			RunCommands(trigger, extras);
		}

		protected void RunCommands(object trigger, IDictionary<Type, object> extras)
		{
			var binding = (ICommandBinding)GetBinding(trigger, null);
			if (binding == null)
				return;
			if (binding.isOneOff)
				Unbind(trigger);
			object value = binding.value;
			object[] commands = value as object[] ?? new[] { value };
			foreach (object commandClass in commands)
			{
				var command = (ICommand)injectionBinder.injector.Instantiate((Type)commandClass, extras);
				command.Execute();
			}
		}
	}
}
