// Stand-in for Robotlegs' Context (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using Robotlegs.Bender.Extensions.Mediation.Impl;
using Robotlegs.Bender.Framework.API;
using Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl;
using UnityEngine;

namespace Robotlegs.Bender.Framework.Impl
{
	/// <summary>
	/// Holds the injector (IInjector and IContext map to it and to this), the installed bundles and the queued configs.
	/// Initialize builds each queued config in order, injects it and calls Configure, then lets waiting views register.
	/// </summary>
	public class Context : IContext
	{
		private readonly Injector _injector = new Injector();
		private readonly List<object> _configQueue = new List<object>();
		private readonly List<KeyValuePair<Type, Action<object>>> _configHandlers = new List<KeyValuePair<Type, Action<object>>>();
		private bool _initialized;

		public Context()
		{
			_injector.Map<IInjector>().ToValue(_injector);
			_injector.Map<IContext>().ToValue(this);
			ViewRegistry.AddContext(this);
		}

		public IInjector injector
		{
			get { return _injector; }
		}

		public bool Initialized
		{
			get { return _initialized; }
		}

		internal MediatorMap MediatorMap { get; set; }

		internal Transform ContextViewTransform { get; set; }

		public IContext Install<T>() where T : IBundle, new()
		{
			return Install(new T());
		}

		public IContext Install(IBundle bundle)
		{
			if (bundle == null)
				throw new ArgumentNullException("bundle");
			bundle.Extend(this);
			return this;
		}

		public IContext Configure<T>() where T : class
		{
			return AddConfig(typeof(T));
		}

		public IContext Configure(object config)
		{
			if (config == null)
				throw new ArgumentNullException("config");
			Type configType = config as Type;
			if (configType != null)
				return AddConfig(configType);
			foreach (KeyValuePair<Type, Action<object>> handler in _configHandlers)
			{
				if (handler.Key.IsInstanceOfType(config))
				{
					handler.Value(config);
					return this;
				}
			}
			if (!(config is IConfig))
				throw new ArgumentException("Nothing in this context takes a " + config.GetType().FullName, "config");
			return AddConfig(config);
		}

		/// <summary>
		/// Robotlegs' Context runs initialization through its lifecycle, with before, when and
		/// after handlers and state changes. This stub has no lifecycle: it only processes the
		/// queued configs, sets the flag and lets waiting views register.
		/// </summary>
		public void Initialize()
		{
			if (_initialized)
				throw new InvalidOperationException("The context is already initialized");
			foreach (object config in _configQueue.ToArray())
				ProcessConfig(config);
			_configQueue.Clear();
			_initialized = true;
			ViewRegistry.ContextReady(this);
		}

		internal void AddConfigHandler(Type type, Action<object> handler)
		{
			_configHandlers.Add(new KeyValuePair<Type, Action<object>>(type, handler));
		}

		internal void AddView(EventView view)
		{
			if (MediatorMap != null)
				MediatorMap.HandleView(view);
		}

		internal void RemoveView(EventView view)
		{
			if (MediatorMap != null)
				MediatorMap.RemoveView(view);
		}

		private IContext AddConfig(object config)
		{
			// configs given after Initialize run at once
			if (_initialized)
				ProcessConfig(config);
			else
				_configQueue.Add(config);
			return this;
		}

		private void ProcessConfig(object config)
		{
			Type type = config as Type;
			object instance;
			if (type != null)
			{
				instance = _injector.InstantiateUnmapped(type);
			}
			else
			{
				instance = config;
				_injector.InjectInto(instance);
			}
			var iconfig = instance as IConfig;
			if (iconfig != null)
				iconfig.Configure();
		}
	}
}
