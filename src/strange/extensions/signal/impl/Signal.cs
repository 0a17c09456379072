/*
 * A signal carrying four typed arguments, with persistent and one-shot listener lists. Dispatch
 * calls the persistent listeners first, then the one-shot ones, then empties the one-shot list. It
 * then passes the same values as an object array to the base Dispatch.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.impl
{
    public class Signal<T, U, V, W> : BaseSignal
    {
        /// <summary>
        /// Starting with an empty delegate means invoking the event never hits null when nothing
        /// has subscribed.
        /// </summary>
        public event System.Action<T, U, V, W> Listener = delegate{};

        /// <summary>
        ///  Once回调列表
        /// </summary>
        public event System.Action<T, U, V, W> OnceListener = delegate{};

        public Signal()
        {
        }

        public void AddListener(System.Action<T, U, V, W> callback)
        {
            Listener += callback;
        }
        
        /// <summary>
        /// Once回调只会触发一次
        /// </summary>
        /// <param name="callback"></param>
        public void AddOnce(System.Action<T, U,V,W> callback)
        {
            OnceListener += callback;
        }
        
        public void RemoveListener(System.Action<T, U, V, W> callback)
        {
            // Only persistent listeners are removed; a callback added with AddOnce stays until the
            // next dispatch.
            Listener -= callback;
        }

        public override List<Type> GetTypes()
        {
            // The types are listed in the same order as the Dispatch parameters.
            return new List<Type>{typeof(T),typeof(U), typeof(V), typeof(W)};
        }

        public void Dispatch(T type1, U type2, V type3, W type4)
        {
            Listener(type1, type2, type3, type4);
            OnceListener(type1, type2, type3, type4);
            // The one-shot list is reset after invocation, so those callbacks run for exactly one
            // dispatch.
            OnceListener = delegate { };
            
            object[] tempParams = {type1, type2, type3, type4};
            Dispatch(tempParams);
        }
    }
}
