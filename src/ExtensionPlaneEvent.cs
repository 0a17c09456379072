/*
 * Pairs a SunHousePlaneBean with a float Length; the constructor's len argument is stored as
 * Length.
 */
using UnityEngine;


public class ExtensionPlaneEvent : BaseEvent {

    public enum Type
    {
        ExtensionPlane,
    }
    public SunHousePlaneBean SunHousePlaneBean;

    public float Length;
    public ExtensionPlaneEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean,float len) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
        this.Length = len;
    }
}
