/*
 * Undoable command that sets a security frame's SecurityFrameCount: Execute writes
 * CurrentData._count and Undo writes PreData._count. Both resolve the frame from
 * VirtualCCHelper.ReleationMap by TargetID when the parameter's cached reference is null or its
 * AttachObject is null. They then remove the frame's entries from the DesignCanvas on RootGroup,
 * set the count, run ReCal and add the bar entries back.
 */
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
using UnityEngine;

class UpdateCmd_SecurityFrame : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UISecurityFrameParameter _paramterObj;
    /// <summary>
    /// Returned by GetCmdID.
    /// </summary>
    public int cmdID = 524;
    public UpdateCmd_SecurityFrame(int _id, BaseParameter paramterObj)
    {
        this.id = _id;
        _paramterObj = paramterObj as UISecurityFrameParameter;
    }
    #region 实现ICCCmd
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_SecurityFrame)
        {
            DoClick((UISecurityFrameParameter)_paramterObj);
        }
    }
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_SecurityFrame)
        {
            DoClickUndo((UISecurityFrameParameter)_paramterObj);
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
    /// Returns null regardless of the parameter, unlike the offset and wall commands, which return
    /// their target.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return null;
    }
    #endregion
    private void DoClick(UISecurityFrameParameter parameter)
    {
        if (parameter.SecurityFrame == null)
        {
            parameter.SecurityFrame = VirtualCCHelper.ReleationMap[parameter.TargetID] as SecurityFrame;
        }
        if (parameter.SecurityFrame.AttachObject == null)
        {
            parameter.SecurityFrame = VirtualCCHelper.ReleationMap[parameter.TargetID] as SecurityFrame;
        }

        // Clean runs before the count changes and before ReCal, and AddSecurityFrameBarVariable
        // runs after, so the canvas is refilled from the recalculated frame.
        VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanSecurityFrameVariable(parameter.SecurityFrame);
        parameter.SecurityFrame.SecurityFrameCount = parameter.CurrentData._count;
        parameter.SecurityFrame.ReCal();
        VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddSecurityFrameBarVariable(parameter.SecurityFrame);
    }

    private void DoClickUndo(UISecurityFrameParameter parameter)
    {
        if (parameter.SecurityFrame == null)
        {
            parameter.SecurityFrame = VirtualCCHelper.ReleationMap[parameter.TargetID] as SecurityFrame;
        }
        if (parameter.SecurityFrame.AttachObject == null)//已经被删除，但undo能找回
        {
            parameter.SecurityFrame = VirtualCCHelper.ReleationMap[parameter.TargetID] as SecurityFrame;
        }
        VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanSecurityFrameVariable(parameter.SecurityFrame);
        // Only the count is restored; this command records nothing else about the frame.
        parameter.SecurityFrame.SecurityFrameCount = parameter.PreData._count;
        parameter.SecurityFrame.ReCal();
        VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddSecurityFrameBarVariable(parameter.SecurityFrame);
    }
}
