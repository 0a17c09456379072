// Stand-in for part of StrangeIoC (SignalExceptionType), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
namespace strange.extensions.signal.api
{
	public enum SignalExceptionType
	{
		/// <summary>Two dispatch arguments of a signal bound to a command share a type, so they can't be injected by type.</summary>
		COMMAND_VALUE_CONFLICT,
		/// <summary>A signal bound to a command was dispatched with a null argument.</summary>
		COMMAND_NULL_INJECTION,
	}
}
