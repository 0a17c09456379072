/*
 * Wraps one SunHousePlaneBean in a public field under the RemovePlane type, set by the single
 * constructor.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 移除墙
    /// </summary>
    public class RemovePlaneEvent : BaseEvent
    {
        public enum Type
        {
            RemovePlane
        }

        public SunHousePlaneBean SunHousePlaneBean;

        public RemovePlaneEvent(Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
        }
    }
}
