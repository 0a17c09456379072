/*
 * An exception for binder errors, tagged with a BinderExceptionType that callers can inspect.
 */
using System;
using strange.framework.api;

namespace strange.framework.impl
{
    public class BinderException : Exception
    {
        public BinderException()
		{
		}

		public BinderException(string message, BinderExceptionType exceptionType) : base(message)
		{
		    type = exceptionType;
		}

		public BinderExceptionType type { get; set; }
    }
}
