// Stand-in for Robotlegs' IConfig (the plug-in can't be had here).
namespace Robotlegs.Bender.Framework.API
{
	/// <summary>A configuration class: the context injects into it, then calls Configure.</summary>
	public interface IConfig
	{
		void Configure();
	}
}
