// Stand-in for Robotlegs' MVCS Mediator (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using Robotlegs.Bender.Extensions.EventManagement.API;
using Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl;

namespace Robotlegs.Bender.Bundles.MVCS
{
	/// <summary>
	/// Mediates one view: listens on the view's dispatcher and on the context's, and dispatches to the context.
	/// Every listener added here is removed when the mediator is destroyed with its view.
	/// </summary>
	public class Mediator
	{
		[Inject]
		public IEventDispatcher eventDispatcher;

		private readonly List<Action> _removers = new List<Action>();

		/// <summary>The mediated view, set before Initialize.</summary>
		public object viewComponent { get; set; }

		/// <summary>Called once the mediator is injected and has its view.</summary>
		public virtual void Initialize()
		{
		}

		/// <summary>Called when the view is destroyed, before the listeners are removed.</summary>
		public virtual void Destroy()
		{
		}

		protected void AddViewListener<T>(Enum type, Action<T> listener)
		{
			IEventDispatcher d = ViewDispatcher();
			d.AddEventListener(type, listener);
			_removers.Add(() => d.RemoveEventListener(type, listener));
		}

		protected void AddViewListener(Enum type, Action listener)
		{
			IEventDispatcher d = ViewDispatcher();
			d.AddEventListener(type, listener);
			_removers.Add(() => d.RemoveEventListener(type, listener));
		}

		/// <summary>With an event class, only events of that class reach the listener.</summary>
		protected void AddContextListener<T>(Enum type, Action<T> listener, Type eventClass = null)
		{
			Action<T> call = listener;
			if (eventClass != null)
				call = evt => { if (eventClass.IsInstanceOfType(evt)) listener(evt); };
			IEventDispatcher d = eventDispatcher;
			d.AddEventListener(type, call);
			_removers.Add(() => d.RemoveEventListener(type, call));
		}

		protected void AddContextListener(Enum type, Action listener, Type eventClass = null)
		{
			IEventDispatcher d = eventDispatcher;
			if (eventClass == null)
			{
				d.AddEventListener(type, listener);
				_removers.Add(() => d.RemoveEventListener(type, listener));
				return;
			}
			Action<IEvent> call = evt => { if (eventClass.IsInstanceOfType(evt)) listener(); };
			d.AddEventListener(type, call);
			_removers.Add(() => d.RemoveEventListener(type, call));
		}

		protected void Dispatch(IEvent evt)
		{
			eventDispatcher.Dispatch(evt);
		}

		internal void RemoveAllListeners()
		{
			foreach (Action remove in _removers)
				remove();
			_removers.Clear();
		}

		private IEventDispatcher ViewDispatcher()
		{
			var view = viewComponent as EventView;
			if (view == null)
				throw new InvalidOperationException(GetType().Name + " has no EventView to listen to");
			return view.dispatcher;
		}
	}
}
