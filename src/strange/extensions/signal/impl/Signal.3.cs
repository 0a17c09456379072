// Stand-in for part of StrangeIoC (Signal with 3 type arguments), which src/strange only partly holds; compiled into Assembly-CSharp beside the present pieces.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Same rules as Signal&lt;T, U, V, W&gt;: regular listeners run before once listeners, once listeners fire for
    /// one dispatch only, then the base signal receives the arguments as an array.
    /// </summary>
    public class Signal<T, U, V> : BaseSignal
    {
        public event System.Action<T, U, V> Listener = delegate { };

        /// <summary>
        ///  Once回调列表
        /// </summary>
        public event System.Action<T, U, V> OnceListener = delegate { };

        public Signal()
        {
        }

        public void AddListener(System.Action<T, U, V> callback)
        {
            Listener += callback;
        }

        /// <summary>
        /// Once回调只会触发一次
        /// </summary>
        public void AddOnce(System.Action<T, U, V> callback)
        {
            OnceListener += callback;
        }

        public void RemoveListener(System.Action<T, U, V> callback)
        {
            Listener -= callback;
            OnceListener -= callback;
        }

        public void RemoveAllListeners()
        {
            Listener = delegate { };
            OnceListener = delegate { };
        }

        public override List<Type> GetTypes()
        {
            return new List<Type> {typeof(T), typeof(U), typeof(V)};
        }

        public void Dispatch(T type1, U type2, V type3)
        {
            Listener(type1, type2, type3);
            OnceListener(type1, type2, type3);
            OnceListener = delegate { };
            Dispatch(new object[] {type1, type2, type3});
        }
    }
}
