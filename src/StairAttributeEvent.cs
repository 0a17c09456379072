/*
 * Wraps a stair edit request around a StairsBean, exposed through a read-write property so a
 * handler can replace the target after creation.
 */
using UnityEngine;

public class StairAttributeEvent : BaseEvent
{
    public enum Type
    {
        Delete,
        SetMat,
    }
    private StairsBean stairBean;
    
    public StairAttributeEvent(System.Enum type,StairsBean stairBean) : base(type)
    {
        this.stairBean = stairBean;
    }

    public StairsBean StairBean
    {
        get
        {
            return stairBean;
        }
        set
        {
            stairBean = value;
        }
    }
}
