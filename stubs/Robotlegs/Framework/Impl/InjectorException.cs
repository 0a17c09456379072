// Stand-in for Robotlegs' injector errors (the plug-in can't be had here).
using System;

namespace Robotlegs.Bender.Framework.Impl
{
	/// <summary>Thrown when a requested type has no mapping or cannot be built.</summary>
	public class InjectorException : Exception
	{
		public InjectorException(string message) : base(message)
		{
		}

		public InjectorException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
