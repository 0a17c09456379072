/*
 * Makes adding a DoubleLeafParameter element undoable. Execute forwards the parameters and id to
 * OnAdd on the DesignCanvas attached to VirtualCCHelper.RootGroup, and Undo hands OnUndo that same
 * id.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_DoubleGlassLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private DoubleLeafParameter _paramterObj;

    /// <summary>
    /// The screen-leaf command takes the same DoubleLeafParameter type, so this value, 106, is what
    /// GetCmdID reports to tell the two apart.
    /// </summary>
    public int cmdID = 106;

    public CreateCmd_DoubleGlassLeaf(int _id, BaseParameter paramterObj)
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
