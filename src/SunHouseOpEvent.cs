/*
 * Events for the op tools. ActivityOpEvent switches the active op or clears it, and can carry a
 * polygon and a flow-path type. CreateSunHouseOpEvent triggers creation of the op view, and
 * SunHouseOpEvent carries an op for ExitOp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 创建和退出自定义事件
/// </summary>
public class ActivityOpEvent : BaseEvent
{
    public enum Type
    {
        ActivityOp,
        ActivityNothing,
    }
    public SunHouseOp SunHouseOp;
    public List<Vector3> Polygon;
    public CustomFlowPathBean.Type CustomFlowPathType; 

    public ActivityOpEvent(Enum type, SunHouseOp op) : base(type)
    {
        this.SunHouseOp = op;
    }

    /// <summary>
    /// The polygon and flow-path type are read by the mediator only when the op is
    /// OpCreateCustomFlowPath.
    /// </summary>
    public ActivityOpEvent(Enum type, SunHouseOp op, List<Vector3> polygon, CustomFlowPathBean.Type customFlowPathType) : base(type)
    {
        this.SunHouseOp = op;
        this.Polygon = polygon;
        this.CustomFlowPathType = customFlowPathType;
    }

    /// <summary>
    /// Used where no op is needed, e.g. ActivityNothing; all fields keep their defaults.
    /// </summary>
    public ActivityOpEvent(Enum type) : base(type)
    {
    }
}


public class CreateSunHouseOpEvent : BaseEvent
{
    public enum Type
    {
        CreateSunHouseOp
    }
    public CreateSunHouseOpEvent(Enum type) : base(type)
    {
    }
}

public class SunHouseOpEvent : BaseEvent
{
    public enum Type
    {
        ExitOp
    }
    public SunHouseOp SunHouseOp;

    public SunHouseOpEvent(Enum type, SunHouseOp op) : base(type)
    {
        this.SunHouseOp = op;
    }
}
