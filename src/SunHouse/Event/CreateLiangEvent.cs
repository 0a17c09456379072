/*
 * Wraps one SunHouseLiangBean in a public field under the CreateLiang type; the constructor stores
 * it and passes the type to BaseEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 创建梁的事件
    /// </summary>
    public class CreateLiangEvent : BaseEvent
    {
        public enum Type
        {
            CreateLiang
        }
        public SunHouseLiangBean SunHouseLiangBean;
        public CreateLiangEvent(Enum type,SunHouseLiangBean sunHouseLiangBean) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
        }
    }
    
}
