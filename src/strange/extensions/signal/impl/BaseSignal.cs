// Stand-in for part of StrangeIoC (BaseSignal, the base of the present Signal<T,U,V,W>), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// The untyped side of every signal: the typed Dispatch of a subclass ends here with its arguments as an array,
    /// and the listeners added here (the signal command binder's among them) receive them.
    /// </summary>
    public class BaseSignal : IBaseSignal
    {
        public event Action<IBaseSignal, object[]> BaseListener = delegate { };

        public void Dispatch(object[] args)
        {
            BaseListener(this, args);
        }

        /// <summary>
        /// The types of the dispatch arguments, in order.
        /// </summary>
        public virtual List<Type> GetTypes()
        {
            return new List<Type>();
        }

        public void AddListener(Action<IBaseSignal, object[]> callback)
        {
            BaseListener -= callback;
            BaseListener += callback;
        }

        public void RemoveListener(Action<IBaseSignal, object[]> callback)
        {
            BaseListener -= callback;
        }
    }
}
