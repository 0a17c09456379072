// Stand-in for Robotlegs' Unity EventView (the plug-in can't be had here).
using Robotlegs.Bender.Extensions.EventManagement.API;
using Robotlegs.Bender.Extensions.EventManagement.Impl;
using UnityEngine;

namespace Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl
{
	/// <summary>
	/// A view with its own event dispatcher (its mediators listen on it). It registers with its context when it
	/// comes alive (Awake or Start, whichever runs; subclasses that override them call base) and unregisters in
	/// OnDestroy, which destroys its mediators.
	/// </summary>
	public class EventView : MonoBehaviour
	{
		private IEventDispatcher _dispatcher;

		public IEventDispatcher dispatcher
		{
			get
			{
				if (_dispatcher == null)
					_dispatcher = new EventDispatcher();
				return _dispatcher;
			}
			set { _dispatcher = value; }
		}

		protected virtual void Awake()
		{
			ViewRegistry.Register(this);
		}

		protected virtual void Start()
		{
			ViewRegistry.Register(this);
		}

		protected virtual void OnDestroy()
		{
			ViewRegistry.Unregister(this);
		}
	}
}
