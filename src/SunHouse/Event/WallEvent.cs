/*
 * Wraps one WallBean in a private field behind a read-write property; the constructor assigns
 * through that property.
 */
using SunHouse.Bean;
using System;

namespace SunHouse.Event
{
    public class WallEvent:BaseEvent
    {
        public enum Type
        {
            Create,
            Remove,
            Update,
            Add2Root,
        }
        private WallBean wallBean;
        public WallEvent(Enum type,WallBean wallBean) : base(type)
        {
            this.WallBean = wallBean;
        }

        public WallBean WallBean { get => wallBean; set => wallBean = value; }
    }
}
