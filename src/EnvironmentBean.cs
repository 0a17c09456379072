/*
 * Stores the placement of an environment asset: ID, offset, uniform scale and rotation. The
 * defaults are the "Ground" asset, dropped 0.01 below zero to sit just under the house, at unit
 * scale.
 */
using UnityEngine;

public class EnvironmentBean
{
    public string ID;
    public Vector3 Offset;
    public float Scale;
    public Vector3 Rotation;

    public EnvironmentBean()
    {
        ID = "Ground";
        Offset = new Vector3(0, -0.01f, 0);
        Scale = 1f;
        Rotation = Vector3.zero;
    }

    public EnvironmentBean(EnvironmentBean environmentBean)
    {
        this.ID = environmentBean.ID;
        this.Offset = environmentBean.Offset;
        this.Scale = environmentBean.Scale;
        this.Rotation = environmentBean.Rotation;
    }

    public EnvironmentBean(string id, Vector3 offset, float scale, Vector3 rotation)
    {
        this.ID = id;
        this.Offset = offset;
        this.Scale = scale;
        this.Rotation = rotation;
    }
}
