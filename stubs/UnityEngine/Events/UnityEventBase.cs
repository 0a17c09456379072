// Stand-in for UnityEngine.Events.UnityEventBase (the engine can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps the runtime listeners of an event in the order they were added. Invoke walks a copy,
    /// so listeners added or removed while the event runs take effect on the next call.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call == null)
                throw new ArgumentNullException(nameof(call));
            listeners.Add(call);
        }

        /// <summary>Removes every registration of the same target and method, as Unity does.</summary>
        protected void RemoveCall(Delegate call)
        {
            if (call == null)
                return;
            listeners.RemoveAll(d => Equals(d.Target, call.Target) && d.Method == call.Method);
        }

        protected Delegate[] PrepareInvoke()
        {
            return listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }
}
