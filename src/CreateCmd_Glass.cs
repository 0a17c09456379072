/*
 * Makes adding a GlassParameter element undoable. Execute hands the parameters and id to the
 * DesignCanvas on VirtualCCHelper.RootGroup via OnAdd, and Undo calls OnUndo with the id.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_Glass : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private GlassParameter _paramterObj;

    public int cmdID = 102;

    public CreateCmd_Glass(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as GlassParameter;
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
        // The output holds the [SerializeField] fields id and _paramterObj plus the public cmdID.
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
