/*
 * Wraps the creation of one design element as an undoable command. Execute asks the DesignCanvas
 * on VirtualCCHelper.RootGroup to add the stored BarParameter under id. Undo asks the same canvas
 * to remove the entry for that id.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class CreateCmd_Bar : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private BarParameter _paramterObj;

    public int cmdID = 101;

    public CreateCmd_Bar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // A parameter of any other type turns the as-cast into null, so Execute would pass null to
        // OnAdd.
        _paramterObj = paramterObj as BarParameter;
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
