/*
 * An exception for signal errors, tagged with a SignalExceptionType that callers can inspect.
 */
using System;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    public class SignalException : Exception
    {
        public SignalException()
		{
		}

		public SignalException(string message, SignalExceptionType exceptionType) : base(message)
		{
		    type = exceptionType;
		}

		public SignalExceptionType type { get; set; }
    }
}
