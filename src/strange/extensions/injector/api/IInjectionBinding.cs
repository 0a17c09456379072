// Stand-in for part of StrangeIoC (IInjectionBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.framework.api;

namespace strange.extensions.injector.api
{
	/// <summary>A type bound to a class, a singleton or a value, under an optional name.</summary>
	public interface IInjectionBinding : IBinding
	{
		InjectionBindingType type { get; }
		new IInjectionBinding To<T>();
		/// <summary>A Type binds a class; any other object binds that value.</summary>
		new IInjectionBinding To(object value);
		new IInjectionBinding ToName(object name);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToValue(object value);
	}
}
