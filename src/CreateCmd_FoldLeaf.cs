/*
 * Makes adding a FoldLeafParameter element undoable. Execute and Undo each fetch the DesignCanvas
 * from VirtualCCHelper.RootGroup anew, calling OnAdd with parameters and id, or OnUndo with the
 * id.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_FoldLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private FoldLeafParameter _paramterObj;

    public int cmdID = 109;

    public CreateCmd_FoldLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as FoldLeafParameter;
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
    /// Create commands report no target, -1, and GetCCBase gives null, since no existing element is
    /// edited.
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
