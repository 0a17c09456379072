/*
 * Applies a recorded edit to an existing Frame and can reverse it. The UIFrameParameter carries a
 * TargetID, PreData and CurrentData. Execute writes CurrentData into the frame's live fields and
 * PreData into its Pre fields, Undo swaps the two, and both then call ReCal. Unlike the create
 * commands, it reports the parameter's TargetID and the resolved Frame to callers.
 */
using Assets.Scripts.Comm;
using UnityEngine;

class UpdateCmd_Frame : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameParameter _paramterObj;

    public int cmdID = 500;

    public UpdateCmd_Frame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameParameter;
    }

    public void Execute()
    {
        // For a parameter of any other CommandType, Execute does nothing.
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            // myCmd aliases _paramterObj, so a Frame found here stays cached on the parameter for
            // later Undo and GetCCBase calls.
            var myCmd = _paramterObj;

            if (myCmd.Frame == null)
                myCmd.Frame = VirtualCCHelper.ReleationMap[myCmd.TargetID] as Frame;
            // A cached Frame whose AttachObject is null is replaced by a fresh lookup of TargetID
            // in ReleationMap.
            if (myCmd.Frame.AttachObject == null)
                myCmd.Frame = VirtualCCHelper.ReleationMap[myCmd.TargetID] as Frame;

            // For example, PreData.WallHeightMM 2000 with CurrentData 2400 gives WallHeightMMPre
            // 2000 and WallHeightMM 2400; Undo then sets 2400 and 2000.
            myCmd.Frame.WallHeightMMPre = myCmd.PreData.WallHeightMM;
            myCmd.Frame.P1MMPre = myCmd.PreData.P1MM;
            myCmd.Frame.P2MMPre = myCmd.PreData.P2MM;

            myCmd.Frame.WallHeightMM = myCmd.CurrentData.WallHeightMM;
            myCmd.Frame.P1MM = myCmd.CurrentData.P1MM;
            myCmd.Frame.P2MM = myCmd.CurrentData.P2MM;

            // The join type and bar info modes have no Pre field and are simply overwritten.
            myCmd.Frame.FrameBarJoinType = myCmd.CurrentData.BarJonType;
            myCmd.Frame.HBarInfoMode = myCmd.CurrentData.hBarInfoModeEnum;
            myCmd.Frame.VBarInfoMode = myCmd.CurrentData.vBarInfoModeEnum;

            // ReCal runs after every field is assigned, so it sees the complete new state.
            myCmd.Frame.ReCal();


        }

    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            var myCmd = _paramterObj;
            if (myCmd.Frame == null)
                myCmd.Frame = VirtualCCHelper.ReleationMap[myCmd.TargetID] as Frame;
            if (myCmd.Frame.AttachObject == null)
                myCmd.Frame = VirtualCCHelper.ReleationMap[myCmd.TargetID] as Frame;

            myCmd.Frame.WallHeightMMPre = myCmd.CurrentData.WallHeightMM;
            myCmd.Frame.P1MMPre = myCmd.CurrentData.P1MM;
            myCmd.Frame.P2MMPre = myCmd.CurrentData.P2MM;

            myCmd.Frame.WallHeightMM = myCmd.PreData.WallHeightMM;
            myCmd.Frame.P1MM = myCmd.PreData.P1MM;
            myCmd.Frame.P2MM = myCmd.PreData.P2MM;

            myCmd.Frame.FrameBarJoinType = myCmd.PreData.BarJonType;
            myCmd.Frame.HBarInfoMode = myCmd.PreData.hBarInfoModeEnum;
            myCmd.Frame.VBarInfoMode = myCmd.PreData.vBarInfoModeEnum;

            myCmd.Frame.ReCal();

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
    /// <summary>
    /// This stays null until Execute or Undo has resolved the Frame, unless the parameter arrived
    /// with one set.
    /// </summary>
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return _paramterObj.Frame;
    }
}
