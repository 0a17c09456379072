// Stand-in for UnityEngine.Events.UnityEventBase (the engine can't be had here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Keeps the runtime listeners of an event in the order they were added. Invoke walks a copy,
    /// so listeners added or removed while the event runs take effect on the next call. The listeners
    /// the inspector sets (a prefab file's) come first; Instantiate keeps them, aimed at the copy.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>The inspector's listeners: an object and the name of its public method (and, after a space, its argument).</summary>
        internal readonly List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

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
            List<Delegate> calls = new List<Delegate>();
            Type type = GetType().GetMethod("AddListener").GetParameters()[0].ParameterType;
            foreach (KeyValuePair<Object, string> call in persistentCalls)
            {
                if (call.Key == null) continue;
                string[] method = call.Value.Split(' ');
                if (method.Length == 1)
                {
                    calls.Add(Delegate.CreateDelegate(type, call.Key, call.Value));
                    continue;
                }
                // A method with the argument the inspector gives it (a button's call, which has no event argument).
                Object target = call.Key;
                System.Reflection.MethodInfo m = target.GetType().GetMethod(method[0]);
                object arg = Convert.ChangeType(method[1], m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                calls.Add(new UnityAction(() => m.Invoke(target, new[] { arg })));
            }
            calls.AddRange(listeners);
            return calls.ToArray();
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }
}
