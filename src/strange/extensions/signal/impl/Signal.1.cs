// Stand-in for part of StrangeIoC (Signal with 1 type arguments), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Same rules as Signal&lt;T, U, V, W&gt;: the typed listeners run, then the base signal receives the
    /// arguments as an array.
    /// </summary>
    public class Signal<T> : BaseSignal
    {
        public event System.Action<T> Listener = delegate { };

        public Signal()
        {
        }

        public void AddListener(System.Action<T> callback)
        {
            Listener += callback;
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> {typeof(T)};
        }

        public void Dispatch(T type1)
        {
            Listener(type1);
            Dispatch(new object[] {type1});
        }
    }
}
