/*
 * Event carrying a current position and the start point, typed as the Start, Move or End step of a
 * move.
 */
using UnityEngine;

public class MoveEvent : BaseEvent {

    public Vector3 Position;
    public Vector3 Start;

    public MoveEvent(System.Enum type, Vector3 ps, Vector3 start) : base(type) {
        Position = ps;
        Start = start;
    }

    public enum Type {
        Start,
        Move,
        End,
    }
}
