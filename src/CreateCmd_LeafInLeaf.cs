/*
 * Makes adding a LeafParameter element undoable. Execute forwards the parameters and id to OnAdd
 * on the DesignCanvas of VirtualCCHelper.RootGroup, and Undo forwards the id to OnUndo.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_LeafInLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private LeafParameter _paramterObj;

    /// <summary>
    /// The glass-leaf command shares LeafParameter, so 110 versus 104 is what GetCmdID uses to keep
    /// them apart.
    /// </summary>
    public int cmdID = 110;

    public CreateCmd_LeafInLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as LeafParameter;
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
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return null;
    }
}
