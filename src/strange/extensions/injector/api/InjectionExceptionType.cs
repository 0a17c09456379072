// Stand-in for part of StrangeIoC (InjectionExceptionType), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.injector.api
{
	public enum InjectionExceptionType
	{
		/// <summary>Nothing is bound for the type (and name) asked for.</summary>
		NULL_BINDING,
		/// <summary>The bound class can't be built.</summary>
		NOT_INSTANTIABLE,
		/// <summary>An injected property has no setter.</summary>
		NO_SETTER,
	}
}
