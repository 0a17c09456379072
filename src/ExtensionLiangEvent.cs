/*
 * Carries a SunHouseLiangBean with a length and, in one overload, a direction vector.
 */
using SunHouse.Bean;
using System;
using UnityEngine;
using UnityEngine.UI;
public class ExtensionLiangEvent : BaseEvent {
    public enum Type
    {
        ExtensionLiang,
        ExtentEnd
    }

    public SunHouseLiangBean SunHouseLiangBean;

    public float Len;

    public Vector3 Dir;
    
    public ExtensionLiangEvent(Enum type, SunHouseLiangBean sunHouseLiangBean, Vector3 dir, float len ) : base(type)
    {
        this.Dir = dir;
        this.Len = len;
        this.SunHouseLiangBean = sunHouseLiangBean;
    }

    /// <summary>
    /// This overload leaves Dir at Vector3.zero, and its argument order differs, with len directly
    /// after the bean.
    /// </summary>
    public ExtensionLiangEvent(Enum type, SunHouseLiangBean sunHouseLiangBean, float len) : base(type)
    {
        this.Len = len;
        this.SunHouseLiangBean = sunHouseLiangBean;
    }
}
