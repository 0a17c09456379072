/*
 * Event carrying a DownpipeBean under a Remove or Update kind passed to BaseEvent.
 */
using SunHouse.Bean;
using System;
using UnityEngine;

public class DownpipeAttributeEvent : BaseEvent
{
    public enum Type
    {
        Remove,
        Update
    }

    public DownpipeAttributeEvent(Enum type,DownpipeBean bean) : base(type)
    {
        Bean = bean;
    }
    public DownpipeBean Bean { get; set; }
}
