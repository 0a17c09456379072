// Stand-in for Robotlegs' injection mapping (the plug-in can't be had here).

namespace Robotlegs.Bender.Framework.API
{
	/// <summary>What a mapped type gives: one shared instance, a fixed value, or a fresh instance each time.</summary>
	public interface IInjectionMapping
	{
		void ToSingleton<T>();
		void ToValue(object value);
	}
}
