// Stand-in for part of StrangeIoC (MediationBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.framework.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	/// <summary>
	/// When a view of a bound class (the exact class) comes alive, each bound mediator is added to the view's
	/// GameObject, injected (the view given as its class) and registered; when the view is destroyed its mediators
	/// are removed and destroyed.
	/// </summary>
	public class MediationBinder : Binder, IMediationBinder
	{
		private readonly Dictionary<IView, List<Mediator>> _mediators = new Dictionary<IView, List<Mediator>>(ReferenceEqualityComparer.Instance);

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		protected override Binding CreateBinding(object key)
		{
			return new MediationBinding(key);
		}

		public new IMediationBinding Bind<T>()
		{
			return (IMediationBinding)AddBinding(typeof(T));
		}

		public new IMediationBinding GetBinding<T>()
		{
			return (IMediationBinding)GetBinding(typeof(T), null);
		}

		public new void Unbind<T>()
		{
			Unbind(typeof(T), null);
		}

		public void Trigger(MediationEvent evt, IView view)
		{
			if (evt == MediationEvent.AWAKE)
				Mediate(view);
			else
				Unmediate(view);
		}

		/// <summary>The mediators living for a view (empty when it has none).</summary>
		public IList<Mediator> GetMediators(IView view)
		{
			List<Mediator> list;
			return _mediators.TryGetValue(view, out list) ? list.AsReadOnly() : new List<Mediator>().AsReadOnly();
		}

		private void Mediate(IView view)
		{
			if (_mediators.ContainsKey(view))
				return;
			var binding = GetBinding(view.GetType(), null);
			if (binding == null)
				return;
			var list = new List<Mediator>();
			_mediators[view] = list;
			GameObject go = ((Component)view).gameObject;
			var extras = new Dictionary<Type, object> { { view.GetType(), view } };
			injectionBinder.injector.Inject(view, extras);
			object value = binding.value;
			object[] mediatorTypes = value as object[] ?? new[] { value };
			foreach (object mediatorType in mediatorTypes)
			{
				var mediator = (Mediator)go.AddComponent((Type)mediatorType);
				list.Add(mediator);
				mediator.PreRegister();
				injectionBinder.injector.Inject(mediator, extras);
				mediator.OnRegister();
			}
		}

		private void Unmediate(IView view)
		{
			List<Mediator> list;
			if (!_mediators.TryGetValue(view, out list))
				return;
			_mediators.Remove(view);
			foreach (Mediator mediator in list)
			{
				if (mediator == null)
					continue;
				mediator.OnRemove();
				UnityEngine.Object.Destroy(mediator);
			}
		}
	}
}
