/*
 * Wraps one SunHouseVertexBean in a public field under the UpdateVertex type; the constructor
 * stores it and passes the type up.
 */
using SunHouse.Bean;
using System;
using UnityEngine.UI;

/// <summary>
/// 更新节点的事件
/// </summary>
public class UpdateVertexEvent:BaseEvent
{
    public enum Type
    {
        UpdateVertex,
    }
    public SunHouseVertexBean SunHouseVertexBean;
    public UpdateVertexEvent(Enum type, SunHouseVertexBean sunHouseVertexBean) :base(type)
    {
        this.SunHouseVertexBean = sunHouseVertexBean;
    }
}
