/*
 * Event carrying the MoveAxisBean that CreateMoveAxisCommand builds an axis from.
 */
using UnityEngine;

public class CreateMoveAxisEvent : BaseEvent {

    public MoveAxisBean MoveAxisBean;

    public CreateMoveAxisEvent(System.Enum type, MoveAxisBean moveAxisBean) : base(type) {
        MoveAxisBean = moveAxisBean;
    }

    public enum Type {
        CreateMoveAxis,
    }
}
