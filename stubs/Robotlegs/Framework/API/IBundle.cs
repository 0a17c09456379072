// Stand-in for Robotlegs' IBundle (the plug-in can't be had here).
namespace Robotlegs.Bender.Framework.API
{
	/// <summary>A set of extensions a context installs.</summary>
	public interface IBundle
	{
		void Extend(IContext context);
	}
}
