// Stand-in for part of StrangeIoC (InjectionBindingType), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.injector.api
{
	public enum InjectionBindingType
	{
		/// <summary>A new instance for each request.</summary>
		DEFAULT,
		/// <summary>One instance, made at the first request.</summary>
		SINGLETON,
		/// <summary>The bound value itself.</summary>
		VALUE,
	}
}
