/*
 * Describes a vertex edit with its SunHouseVertexBean; only the three-argument constructor sets
 * Height, so an event built with the two-argument constructor leaves it at 0.
 */
using SunHouse.Bean;
using UnityEngine;

public class VertexAttributeEvent : BaseEvent
{
    public enum Type
    {
        ChangeHeight,
        Del
    }

    public float Height;
    public SunHouseVertexBean SunHouseVertexBean;


    public VertexAttributeEvent(System.Enum type, SunHouseVertexBean vertex, float h) : base(type)
    {
        this.SunHouseVertexBean = vertex;
        this.Height = h;
    }

    public VertexAttributeEvent(System.Enum type, SunHouseVertexBean vertex) : base(type)
    {
        this.SunHouseVertexBean = vertex;
    }
}
