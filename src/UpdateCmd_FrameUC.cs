/*
 * Applies or reverts an edit to a FrameUC as an undoable command. The edit covers WallHeightMM,
 * P1MM, P2MM, the bar join type, the four unfilled corners and the horizontal and vertical bar
 * info modes. Execute copies these from CurrentData and Undo copies them from PreData, after
 * looking the frame up in VirtualCCHelper.ReleationMap by TargetID when it is unset or detached.
 * Both record the WallHeightMM, P1MM and P2MM being left in the Pre fields. Both then clear this
 * parameter's variables on the DesignCanvas of VirtualCCHelper.RootGroup, call ReCal, add the
 * variables back and finish with ReUC.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_FrameUC : ICCCmd
{
    [SerializeField]
    int id;
    /// <summary>
    /// The parameter carries TargetID, the cached Frame, PreData and CurrentData, so one instance
    /// can both apply and revert the edit.
    /// </summary>
    [SerializeField]
    UIFrameUCParameter _paramterObj;
    public int cmdID = 519;
    public UpdateCmd_FrameUC(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameUCParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_FrameUC)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameUC;

            // A cached frame whose AttachObject is null is swapped for the map's current entry for
            // TargetID before any field is written.
            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameUC;
            // Pre fields take the values being left. With PreData.WallHeightMM 2400 and
            // CurrentData.WallHeightMM 2600, Execute leaves WallHeightMMPre 2400 and WallHeightMM
            // 2600, while Undo gives 2600 and 2400.
            target.Frame.WallHeightMMPre = target.PreData.WallHeightMM;
            target.Frame.P1MMPre = target.PreData.P1MM;
            target.Frame.P2MMPre = target.PreData.P2MM;
            target.Frame.WallHeightMM = target.CurrentData.WallHeightMM;
            target.Frame.P1MM = target.CurrentData.P1MM;
            target.Frame.P2MM = target.CurrentData.P2MM;
            // From here on the frame keeps no Pre copies; the bar join type, corners and bar info
            // modes are overwritten directly.
            target.Frame.FrameBarJoinType = target.CurrentData.BarJonType;
            // Corners are copied field by field in a fixed mapping: uCorner0 from
            // LeftDownUnfilledCorner, uCorner1 from LeftUpUnfilledCorner, uCorner2 from
            // RightDownUnfilledCorner and uCorner3 from RightUpUnfilledCorner. Undo uses the same
            // mapping.
            target.Frame.uCorner0.WidthM = target.CurrentData.LeftDownUnfilledCorner.widthM;
            target.Frame.uCorner0.HeightM = target.CurrentData.LeftDownUnfilledCorner.heightM;
            target.Frame.uCorner0.unfilledCornerType = target.CurrentData.LeftDownUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner1.WidthM = target.CurrentData.LeftUpUnfilledCorner.widthM;
            target.Frame.uCorner1.HeightM = target.CurrentData.LeftUpUnfilledCorner.heightM;
            target.Frame.uCorner1.unfilledCornerType = target.CurrentData.LeftUpUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner2.WidthM = target.CurrentData.RightDownUnfilledCorner.widthM;
            target.Frame.uCorner2.HeightM = target.CurrentData.RightDownUnfilledCorner.heightM;
            target.Frame.uCorner2.unfilledCornerType = target.CurrentData.RightDownUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner3.WidthM = target.CurrentData.RightUpUnfilledCorner.widthM;
            target.Frame.uCorner3.HeightM = target.CurrentData.RightUpUnfilledCorner.heightM;
            target.Frame.uCorner3.unfilledCornerType = target.CurrentData.RightUpUnfilledCorner.unfilledCornerType;
            target.Frame.HBarInfoMode = target.CurrentData.hBarInfoModeEnum;
            target.Frame.VBarInfoMode = target.CurrentData.vBarInfoModeEnum;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameUCVariable(target);
            // ReCal runs while the canvas variables are cleared, and ReUC runs only after they
            // have been added back.
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameUCVariable(target);
            target.Frame.ReUC();
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FrameUC)
        {
            var target = _paramterObj;
            if (target.Frame == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameUC;

            if (target.Frame.AttachObject == null)
                target.Frame = VirtualCCHelper.ReleationMap[target.TargetID] as FrameUC;
            // This mirrors Execute: CurrentData fills the three Pre fields and PreData becomes the
            // live state.
            target.Frame.WallHeightMMPre = target.CurrentData.WallHeightMM;
            target.Frame.P1MMPre = target.CurrentData.P1MM;
            target.Frame.P2MMPre = target.CurrentData.P2MM;
            target.Frame.WallHeightMM = target.PreData.WallHeightMM;
            target.Frame.P1MM = target.PreData.P1MM;
            target.Frame.P2MM = target.PreData.P2MM;
            target.Frame.FrameBarJoinType = target.PreData.BarJonType;
            target.Frame.uCorner0.WidthM = target.PreData.LeftDownUnfilledCorner.widthM;
            target.Frame.uCorner0.HeightM = target.PreData.LeftDownUnfilledCorner.heightM;
            target.Frame.uCorner0.unfilledCornerType = target.PreData.LeftDownUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner1.WidthM = target.PreData.LeftUpUnfilledCorner.widthM;
            target.Frame.uCorner1.HeightM = target.PreData.LeftUpUnfilledCorner.heightM;
            target.Frame.uCorner1.unfilledCornerType = target.PreData.LeftUpUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner2.WidthM = target.PreData.RightDownUnfilledCorner.widthM;
            target.Frame.uCorner2.HeightM = target.PreData.RightDownUnfilledCorner.heightM;
            target.Frame.uCorner2.unfilledCornerType = target.PreData.RightDownUnfilledCorner.unfilledCornerType;
            target.Frame.uCorner3.WidthM = target.PreData.RightUpUnfilledCorner.widthM;
            target.Frame.uCorner3.HeightM = target.PreData.RightUpUnfilledCorner.heightM;
            target.Frame.uCorner3.unfilledCornerType = target.PreData.RightUpUnfilledCorner.unfilledCornerType;
            target.Frame.HBarInfoMode = target.PreData.hBarInfoModeEnum;
            target.Frame.VBarInfoMode = target.PreData.vBarInfoModeEnum;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameUCVariable(target);
            target.Frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameUCVariable(target);
            // ReUC again comes last, matching the order in Execute.
            target.Frame.ReUC();
        }
    }
    /// <summary>
    /// JsonUtility writes the public cmdID and the SerializeField fields id and _paramterObj.
    /// </summary>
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
