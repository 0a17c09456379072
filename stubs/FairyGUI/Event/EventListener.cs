// Stand-in for FairyGUI's EventListener (the FairyGUI plug-in isn't in the repository).
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    /// <summary>
    /// One event of one owner: the handlers added to it, run in the order they were added.
    /// </summary>
    public class EventListener
    {
        readonly EventDispatcher _owner;
        readonly string _type;
        readonly List<Delegate> _callbacks = new List<Delegate>();

        /// <summary>
        /// The owner's own reaction (a check button toggling, a list reporting a click on its item).
        /// It runs before the added handlers, and Clear/Set leave it in place.
        /// </summary>
        internal EventCallback1 ownCallback;

        internal EventListener(EventDispatcher owner, string type)
        {
            _owner = owner;
            _type = type;
        }

        public void Add(EventCallback1 callback)
        {
            if (callback != null)
                _callbacks.Add(callback);
        }

        public void Add(EventCallback0 callback)
        {
            if (callback != null)
                _callbacks.Add(callback);
        }

        public void Remove(EventCallback1 callback)
        {
            RemoveDelegate(callback);
        }

        public void Remove(EventCallback0 callback)
        {
            RemoveDelegate(callback);
        }

        void RemoveDelegate(Delegate callback)
        {
            if (callback == null)
                return;
            for (int i = _callbacks.Count - 1; i >= 0; i--)
            {
                if (_callbacks[i].Equals(callback))
                {
                    _callbacks.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>Replaces every handler with this one.</summary>
        public void Set(EventCallback1 callback)
        {
            _callbacks.Clear();
            Add(callback);
        }

        public void Set(EventCallback0 callback)
        {
            _callbacks.Clear();
            Add(callback);
        }

        public void Clear()
        {
            _callbacks.Clear();
        }

        public void Call()
        {
            Call(null);
        }

        /// <summary>
        /// Fires the event on the owner only: the handlers get a context whose sender is the owner
        /// and whose data is the given data. A click (onClick) counts as a touch on the owner while
        /// it runs, so Stage.touchTarget and GRoot.touchTarget name it.
        /// </summary>
        public void Call(object data)
        {
            EventContext context = NewContext(data);
            using (new Touch(_type == "onClick" ? _owner as GObject : null))
                Run(context);
        }

        EventContext NewContext(object data)
        {
            EventContext context = new EventContext();
            context.sender = _owner;
            context.type = _type;
            context.data = data;
            return context;
        }

        void Run(EventContext context)
        {
            if (ownCallback != null)
                ownCallback(context);
            // Handlers may add or remove handlers while they run; this call runs the ones present
            // when it started.
            Delegate[] callbacks = _callbacks.ToArray();
            foreach (Delegate callback in callbacks)
            {
                EventCallback1 callback1 = callback as EventCallback1;
                if (callback1 != null)
                    callback1(context);
                else
                    ((EventCallback0)callback)();
            }
        }

        /// <summary>Puts the pointer on an object for the length of a click.</summary>
        struct Touch : IDisposable
        {
            readonly bool _active;
            readonly DisplayObject _lastTarget;

            public Touch(GObject touched)
            {
                _active = touched != null;
                _lastTarget = null;
                if (_active)
                {
                    _lastTarget = Stage.inst.touchTarget;
                    Stage.inst.touchTarget = touched.displayObject;
                }
            }

            public void Dispose()
            {
                if (_active)
                    Stage.inst.touchTarget = _lastTarget;
            }
        }
    }
}
