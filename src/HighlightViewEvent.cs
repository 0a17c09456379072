/*
 * Holds no data of its own; only the enum type reaches BaseEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HighlightViewEvent : BaseEvent {
    public HighlightViewEvent(Enum type) : base(type)
    {
    }
}
