/*
 * House-level event whose constructors set at most one of a bool, a float height or a
 * SunHouseBean, while the rest keep their defaults.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;
public class SunHouseEvent : BaseEvent{
    public enum Type
    {
        Init,
        Store,
        Remove,
        Visible4Report,
        ExportObj

    }

    public SunHouseBean SunHouseBean;

    public float Height;
    public bool Activity;//创建房子是否完成

    public SunHouseEvent(Enum type) : base(type)
    {
        
    }

    public SunHouseEvent(Enum type,bool activity) : base(type)
    {
        this.Activity = activity;
    }

    /// <summary>
    /// An integer literal converts to float, so new SunHouseEvent(type, 3) lands here and sets
    /// Height to 3.
    /// </summary>
    public SunHouseEvent(Enum type,float height) : base(type)
    {
        this.Height = height;
    }
    public SunHouseEvent(Enum type, SunHouseBean sunHouseBean) : base(type)
    {
        this.SunHouseBean = sunHouseBean;
    }
}
