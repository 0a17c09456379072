/*
 * Event that carries a BaseView together with one of the START, SHOW, HIDE or CLOSE type values.
 */
using System;

namespace Assets.Scripts.App.Core.Event
{
    class ViewLifecycleEvent : BaseEvent
    {
        public enum Type
        {
            START, SHOW, HIDE, CLOSE
        }

        public BaseView View;

        public ViewLifecycleEvent(Enum type, BaseView v) : base(type)
        {
            this.View = v;
        }
    }
}
