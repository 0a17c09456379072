/*
 * Applies or reverts an edit to a CornerBarGroup as an undoable command. Execute copies P1MM, P2MM
 * and Angle from the parameter's CurrentData onto the group, and Undo copies them from PreData;
 * each then calls ReCal. Before writing, both look the group up in VirtualCCHelper.ReleationMap by
 * TargetID when the cached reference is unset or detached.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_CornerBarGroup : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UICornerBarGroupParameter _paramterObj;
    public int cmdID = 517;
    public UpdateCmd_CornerBarGroup(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The as cast leaves the field null when a different parameter type is passed, and every
        // later method dereferences it.
        _paramterObj = paramterObj as UICornerBarGroupParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_CornerBarGroup)
        {
            var target = _paramterObj;
            if (target.TargetCornerBarGroup == null)
                target.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[target.TargetID] as CornerBarGroup;

            // A cached group whose AttachObject has become null is swapped for the map's current
            // entry for TargetID before any value is written.
            if (target.TargetCornerBarGroup.AttachObject == null)
                target.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[target.TargetID] as CornerBarGroup;
            target.TargetCornerBarGroup.P1MM = target.CurrentData.P1MM;
            target.TargetCornerBarGroup.P2MM = target.CurrentData.P2MM;
            target.TargetCornerBarGroup.CornerAngle = target.CurrentData.Angle;

            // ReCal runs only after all three values are set, so it works from the complete new
            // state rather than a partly updated one.
            target.TargetCornerBarGroup.ReCal();
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_CornerBarGroup)
        {
            var target = _paramterObj;
            if (target.TargetCornerBarGroup == null)
                target.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[target.TargetID] as CornerBarGroup;

            if (target.TargetCornerBarGroup.AttachObject == null)
                target.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[target.TargetID] as CornerBarGroup;
            target.TargetCornerBarGroup.P1MM = target.PreData.P1MM;
            target.TargetCornerBarGroup.P2MM = target.PreData.P2MM;
            target.TargetCornerBarGroup.CornerAngle = target.PreData.Angle;
            target.TargetCornerBarGroup.ReCal();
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
        return _paramterObj.TargetCornerBarGroup;
    }
}
