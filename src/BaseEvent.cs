/*
 * Robotlegs event base whose only job is passing an enum type to Event.
 */
using System;
using Robotlegs.Bender.Extensions.EventManagement.Impl;

public class BaseEvent : Event
{

    public BaseEvent(Enum type) : base(type)
    {

    }

}
