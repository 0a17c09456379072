// Stand-in for part of StrangeIoC (IBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.framework.api
{
	/// <summary>Keeps bindings by key and name.</summary>
	public interface IBinder
	{
		IBinding Bind<T>();
		IBinding Bind(object key);
		IBinding GetBinding<T>();
		IBinding GetBinding(object key, object name = null);
		void Unbind<T>();
		void Unbind(object key, object name = null);
	}
}
