/*
 * Wraps one CustomFlowPathBean in a public field under the UpdateCustomFlowPath type, set by the
 * single constructor.
 */
using UnityEngine;

public class UpdateCustomFlowPathEvent : BaseEvent
{
    public enum Type
    {
        UpdateCustomFlowPath
    }
    public CustomFlowPathBean CustomFlowPathBean;

    public UpdateCustomFlowPathEvent(System.Enum type, CustomFlowPathBean customFlowPathBean) : base(type)
    {
        this.CustomFlowPathBean = customFlowPathBean;
    }
}
