/*
 * Wraps one SunHouseVertexBean in a public field under the CreateVertex type; the constructor
 * stores it and passes the type to BaseEvent.
 */
using SunHouse.Bean;
using System;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 创建节点的事件
    /// </summary>
    public class CreateVertexEvent : BaseEvent
    {
        public enum Type
        {
            CreateVertex
        }
        public SunHouseVertexBean SunHouseVertexBean;
        public CreateVertexEvent(Enum type, SunHouseVertexBean sunHouseVertexBean) : base(type)
        {
            this.SunHouseVertexBean = sunHouseVertexBean;
        }
    }
}
