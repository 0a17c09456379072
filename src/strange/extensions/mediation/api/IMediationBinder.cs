// Stand-in for part of StrangeIoC (IMediationBinder), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.mediation.api
{
	/// <summary>Binds view classes to mediators and makes or removes them as views come and go.</summary>
	public interface IMediationBinder
	{
		IMediationBinding Bind<T>();
		IMediationBinding GetBinding<T>();
		void Unbind<T>();
		void Trigger(MediationEvent evt, IView view);
	}
}
