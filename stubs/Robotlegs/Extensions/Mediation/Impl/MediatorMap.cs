// Stand-in for Robotlegs' MediatorMap (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using Robotlegs.Bender.Bundles.MVCS;
using Robotlegs.Bender.Extensions.Mediation.API;
using Robotlegs.Bender.Framework.API;

namespace Robotlegs.Bender.Extensions.Mediation.Impl
{
	/// <summary>
	/// When a view registers, every mapping whose view class it is (or derives from) gets a new mediator, built in a
	/// child injector where the view is mapped as its own class and as the mapped class, then Initialize()d.
	/// When the view goes, its mediators are Destroy()ed and lose their listeners.
	/// </summary>
	public class MediatorMap : IMediatorMap
	{
		private class Mapping
		{
			public Type ViewType;
			public Type MediatorType;
		}

		private class Mapper : IMediatorMapper
		{
			private readonly MediatorMap _map;
			private readonly Type _viewType;

			public Mapper(MediatorMap map, Type viewType)
			{
				_map = map;
				_viewType = viewType;
			}

			public void ToMediator<T>()
			{
				ToMediator(typeof(T));
			}

			public void ToMediator(Type mediatorType)
			{
				if (mediatorType == null)
					throw new ArgumentNullException("mediatorType");
				if (!_map._mappings.Exists(m => m.ViewType == _viewType && m.MediatorType == mediatorType))
					_map._mappings.Add(new Mapping { ViewType = _viewType, MediatorType = mediatorType });
			}
		}

		private readonly IInjector _injector;
		private readonly List<Mapping> _mappings = new List<Mapping>();
		private readonly Dictionary<object, List<object>> _mediators = new Dictionary<object, List<object>>(ReferenceEqualityComparer.Instance);

		public MediatorMap(IInjector injector)
		{
			_injector = injector;
		}

		public IMediatorMapper Map<T>()
		{
			return Map(typeof(T));
		}

		public IMediatorMapper Map(Type viewType)
		{
			if (viewType == null)
				throw new ArgumentNullException("viewType");
			return new Mapper(this, viewType);
		}

		/// <summary>The mediators living for a view (empty when it has none).</summary>
		public IList<object> GetMediators(object view)
		{
			List<object> list;
			return _mediators.TryGetValue(view, out list) ? list.AsReadOnly() : new List<object>().AsReadOnly();
		}

		internal void HandleView(object view)
		{
			if (_mediators.ContainsKey(view))
				return;
			var created = new List<object>();
			_mediators[view] = created;
			foreach (Mapping mapping in _mappings.ToArray())
			{
				if (!mapping.ViewType.IsInstanceOfType(view))
					continue;
				IInjector child = _injector.CreateChild();
				child.Map(view.GetType()).ToValue(view);
				if (mapping.ViewType != view.GetType())
					child.Map(mapping.ViewType).ToValue(view);
				object mediator = child.InstantiateUnmapped(mapping.MediatorType);
				created.Add(mediator);
				var m = mediator as Mediator;
				if (m != null)
				{
					m.viewComponent = view;
					m.Initialize();
				}
			}
		}

		internal void RemoveView(object view)
		{
			List<object> list;
			if (!_mediators.TryGetValue(view, out list))
				return;
			_mediators.Remove(view);
			foreach (object mediator in list)
			{
				var m = mediator as Mediator;
				if (m == null)
					continue;
				try
				{
					m.Destroy();
				}
				finally
				{
					m.RemoveAllListeners();
					m.viewComponent = null;
				}
			}
		}
	}
}
