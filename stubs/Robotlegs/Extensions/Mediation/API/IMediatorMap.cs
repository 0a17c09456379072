// Stand-in for Robotlegs' IMediatorMap (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Extensions.Mediation.API
{
	/// <summary>Maps view classes to the mediators created for each view of that class (or a subclass).</summary>
	public interface IMediatorMap
	{
		IMediatorMapper Map<T>();
		IMediatorMapper Map(Type viewType);
	}
}
