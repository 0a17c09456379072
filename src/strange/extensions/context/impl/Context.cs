// Stand-in for part of StrangeIoC (Context), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
	/// <summary>
	/// A context starts as it is made: addCoreComponents, instantiateCoreComponents, mapBindings, postBindings (the
	/// views waiting for it register), Launch. It also keeps which views belong to which context.
	/// </summary>
	public class Context : IContext
	{
		/// <summary>The first live context: views with no ContextView above them register here.</summary>
		public static IContext firstContext;

		private static readonly List<Context> LiveContexts = new List<Context>();
		private static readonly List<View> PendingViews = new List<View>();
		private static readonly Dictionary<View, Context> ViewContexts = new Dictionary<View, Context>(ReferenceEqualityComparer.Instance);

		private bool _ready;

		public Context(object view)
		{
			contextView = view;
			var cv = view as IContextView;
			if (cv != null)
				cv.context = this;
			if (firstContext == null)
				firstContext = this;
			LiveContexts.Add(this);
			addCoreComponents();
			Start();
		}

		public object contextView { get; protected set; }

		public virtual IContext Start()
		{
			instantiateCoreComponents();
			mapBindings();
			postBindings();
			Launch();
			return this;
		}

		/// <summary>Binds the context's own pieces.</summary>
		protected virtual void addCoreComponents()
		{
		}

		/// <summary>Fetches the pieces bound in addCoreComponents.</summary>
		protected virtual void instantiateCoreComponents()
		{
		}

		/// <summary>The application's bindings.</summary>
		protected virtual void mapBindings()
		{
		}

		/// <summary>After the bindings: the views that came alive before this context register now.</summary>
		protected virtual void postBindings()
		{
			_ready = true;
			foreach (View view in PendingViews.ToArray())
			{
				if (view == null)
				{
					PendingViews.Remove(view);
					continue;
				}
				if (FindContext(view) == this)
					RegisterView(view);
			}
		}

		public virtual void Launch()
		{
		}

		public virtual void AddView(object view)
		{
		}

		public virtual void RemoveView(object view)
		{
		}

		public virtual void OnRemove()
		{
			LiveContexts.Remove(this);
			if (firstContext == this)
				firstContext = LiveContexts.Count > 0 ? LiveContexts[0] : null;
		}

		internal static void RegisterView(View view)
		{
			if (ViewContexts.ContainsKey(view))
				return;
			Context context = FindContext(view);
			if (context == null || !context._ready)
			{
				if (!PendingViews.Contains(view))
					PendingViews.Add(view);
				return;
			}
			PendingViews.Remove(view);
			ViewContexts[view] = context;
			view.registeredWithContext = true;
			context.AddView(view);
		}

		internal static void UnregisterView(View view)
		{
			PendingViews.Remove(view);
			Context context;
			if (!ViewContexts.TryGetValue(view, out context))
				return;
			ViewContexts.Remove(view);
			view.registeredWithContext = false;
			context.RemoveView(view);
		}

		private static Context FindContext(View view)
		{
			for (Transform t = view.transform; t != null; t = t.parent)
			{
				var cv = t.GetComponent<ContextView>();
				if (cv != null)
				{
					var context = cv.context as Context;
					if (context != null && LiveContexts.Contains(context))
						return context;
				}
			}
			return firstContext as Context;
		}
	}
}
