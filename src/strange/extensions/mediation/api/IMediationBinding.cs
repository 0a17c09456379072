// Stand-in for part of StrangeIoC (IMediationBinding), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using strange.framework.api;

namespace strange.extensions.mediation.api
{
	/// <summary>A view class bound to the mediator classes made for each of its views.</summary>
	public interface IMediationBinding : IBinding
	{
		new IMediationBinding To<T>();
		new IMediationBinding To(object value);
	}
}
