// Stand-in for part of StrangeIoC (InjectionException), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
	public class InjectionException : Exception
	{
		public InjectionException(string message, InjectionExceptionType exceptionType) : base(message)
		{
			type = exceptionType;
		}

		public InjectionException(string message, InjectionExceptionType exceptionType, Exception inner) : base(message, inner)
		{
			type = exceptionType;
		}

		public InjectionExceptionType type { get; set; }
	}
}
