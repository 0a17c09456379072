/*
 * Makes adding a DoubleLeafParameter element undoable. Execute calls OnAdd on the root
 * DesignCanvas with the parameters and id, and Undo calls OnUndo with the id.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_DoubleScreenLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private DoubleLeafParameter _paramterObj;

    /// <summary>
    /// The glass-leaf command shares this parameter type, so its cmdID of 106 versus 107 here
    /// separates the two in GetCmdID and in saved JSON.
    /// </summary>
    public int cmdID = 107;

    public CreateCmd_DoubleScreenLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as DoubleLeafParameter;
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
