/*
 * Applies or reverts an edit to a FrameTF's P1MM, P2MM, Width1MM and DivideCount as an undoable
 * command. Execute moves the frame to CurrentData and Undo moves it to PreData, each after looking
 * the frame up in VirtualCCHelper.ReleationMap by TargetID when it is unset or detached. P1MMPre
 * and P2MMPre receive the values being left. ReCal runs between CleanFrameTFVariable and
 * AddFrameTFVariable on the DesignCanvas found on VirtualCCHelper.RootGroup.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_FrameTF : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIFrameTFParameter _paramterObj;
    public int cmdID = 521;
    public UpdateCmd_FrameTF(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameTFParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_FrameTF)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameTF;

            // A cached frame whose AttachObject is null is replaced by the map's current entry.
            // The as cast yields null if that entry is not a FrameTF.
            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameTF;
            // Only P1MM and P2MM get Pre copies; Width1MM and DivideCount are simply overwritten.
            // Undo swaps the roles, so after Execute then Undo, P1MMPre holds CurrentData.P1MM.
            target.Frame.P1MMPre = target.PreData.P1MM;
            target.Frame.P2MMPre = target.PreData.P2MM;
            target.Frame.P1MM = target.CurrentData.P1MM;
            target.Frame.P2MM = target.CurrentData.P2MM;
            target.Frame.Width1MM = target.CurrentData.Width1MM;
            target.Frame.DivideCount = target.CurrentData.DivideCount;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameTFVariable(target);
            // ReCal runs after every field is set and before the canvas variables are added back.
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameTFVariable(target);
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FrameTF)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameTF;

            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameTF;
            target.Frame.P1MMPre = target.CurrentData.P1MM;
            target.Frame.P2MMPre = target.CurrentData.P2MM;
            target.Frame.P1MM = target.PreData.P1MM;
            target.Frame.P2MM = target.PreData.P2MM;
            target.Frame.Width1MM = target.PreData.Width1MM;
            target.Frame.DivideCount = target.PreData.DivideCount;
            // Undo clears and re-adds the canvas variables around ReCal as Execute does.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameTFVariable(target);
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameTFVariable(target);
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
        return _paramterObj.Frame;
    }
}
