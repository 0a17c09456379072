/*
 * Shows or hides the floating reference cross and its marker over a given point, and each axis
 * line can be turned off.
 */
using UnityEngine;
using Vectrosity;

public partial class CanvasView
{


    // 浮动定位
    public void ShowTip(Vector3 point,bool showPoint = true,bool showX = true,bool showZ = true)
    {
        _tipPoint.SetActive(showPoint);
        _tipLine.active =  true;
        var x = point.x;
        var z = point.z;
        // For point (3,0,4) on a 1920x1080 screen, the points are left (-1920,1,4), right
        // (1920,1,4), up (3,1,-1080) and bottom (3,1,1080).
        var leftP = new Vector3(-Screen.width, 0, z)+ Vector3.up;
        var rightP= new Vector3(+Screen.width, 0, z)+ Vector3.up;
        var uP= new Vector3(x, 0, -Screen.height)+ Vector3.up;
        var bP= new Vector3(x, 0, +Screen.height)+ Vector3.up;
        _tipLine.points3.Clear();
        if (showX)
        {
            _tipLine.points3.Add(leftP);
            _tipLine.points3.Add(rightP);
        }
        if (showZ)
        {
            _tipLine.points3.Add(uP);
            _tipLine.points3.Add(bP);
        }
        _tipLine.Draw3DAuto();
        _tipLine.rectTransform.parent = transform;
        // The marker sits one unit above the point, level with the lines.
        _tipPoint.transform.position = point+ Vector3.up;

    }

    public void HideTip()
    {
        _tipPoint.SetActive(false);
        _tipLine.active = false;
    }
}
