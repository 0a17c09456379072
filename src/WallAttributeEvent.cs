/*
 * Describes a wall edit with its WallBean, a Vector2 size and an outside flag; the four
 * constructors set different subsets, leaving size at (0,0) and isOutSide false when omitted.
 */
using SunHouse.Bean;
using UnityEngine;

public class WallAttributeEvent : BaseEvent
{
    public enum Type
    {
        ChangeSize,
        ChangePos,
        Delete,
    }

    private WallBean wallBean;

    public Vector2 size;

    public bool isOutSide;
    
    public WallAttributeEvent(System.Enum type, WallBean wallBean,Vector2 size,bool isOut) : base(type)
    {
        this.wallBean = wallBean;
        this.size = size;
        this.isOutSide = isOut;
    } 
    
    
    public WallAttributeEvent(System.Enum type, WallBean wallBean,Vector2 size) : base(type)
    {
        this.wallBean = wallBean;
        this.size = size;
    }
    
    public WallAttributeEvent(System.Enum type, WallBean wallBean,bool isOut) : base(type)
    {
        this.wallBean = wallBean;
        this.isOutSide = isOut;
    }

    public WallAttributeEvent(System.Enum type, WallBean wallBean) : base(type)
    {
        this.wallBean = wallBean;
    }

    /// <summary>
    /// Exposed read-only, unlike size and isOutSide, so the wall target cannot be changed once the
    /// event is built.
    /// </summary>
    public WallBean WallBean => wallBean;
    
    
}
