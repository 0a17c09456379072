/*
 * Makes adding a WallParameter element undoable. Execute hands the parameters and id to the root
 * DesignCanvas's OnAdd, and Undo hands the id to OnUndo.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_Wall : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private WallParameter _paramterObj;

    public int cmdID = 113;

    public CreateCmd_Wall(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as WallParameter;
    }


    public void Execute()
    {
        var design = VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>();

        design.OnAdd(_paramterObj, id);
    }

    public void Undo()
    {
        var design = VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>();
        design.OnUndo(id);
    }

    /// <summary>
    /// JsonUtility writes the public cmdID and the two [SerializeField] fields.
    /// </summary>
    public virtual string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }

    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return null;
    }
}
