/*
 * Wraps one CustomFlowPathBean in a public field; the constructor stores it and passes the enum
 * type to BaseEvent.
 */
using UnityEngine;

public class CreateCustomFlowPathEvent : BaseEvent
{
    public enum Type
    {
        CreateCustomFlowPath
    }

    public CustomFlowPathBean CustomFlowPathBean;

    public CreateCustomFlowPathEvent(System.Enum type, CustomFlowPathBean bean) : base(type)
    {
        this.CustomFlowPathBean = bean;
    }
}
