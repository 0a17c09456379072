/*
 * Applies a recorded edit to a FrameTR and can reverse it. The UIFrameTRParameter holds TargetID,
 * PreData and CurrentData. Execute writes CurrentData into the frame's live fields and PreData
 * into its Pre fields, and Undo swaps them. Both then call ReCal. Compared with the plain frame
 * update, this one also carries TriagnelHeightMM with its Pre copy.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class UpdateCmd_FrameTR : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameTRParameter _paramterObj;

    public int cmdID = 511;

    public UpdateCmd_FrameTR(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameTRParameter;
    }

    public void Execute()
    {
        // Parameters of any other CommandType are ignored.
        if (_paramterObj.type == CommandType.Update_FrameTR)
        {
            // myCmd aliases _paramterObj, so the FrameTR resolved below remains cached on the
            // parameter.
            var myCmd = _paramterObj;

            if (myCmd.FrameTR == null)
                myCmd.FrameTR = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameTR;
            // A cached frame with a null AttachObject is re-fetched from ReleationMap by TargetID.
            if (myCmd.FrameTR.AttachObject == null)
                myCmd.FrameTR = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameTR;

            myCmd.FrameTR.WallHeightMMPre = myCmd.PreData.WallHeightMM;
            myCmd.FrameTR.WallHeightMM = myCmd.CurrentData.WallHeightMM;

            myCmd.FrameTR.P1MMPre = myCmd.PreData.P1MM;
            myCmd.FrameTR.P2MMPre = myCmd.PreData.P2MM;

            myCmd.FrameTR.P1MM = myCmd.CurrentData.P1MM;
            myCmd.FrameTR.P2MM = myCmd.CurrentData.P2MM;

            // For example, TRHeightMM 300 before and 450 after gives TriagnelHeightMMPre 300 and
            // TriagnelHeightMM 450 here; Undo reverses this to 450 and 300.
            myCmd.FrameTR.TriagnelHeightMMPre = myCmd.PreData.TRHeightMM;
            myCmd.FrameTR.TriagnelHeightMM = myCmd.CurrentData.TRHeightMM;

            // These three settings keep no Pre copy and are just overwritten.
            myCmd.FrameTR.FrameBarJoinType = myCmd.CurrentData.BarJonType;
            myCmd.FrameTR.HBarInfoMode = myCmd.CurrentData.hBarInfoModeEnum;
            myCmd.FrameTR.VBarInfoMode = myCmd.CurrentData.vBarInfoModeEnum;

            myCmd.FrameTR.ReCal();


        }

    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FrameTR)
        {
            var myCmd = _paramterObj;

            if (myCmd.FrameTR == null)
                myCmd.FrameTR = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameTR;
            if (myCmd.FrameTR.AttachObject == null)
                myCmd.FrameTR = VirtualCCHelper.ReleationMap[myCmd.TargetID] as FrameTR;

            // Undo swaps the sources, so the values Execute applied become the Pre values.
            myCmd.FrameTR.WallHeightMMPre = myCmd.CurrentData.WallHeightMM;
            myCmd.FrameTR.WallHeightMM = myCmd.PreData.WallHeightMM;

            myCmd.FrameTR.P1MMPre = myCmd.CurrentData.P1MM;
            myCmd.FrameTR.P2MMPre = myCmd.CurrentData.P2MM;

            myCmd.FrameTR.P1MM = myCmd.PreData.P1MM;
            myCmd.FrameTR.P2MM = myCmd.PreData.P2MM;

            myCmd.FrameTR.TriagnelHeightMMPre = myCmd.CurrentData.TRHeightMM;
            myCmd.FrameTR.TriagnelHeightMM = myCmd.PreData.TRHeightMM;

            myCmd.FrameTR.FrameBarJoinType = myCmd.PreData.BarJonType;
            myCmd.FrameTR.HBarInfoMode = myCmd.PreData.hBarInfoModeEnum;
            myCmd.FrameTR.VBarInfoMode = myCmd.PreData.vBarInfoModeEnum;

            // ReCal runs once every restored field is in place.
            myCmd.FrameTR.ReCal();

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
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        // This is null until Execute or Undo has resolved the frame, unless the parameter already
        // held one.
        return _paramterObj.FrameTR;
    }
}
