/*
 * Carries a bool flag and an optional callback; onExit defaults to null, so invoking OnExit needs
 * a null check.
 */
using UnityEngine;

internal class FullSceenEvent : BaseEvent{
    public enum Type
    {
        FullSceen,
    }

    public bool Full; // true:展开

    public System.Action OnExit;

    public FullSceenEvent(System.Enum type, bool full,System.Action onExit=null) : base(type)
    {
        Full = full;
        this.OnExit = onExit;
    }
}
