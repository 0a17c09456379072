/*
 * Holds a profile's two endpoint coordinates per axis (x1/x2, y1/y2, z1/z2), plus top and bottom
 * offsets that default to 0 when they are omitted.
 */
using UnityEngine;

public struct FrameProfileStruct
{
    public float x1, x2;
    public float y1, y2;
    public float z1, z2;
    public float topOffset,bottomOffset;   
    public FrameProfileStruct(float _x1, float _x2, float _y1, float _y2, float _z1,float _z2,float _topOffset = 0, float _bottomOffset = 0)
    {
        x1 = _x1;
        x2 = _x2;
        y1 = _y1;
        y2 = _y2;
        z1 = _z1;
        z2 = _z2;
        topOffset = _topOffset;
        bottomOffset = _bottomOffset;
    }
}
