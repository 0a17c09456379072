/*
 * Wraps one SunHouseVertexBean in a public field under the RemoveVertex type, set by the single
 * constructor.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 移除节点
    /// </summary>
    public class RemoveVertexEvent:BaseEvent
    {
        public enum Type
        {
            RemoveVertex
        }
        public SunHouseVertexBean SunHouseVertexBean;
        public RemoveVertexEvent(Enum type, SunHouseVertexBean sunHouseVertexBean) :base(type)
        {
            this.SunHouseVertexBean = sunHouseVertexBean;
        }
    }
}
