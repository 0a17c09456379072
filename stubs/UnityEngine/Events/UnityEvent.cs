// Stand-in for UnityEngine.Events.UnityEvent and UnityEvent<T0> (the engine can't be had here).
using System;

namespace UnityEngine.Events
{
    /// <summary>An event without arguments; Invoke runs the listeners in the order they were added.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction call)
        {
            RemoveCall(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in PrepareInvoke())
                ((UnityAction)d)();
        }
    }

    /// <summary>An event with one argument; Invoke runs the listeners in the order they were added.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in PrepareInvoke())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
