/*
 * Applies or reverts a change to a Glass's circle and rectangle hole lists as an undoable command.
 * Execute assigns the parameter's CircleHoleList and RectHoleList, and Undo assigns
 * PreCircleHoleList and PreRectHoleList. Each does this after looking the glass up in
 * VirtualCCHelper.ReleationMap by TargetID when it is unset or detached. Around the swap, the
 * DesignCanvas on VirtualCCHelper.RootGroup clears this parameter's hole variables, the glass
 * recalculates, and the variables are added back.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_Glass : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIGlassParameter _paramterObj;
    public int cmdID = 520;
    public UpdateCmd_Glass(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIGlassParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Glass)
        {
            var target = _paramterObj;
            if (target.Glass == null)
                target.Glass = VirtualCCHelper.ReleationMap[target.TargetID] as Glass;

            if (target.Glass.AttachObject == null)
                target.Glass = VirtualCCHelper.ReleationMap[target.TargetID] as Glass;
            // Hole variables are cleared before the lists are replaced, so the clear happens while
            // the glass still holds its old lists.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanGlassHoleVariable(target);
            target.Glass.CircleHoleList = target.CircleHoleList;
            target.Glass.RectHoleList = target.RectHoleList;
            target.Glass.ReCal();
            // AddGlassHoleVariable runs only after ReCal has worked from the new lists.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddGlassHoleVariable(target);
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Glass)
        {
            var target = _paramterObj;
            if (target.Glass == null)
                target.Glass = VirtualCCHelper.ReleationMap[target.TargetID] as Glass;

            if (target.Glass.AttachObject == null)
                target.Glass = VirtualCCHelper.ReleationMap[target.TargetID] as Glass;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanGlassHoleVariable(target);
            // Undo gives the glass back the hole lists it had before the edit.
            target.Glass.CircleHoleList = target.PreCircleHoleList;
            target.Glass.RectHoleList = target.PreRectHoleList;
            target.Glass.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddGlassHoleVariable(target);
        }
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
        return _paramterObj.TargetID;
    }
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.Glass;
    }
}
