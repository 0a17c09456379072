// Stand-in for Robotlegs' IInjector (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Framework.API
{
	/// <summary>The dependency container: maps types to providers and fills [Inject] members.</summary>
	public interface IInjector
	{
		IInjectionMapping Map<T>();
		IInjectionMapping Map(Type type);
		T GetInstance<T>();
		object GetInstance(Type type);
		/// <summary>Builds an object of the type (mapped or not) and injects into it.</summary>
		object InstantiateUnmapped(Type type);
		void InjectInto(object target);
		/// <summary>A child container: its own mappings first, then the parent's.</summary>
		IInjector CreateChild();
	}
}
