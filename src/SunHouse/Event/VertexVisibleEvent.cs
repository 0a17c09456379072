/*
 * Carries a single bool Visible flag under the VertexVisible type, set by the constructor.
 */
using System;

namespace SunHouse.Event
{
    public class VertexVisibleEvent:BaseEvent
    {
        public enum Type
        {
            VertexVisible,
        }
        public bool Visible;

        public VertexVisibleEvent(Enum type,bool visible) : base(type)
        {
            this.Visible = visible;
        }
    }
}
