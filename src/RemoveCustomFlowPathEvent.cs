/*
 * Wraps one CustomFlowPathBean under the RemoveCustomFlowPath type; the constructor stores it and
 * passes the type up.
 */
using UnityEngine;

public class RemoveCustomFlowPathEvent : BaseEvent
{
    public enum Type
    {
        RemoveCustomFlowPath
    }

    public CustomFlowPathBean CustomFlowPathBean;

    public RemoveCustomFlowPathEvent(System.Enum type, CustomFlowPathBean bean) : base(type)
    {
        this.CustomFlowPathBean = bean;
    }
}
