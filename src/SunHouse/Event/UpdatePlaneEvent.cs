/*
 * Wraps one SunHousePlaneBean under one of nine Type values, from UpdatePlane to
 * ChangeSlantTexture; the bean is the only payload, with no separate texture or visibility value.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 更新厚度的事件
/// </summary>
namespace SunHouse.Event
{
    public class UpdatePlaneEvent : BaseEvent
    {
        public enum Type
        {
            UpdatePlane,
            ChangeCCModelAngelScale,
            ChangeWallTexture,
            ChangeLqwTexture,
            VisibleLqw,
            ChangeFloorTexture,
            ClearHuMianModel,
            VisibleSlant,
            ChangeSlantTexture
        }

        public SunHousePlaneBean SunHousePlaneBean;

        public UpdatePlaneEvent(Enum type,SunHousePlaneBean sunHousePlaneBean) : base(type)
        {
            this.SunHousePlaneBean = sunHousePlaneBean;
        }
    }

}
