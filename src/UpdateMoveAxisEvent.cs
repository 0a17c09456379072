/*
 * Event for MoveAxisMediator in two forms: the start/end constructor is used for UpdateMoveAxis
 * and the bool constructor for Visible.
 */
using UnityEngine;

public class UpdateMoveAxisEvent : BaseEvent {

    public Vector3 Start;
    public Vector3 End;
   
    public bool Visible;

    public bool EnableMove;

    /// <summary>
    /// EnableMove defaults to false, so moving stays off unless the caller passes true. Visible is
    /// left false by this form.
    /// </summary>
    public UpdateMoveAxisEvent(System.Enum type, Vector3 start, Vector3 end, bool enableMove = false) : base(type) {
        this.Start = start;
        this.End = end;
        this.EnableMove = enableMove;
    }
    

    public UpdateMoveAxisEvent(System.Enum type, bool v) : base(type) {
        this.Visible = v;
    }

    public enum Type {
        UpdateMoveAxis,
        Visible,

    }
}
