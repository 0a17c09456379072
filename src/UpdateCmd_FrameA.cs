/*
 * Applies or reverts an edit to a FrameA as an undoable command, covering P1MM, P2MM, ArcCount,
 * SecondArc, SArcWidthMM and SArcHeightMM. Execute moves the frame to CurrentData and Undo moves
 * it to PreData. Each first looks the frame up in VirtualCCHelper.ReleationMap by TargetID when it
 * is unset or detached. Each direction records the P1MM and P2MM being left in P1MMPre and
 * P2MMPre. It then runs a fixed sequence: clear this parameter's variables on the DesignCanvas of
 * VirtualCCHelper.RootGroup, ReCal, add the variables back, and ReCalArcOutIn.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_FrameA : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIFrameAParameter _paramterObj;
    public int cmdID = 518;
    public UpdateCmd_FrameA(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameAParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_FrameA)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameA;

            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameA;
            // The Pre fields get the values the frame is leaving. With PreData.P1MM 1000 and
            // CurrentData.P1MM 1200, Execute sets P1MMPre 1000 and P1MM 1200, while Undo sets
            // P1MMPre 1200 and P1MM 1000.
            target.Frame.P1MMPre = target.PreData.P1MM;
            target.Frame.P2MMPre = target.PreData.P2MM;
            target.Frame.P1MM = target.CurrentData.P1MM;
            target.Frame.P2MM = target.CurrentData.P2MM;
            target.Frame.ArcCount = target.CurrentData.ArcCount;
            target.Frame.SecondArc = target.CurrentData.SecondArc;
            target.Frame.SArcWidthMM = target.CurrentData.SArcWidthMM;
            target.Frame.SArcHeightMM = target.CurrentData.SArcHeightMM;
            
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameAVariable(target);
            // ReCal sits between clearing and re-adding the canvas variables, and ReCalArcOutIn
            // comes last, after they are back.
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameAVariable(target);
            target.Frame.ReCalArcOutIn();
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FrameA)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameA;

            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameA;

            // This reverses Execute: CurrentData feeds the Pre fields and PreData becomes the live
            // value.
            target.Frame.P1MMPre = target.CurrentData.P1MM;
            target.Frame.P2MMPre = target.CurrentData.P2MM;
            target.Frame.P1MM = target.PreData.P1MM;
            target.Frame.P2MM = target.PreData.P2MM;
            target.Frame.ArcCount = target.PreData.ArcCount;
            target.Frame.SecondArc = target.PreData.SecondArc;
            target.Frame.SArcWidthMM = target.PreData.SArcWidthMM;
            target.Frame.SArcHeightMM = target.PreData.SArcHeightMM;

            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameAVariable(target);
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameAVariable(target);
            target.Frame.ReCalArcOutIn();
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
