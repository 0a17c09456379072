// Stand-in for part of StrangeIoC (Binder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.framework.api;

namespace strange.framework.impl
{
	/// <summary>Keeps bindings by key, then by name (no name is a name of its own).</summary>
	public class Binder : IBinder
	{
		private static readonly object NoName = new object();

		private readonly Dictionary<object, Dictionary<object, IBinding>> _bindings = new Dictionary<object, Dictionary<object, IBinding>>();

		/// <summary>The binding class of this binder.</summary>
		protected virtual Binding CreateBinding(object key)
		{
			return new Binding(key, BindingConstraintType.ONE);
		}

		public IBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public IBinding Bind(object key)
		{
			return AddBinding(key);
		}

		public IBinding GetBinding<T>()
		{
			return GetBinding(typeof(T), null);
		}

		public IBinding GetBinding(object key, object name = null)
		{
			Dictionary<object, IBinding> byName;
			IBinding binding;
			if (key != null && _bindings.TryGetValue(key, out byName) && byName.TryGetValue(name ?? NoName, out binding))
				return binding;
			return null;
		}

		public void Unbind<T>()
		{
			Unbind(typeof(T), null);
		}

		public void Unbind(object key, object name = null)
		{
			Dictionary<object, IBinding> byName;
			if (key == null || !_bindings.TryGetValue(key, out byName))
				return;
			byName.Remove(name ?? NoName);
			if (byName.Count == 0)
				_bindings.Remove(key);
		}

		protected Binding AddBinding(object key)
		{
			if (key == null)
				throw new BinderException("A binding needs a key", BinderExceptionType.ILLEGAL_BINDING_VALUE);
			// a key bound again under no name adds to a binding that holds many values, and replaces one that holds one
			var existing = GetBinding(key, null) as Binding;
			if (existing != null && BindingConstraintType.MANY.Equals(existing.values.constraint))
				return existing;
			Binding binding = CreateBinding(key);
			binding.binder = this;
			File(binding, null);
			return binding;
		}

		internal void Refile(Binding binding, object oldName)
		{
			Dictionary<object, IBinding> byName;
			IBinding filed;
			if (_bindings.TryGetValue(binding.key, out byName) && byName.TryGetValue(oldName ?? NoName, out filed) && filed == binding)
				byName.Remove(oldName ?? NoName);
			File(binding, binding.name);
		}

		private void File(Binding binding, object name)
		{
			Dictionary<object, IBinding> byName;
			if (!_bindings.TryGetValue(binding.key, out byName))
				_bindings[binding.key] = byName = new Dictionary<object, IBinding>();
			byName[name ?? NoName] = binding;
		}
	}
}
