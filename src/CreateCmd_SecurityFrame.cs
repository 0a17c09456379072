/*
 * Makes adding a SecurityParameter element undoable. Execute passes the stored parameters and id
 * to OnAdd on the DesignCanvas of VirtualCCHelper.RootGroup, and Undo passes the id to OnUndo.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_SecurityFrame : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private SecurityParameter _paramterObj;

    public int cmdID = 114;

    public CreateCmd_SecurityFrame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as SecurityParameter;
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

    public virtual string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }

    public virtual int GetCmdID()
    {
        return cmdID;
    }
    /// <summary>
    /// Create commands report -1 here and null from GetCCBase, as no existing element is targeted.
    /// </summary>
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return null;
    }
}
