// Stand-in for Robotlegs' injection mapping (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Framework.API
{
	/// <summary>What a mapped type gives: one shared instance, a fixed value, or a fresh instance each time.</summary>
	public interface IInjectionMapping
	{
		void ToSingleton();
		void ToSingleton<T>();
		void ToSingleton(Type type);
		void ToValue(object value);
		void ToType<T>();
		void ToType(Type type);
	}
}
