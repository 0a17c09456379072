/*
 * Makes adding a FrameParameter element undoable. Execute calls OnAdd on the root DesignCanvas
 * with the parameters and id, and Undo calls OnUndo with that same id, so the id must stay
 * unchanged between the two.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_Frame : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private FrameParameter _paramterObj;

    public int cmdID = 100;

    public CreateCmd_Frame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as FrameParameter;
    }


    public void Execute()
    {
        var design = VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>();

        design.OnAdd(_paramterObj, id);
    }

    public void Undo()
    {
        // The canvas is looked up on each call rather than cached in the command.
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
