/*
 * Carries a SunHousePlaneBean and a Material together; the constructor stores both and passes the
 * enum type up to BaseEvent.
 */
using UnityEngine;

public class ChangeCCModelMatEvent : BaseEvent{

    public SunHousePlaneBean SunHousePlaneBean;

    public Material Material;

    public enum Type
    {
        ChangeCCModelMat,
    }
    public ChangeCCModelMatEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean, Material mat) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
        this.Material = mat;
    }
}
