/*
 * Environment event whose three constructors each fill one payload: an EnvironmentBean, a
 * GameObject, or an offset vector. Every other field keeps its default unless set afterwards.
 */
using UnityEngine;

public class EnvironmentEvent : BaseEvent
{
    public enum Type
    {
        UpdateEnv,
        Create,
        Update,
        Remove,
        Add2HouseRoot,
        ShowDirect
    }

    /// <summary>
    /// No constructor sets ID, Scale or Rotation, so unless assigned later they stay null, 0 and
    /// Vector3.zero.
    /// </summary>
    public string ID;

    public Vector3 Offset;

    public float Scale;

    public Vector3 Rotation;


    private GameObject obj;

    private EnvironmentBean environmentBean;

    public EnvironmentEvent(System.Enum type, EnvironmentBean environmentBean) : base(type)
    {
        this.environmentBean = environmentBean;
    }

    public EnvironmentEvent(System.Enum type, GameObject obj) : base(type)
    {
        this.obj = obj;
    }

    public EnvironmentEvent(System.Enum type, Vector3 offset) : base(type)
    {
        Offset = offset;
    }

    /// <summary>
    /// Obj and EnvironmentBean are plain read-write wrappers over the private fields above.
    /// </summary>
    public GameObject Obj
    {
        get
        {
            return obj;
        }

        set
        {
            obj = value;
        }
    }

    public EnvironmentBean EnvironmentBean
    {
        get
        {
            return environmentBean;
        }

        set
        {
            environmentBean = value;
        }
    }
}
