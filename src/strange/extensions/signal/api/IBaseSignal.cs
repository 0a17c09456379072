// Stand-in for part of StrangeIoC (IBaseSignal), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.api
{
	/// <summary>What every signal offers untyped: its argument types, and listeners that get the arguments as an array.</summary>
	public interface IBaseSignal
	{
		void Dispatch(object[] args);
		void AddListener(Action<IBaseSignal, object[]> callback);
		void RemoveListener(Action<IBaseSignal, object[]> callback);
		List<Type> GetTypes();
	}
}
