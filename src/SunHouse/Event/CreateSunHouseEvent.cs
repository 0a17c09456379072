/*
 * Wraps one SunHouseBean in a public field under the CreateSunHouse type, set by the single
 * constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SunHouse.Bean;

namespace SunHouse.Event
{
    public class CreateSunHouseEvent : BaseEvent
    {
        public enum Type
        {
            CreateSunHouse
        }
        public SunHouseBean SunHouseBean;
        public CreateSunHouseEvent(Enum type, SunHouseBean sunHouseBean) : base(type)
        {
            this.SunHouseBean = sunHouseBean;
        }

        

    }
}
