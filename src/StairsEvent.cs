/*
 * Stair event that pairs an action type with the StairsBean it concerns. Listeners compare that
 * bean with their own to decide whether to react.
 */
using SunHouse.Bean;
using System;
using strange.extensions.command.impl;
using Object = System.Object;

public class StairsEvent : BaseEvent
{
    public enum Type
    {
        Create,
        Update,
        Remove,
        Add2Root,
        ChangeMat,
        Flip
    }

    /// <summary>
    /// Public field, so the bean can be replaced after the event is constructed.
    /// </summary>
    public StairsBean StairsBean;

    public StairsEvent(Enum type, StairsBean stairsBean) : base(type)
    {
        StairsBean = stairsBean;
    }
}
