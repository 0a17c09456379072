using System;
using UnityEngine;
using strange.extensions.command.impl;
using Object = System.Object;

/// <summary>
/// Event that carries only its type: Undo or Redo, raised after a keyboard shortcut.
/// </summary>
public class ShortcutsEvent : BaseEvent
{
    public enum Type
    {
        Undo,
        Redo,
    }

    public ShortcutsEvent(Enum type) : base(type)
    {

    }
}
