// Stand-in for Robotlegs' Unity view notifier (the plug-in can't be had here).
using System.Collections.Generic;
using Robotlegs.Bender.Framework.Impl;
using UnityEngine;

namespace Robotlegs.Bender.Platforms.Unity.Extensions.Mediation.Impl
{
	/// <summary>
	/// Takes views as they come alive to their context: the single context when UnitySingleContextBundle set one,
	/// otherwise the context whose context view is the view's nearest ancestor. A view whose context is missing or
	/// not yet initialized waits until that context initializes.
	/// </summary>
	internal static class ViewRegistry
	{
		private static readonly List<Context> Contexts = new List<Context>();
		private static readonly List<EventView> Pending = new List<EventView>();
		private static readonly Dictionary<EventView, Context> Registered = new Dictionary<EventView, Context>(ReferenceEqualityComparer.Instance);

		internal static Context SingleContext { get; set; }

		internal static void AddContext(Context context)
		{
			if (!Contexts.Contains(context))
				Contexts.Add(context);
		}

		internal static void Register(EventView view)
		{
			if (Registered.ContainsKey(view))
				return;
			Context context = FindContext(view);
			if (context == null || !context.Initialized)
			{
				if (!Pending.Contains(view))
					Pending.Add(view);
				return;
			}
			Pending.Remove(view);
			Registered[view] = context;
			context.AddView(view);
		}

		internal static void Unregister(EventView view)
		{
			Pending.Remove(view);
			Context context;
			if (Registered.TryGetValue(view, out context))
			{
				Registered.Remove(view);
				context.RemoveView(view);
			}
		}

		/// <summary>Called when a context has initialized: the views waiting for it register.</summary>
		internal static void ContextReady(Context context)
		{
			foreach (EventView view in Pending.ToArray())
			{
				// a view destroyed while waiting is dropped
				if (view == null)
				{
					Pending.Remove(view);
					continue;
				}
				if (FindContext(view) == context)
					Register(view);
			}
		}

		private static Context FindContext(EventView view)
		{
			if (SingleContext != null)
				return SingleContext;
			for (Transform t = view.transform; t != null; t = t.parent)
			{
				foreach (Context context in Contexts)
				{
					if (context.ContextViewTransform == t)
						return context;
				}
			}
			return null;
		}
	}
}
