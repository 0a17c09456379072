/*
 * Reparents a given line object under the canvas view's transform.
 */
using UnityEngine;

public partial class CanvasView
{
    public void AddLine(GameObject lineObj)
    {
        lineObj.transform.parent = transform;
    }
}
