/*
 * Carries a SunHouseVertexBean plus a direction vector and a length, all three set by the single
 * constructor in that order.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ExtensionVertexEvent : BaseEvent {

    public enum Type
    {
        ExtensionVertex,
    }

    public SunHouseVertexBean SunHouseVertexBean;

    public Vector3 Dir;

    public float Len;

    public ExtensionVertexEvent(Enum type, SunHouseVertexBean bean, Vector3 dir, float len) : base(type)
    {
        this.SunHouseVertexBean = bean;
        this.Dir = dir;
        this.Len = len;
    }
}
