/*
 * Holds up to four related bars, one per side. BarAncillaryGroup counts as vertical when an up or
 * down bar is set and as horizontal when a left or right bar is set, and both can be true at once.
 */
using Assets.Scripts.Comm;
using UnityEngine;

/// <summary>
/// 空间中横梁 杆件 组
/// </summary>
public class BarAncillaryGroup
{
    public Bar LeftBar;
    public Bar RightBar;
    public Bar UpBar;
    public Bar DownBar;

    public BarAncillaryGroup(Bar _left, Bar _right, Bar _up, Bar _down)
    {
        LeftBar = _left;
        RightBar = _right;
        UpBar = _up;
        DownBar = _down;
    }

    internal bool IsVertical()
    {
        if (UpBar != null || DownBar != null)
            return true;
        else
            return false;
    }

    internal bool IsHorizontal()
    {
        if (LeftBar != null || RightBar != null)
            return true;
        else
            return false;
    }
}

public class BarAncillaryData : MonoBehaviour
{
    public Bar LeftBar;
    public Bar RightBar;
    public Bar TopBar;
    public Bar DownBar;

}
