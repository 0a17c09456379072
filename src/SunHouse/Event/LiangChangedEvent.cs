/*
 * Wraps one SunHouseLiangBean in a public field under the single LiangChanged type, set by the
 * constructor.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    public class LiangChangedEvent:BaseEvent
    {
        public enum Type
        {
            LiangChanged
        }
        public SunHouseLiangBean SunHouseLiangBean;
        public LiangChangedEvent(Enum type, SunHouseLiangBean sunHouseLiangBean) : base(type)
        {
            this.SunHouseLiangBean = sunHouseLiangBean;
        }
    }

}
