/*
 * Applies a recorded edit to a FrameBEW and can reverse it. Execute copies CurrentData into the
 * frame's live fields and PreData into its Pre fields, and Undo swaps them. Both then call ReCal.
 * The parameter carries no second corner point; P2 is rebuilt from P1MM, BEWWidthMM and
 * RightHeightMM. TargetID and the resolved FrameBEW are exposed to callers through GetTargetID and
 * GetCCBase.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class UpdateCmd_FrameBEW : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameBEWParameter _paramterObj;

    public int cmdID = 510;

    public UpdateCmd_FrameBEW(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameBEWParameter;
    }

    public void Execute()
    {
        // If the parameter carries another CommandType, nothing happens.
        if (_paramterObj.type == CommandType.Update_FrameBEW)
        {
            // myCmd is the same object as _paramterObj, so a FrameBEW found in ReleationMap is
            // cached on the parameter.
            var myCmd = _paramterObj;

            if (myCmd.FrameBEW == null)
                myCmd.FrameBEW = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameBEW;
            // The frame is also looked up again by TargetID when the cached one has a null
            // AttachObject.
            if (myCmd.FrameBEW.AttachObject == null)
                myCmd.FrameBEW = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameBEW;

            myCmd.FrameBEW.WallHeightMMPre = myCmd.PreData.WallHeightMM;
            myCmd.FrameBEW.WallHeightMM = myCmd.CurrentData.WallHeightMM;

            myCmd.FrameBEW.P1MMPre = myCmd.PreData.P1MM;
            // P2 is P1 shifted by the width along x and the right height along y. For example,
            // P1MM (100, 0) with BEWWidthMM 1200 and RightHeightMM 900 gives P2MM (1300, 900).
            myCmd.FrameBEW.P2MMPre = myCmd.PreData.P1MM + new Vector2(myCmd.PreData.BEWWidthMM, myCmd.PreData.RightHeightMM);

            myCmd.FrameBEW.P1MM = myCmd.CurrentData.P1MM;
            myCmd.FrameBEW.P2MM = myCmd.CurrentData.P1MM + new Vector2(myCmd.CurrentData.BEWWidthMM, myCmd.CurrentData.RightHeightMM);

            // The width and both heights are stored as given, but only RightHeightMM enters the P2
            // calculation.
            myCmd.FrameBEW.BEWWidthMM = myCmd.CurrentData.BEWWidthMM;
            myCmd.FrameBEW.BEWWidthMMPre = myCmd.PreData.BEWWidthMM;
            myCmd.FrameBEW.LeftHeightMM = myCmd.CurrentData.LeftHeightMM;
            myCmd.FrameBEW.RightHeightMM = myCmd.CurrentData.RightHeightMM;
            myCmd.FrameBEW.LeftHeightMMPre = myCmd.PreData.LeftHeightMM;
            myCmd.FrameBEW.RightHeightMMPre = myCmd.PreData.RightHeightMM;

            myCmd.FrameBEW.FrameBarJoinType = myCmd.CurrentData.BarJonType;
            // Besides the frame join type, this frame also takes QuaDrangleBarJoinType from the
            // parameter, with no Pre copy kept.
            myCmd.FrameBEW.QuaDrangleBarJoinType = myCmd.CurrentData.QuaDrangleBarJoinType;
            myCmd.FrameBEW.HBarInfoMode = myCmd.CurrentData.hBarInfoModeEnum;
            myCmd.FrameBEW.VBarInfoMode = myCmd.CurrentData.vBarInfoModeEnum;

            // ReCal is called only after all points, sizes and modes are assigned.
            myCmd.FrameBEW.ReCal();


        }

    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FrameBEW)
        {
            var myCmd = _paramterObj;
            // This is the same lookup as in Execute, so Undo also works on a parameter that
            // reached it without a resolved frame.
            if (myCmd.FrameBEW == null)
                myCmd.FrameBEW = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameBEW;
            if (myCmd.FrameBEW.AttachObject == null)
                myCmd.FrameBEW = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameBEW;

            // Undo mirrors Execute: PreData becomes live and CurrentData becomes Pre. For example,
            // wall heights of 2000 before and 2400 after leave WallHeightMM 2000 and
            // WallHeightMMPre 2400.
            myCmd.FrameBEW.WallHeightMMPre = myCmd.CurrentData.WallHeightMM;
            myCmd.FrameBEW.WallHeightMM = myCmd.PreData.WallHeightMM;

            myCmd.FrameBEW.P1MM = myCmd.PreData.P1MM;
            // The restored P2MM is derived from PreData exactly as Execute derives it from
            // CurrentData.
            myCmd.FrameBEW.P2MM = myCmd.PreData.P1MM + new Vector2(myCmd.PreData.BEWWidthMM, myCmd.PreData.RightHeightMM);

            myCmd.FrameBEW.P1MMPre = myCmd.CurrentData.P1MM;
            myCmd.FrameBEW.P2MMPre = myCmd.CurrentData.P1MM + new Vector2(myCmd.CurrentData.BEWWidthMM, myCmd.CurrentData.RightHeightMM);

            myCmd.FrameBEW.BEWWidthMM = myCmd.PreData.BEWWidthMM;
            myCmd.FrameBEW.BEWWidthMMPre = myCmd.CurrentData.BEWWidthMM;
            myCmd.FrameBEW.LeftHeightMM = myCmd.PreData.LeftHeightMM;
            myCmd.FrameBEW.RightHeightMM = myCmd.PreData.RightHeightMM;
            myCmd.FrameBEW.LeftHeightMMPre = myCmd.CurrentData.LeftHeightMM;
            myCmd.FrameBEW.RightHeightMMPre = myCmd.CurrentData.RightHeightMM;

            // Undo restores both join types along with HBarInfoMode and VBarInfoMode.
            myCmd.FrameBEW.FrameBarJoinType = myCmd.PreData.BarJonType;
            myCmd.FrameBEW.QuaDrangleBarJoinType = myCmd.PreData.QuaDrangleBarJoinType;
            myCmd.FrameBEW.HBarInfoMode = myCmd.PreData.hBarInfoModeEnum;
            myCmd.FrameBEW.VBarInfoMode = myCmd.PreData.vBarInfoModeEnum;

            myCmd.FrameBEW.ReCal();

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
        // Returns the parameter's TargetID, not the constructor id.
        return _paramterObj.TargetID;
    }
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        // This may be null if neither Execute nor Undo has resolved the frame yet.
        return _paramterObj.FrameBEW;
    }
}
