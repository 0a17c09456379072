/*
 * Shape and placement of one move axis: the head and shaft scales used for the CSG brushes, the
 * start and end points, and whether moving is enabled.
 */
using UnityEngine;

public class MoveAxisBean {
    public Vector3 TopScale;
    public Vector3 BtmScale;

    public Vector3 Start;
    public Vector3 End;

    public bool EnableMove;

    /// <summary>
    /// The defaults give a thin shaft one unit tall, running from the origin straight up.
    /// </summary>
    public MoveAxisBean() {
        TopScale = new Vector3(0.3f, 0.5f, 0.3f);
        BtmScale = new Vector3(0.02f, 1f, 0.02f);
        Start = Vector3.zero;
        End = Vector3.up;
    }

}
