/*
 * Wraps one SunHouseVertexBean in a public field under the single VertexChanged type, set by the
 * constructor.
 */
using SunHouse.Bean;
using System;
using UnityEngine.UI;

namespace SunHouse.Event
{
    public class VertexChangedEvent:BaseEvent
    {
        public enum Type
        {
            VertexChanged,
        }
        public SunHouseVertexBean SunHouseVertexBean;

        public VertexChangedEvent(Enum type, SunHouseVertexBean sunHouseVertexBean) : base(type)
        {
            this.SunHouseVertexBean = sunHouseVertexBean;
        }
    }
}
