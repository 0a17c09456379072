// Stand-in for part of StrangeIoC (SignalCommandBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.signal.api;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
	/// <summary>
	/// Command binder whose triggers are signal classes. Binding a signal binds it for injection as a singleton
	/// (unless already bound) and listens to that instance: each dispatch runs the bound commands with the
	/// dispatch arguments injected by their types.
	/// </summary>
	public class SignalCommandBinder : CommandBinder
	{
		private readonly Dictionary<Type, Action<IBaseSignal, object[]>> _listening = new Dictionary<Type, Action<IBaseSignal, object[]>>();

		public override ICommandBinding Bind(object trigger)
		{
			Type signalType = trigger as Type;
			if (signalType == null || !typeof(IBaseSignal).IsAssignableFrom(signalType))
				throw new SignalException("SignalCommandBinder binds signal classes, not " + trigger, SignalExceptionType.COMMAND_VALUE_CONFLICT);
			if (injectionBinder.GetBinding(signalType) == null)
				injectionBinder.Bind(signalType).ToSingleton();
			if (!_listening.ContainsKey(signalType))
			{
				var signal = (IBaseSignal)injectionBinder.GetInstance(signalType);
				Action<IBaseSignal, object[]> listener = (s, args) => ReactTo(signalType, args);
				signal.AddListener(listener);
				_listening[signalType] = listener;
			}
			return base.Bind(trigger);
		}

		public override void Unbind(object trigger)
		{
			base.Unbind(trigger);
			Type signalType = trigger as Type;
			Action<IBaseSignal, object[]> listener;
			if (signalType != null && _listening.TryGetValue(signalType, out listener))
			{
				_listening.Remove(signalType);
				var signal = (IBaseSignal)injectionBinder.GetInstance(signalType);
				signal.RemoveListener(listener);
			}
		}

		/// <summary>The data is the signal's dispatch arguments.</summary>
		public override void ReactTo(object trigger, object data = null)
		{
			var signalType = (Type)trigger;
			var extras = new Dictionary<Type, object>();
			object[] args = data as object[];
			if (args != null && args.Length > 0)
			{
				var signal = (IBaseSignal)injectionBinder.GetInstance(signalType);
				List<Type> types = signal.GetTypes();
				for (int i = 0; i < args.Length && i < types.Count; i++)
				{
					if (args[i] == null)
						throw new SignalException(signalType.Name + " was dispatched with a null " + types[i].Name + " for its command", SignalExceptionType.COMMAND_NULL_INJECTION);
					if (extras.ContainsKey(types[i]))
						throw new SignalException(signalType.Name + " has two arguments of type " + types[i].Name + "; its command can't tell them apart", SignalExceptionType.COMMAND_VALUE_CONFLICT);
					extras[types[i]] = args[i];
				}
			}
			RunCommands(trigger, extras);
		}
	}
}
