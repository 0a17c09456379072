// Stand-in for Robotlegs' IContext (the plug-in can't be had here).

namespace Robotlegs.Bender.Framework.API
{
	/// <summary>The application context: extensions, configs and the injector they share.</summary>
	public interface IContext
	{
		IInjector injector { get; }
		bool Initialized { get; }
		IContext Install<T>() where T : IBundle, new();
		IContext Install(IBundle bundle);
		/// <summary>Queues a config class; it is built, injected and configured at Initialize (at once if already initialized).</summary>
		IContext Configure<T>() where T : class;
		/// <summary>Hands an object to the context: an IConfig is queued like Configure&lt;T&gt;, other objects go to the handlers the extensions registered.</summary>
		IContext Configure(object config);
		void Initialize();
	}
}
