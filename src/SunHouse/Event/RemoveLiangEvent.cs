/*
 * Wraps one SunHouseLiangBean in a public field under the RemoveLiang type, set by the single
 * constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    /// <summary>
    /// 移除梁的事件
    /// </summary>
    public class RemoveLiangEvent:BaseEvent
    {
        public enum Type
        {
            RemoveLiang
        }

        public SunHouseLiangBean SunHouseLiangBean;

        public RemoveLiangEvent(Enum type,SunHouseLiangBean sunHouseLiangBean) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
        }
    }
}
