// Stand-in for part of StrangeIoC (IInjectionBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;

namespace strange.extensions.injector.api
{
	/// <summary>The context's injection bindings and their injector.</summary>
	public interface IInjectionBinder
	{
		IInjector injector { get; }
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type key);
		IInjectionBinding GetBinding<T>(object name = null);
		IInjectionBinding GetBinding(Type key, object name = null);
		void Unbind<T>(object name = null);
		void Unbind(Type key, object name = null);
		T GetInstance<T>(object name = null);
		object GetInstance(Type key, object name = null);
	}
}
