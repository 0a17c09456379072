/*
 * Wraps one SunHousePlaneBean in a public field under the CreatePlane type; the constructor stores
 * it and passes the type to BaseEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 创建面的事件
    /// </summary>
    public class CreatePlaneEvent : BaseEvent
    {
        public enum Type
        {
            CreatePlane
        }

        public SunHousePlaneBean SunHousePlaneBean;

        public CreatePlaneEvent(Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
        }
    }
}
