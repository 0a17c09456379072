using CallaRen.Core;
using System;
using UnityEngine;
using Assets.UserSolution.Model.ValueObject;
using Assets.Scripts.Render;
using CallaRen.Extensions;
using strange.extensions.command.impl;
using Assets.UserSolution.Controller.Controller.Shape;
using Object = System.Object;

/// <summary>
/// Raised after an undo or redo has already been applied by UndoRedoManager.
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
