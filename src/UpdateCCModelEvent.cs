/*
 * Wraps one SunHousePlaneBean in a public field under the UpdateCCModel type, set by the
 * constructor.
 */
using UnityEngine;

public class UpdateCCModelEvent : BaseEvent {

    public SunHousePlaneBean SunHousePlaneBean;

    public enum Type
    {
        UpdateCCModel,

    }
    public UpdateCCModelEvent(System.Enum type, SunHousePlaneBean sunHousePlaneBean) : base(type)
    {
        this.SunHousePlaneBean = sunHousePlaneBean;
    }
}
