/*
 * Applies or reverts an edit to a JoinBar's P1MM and P2MM as an undoable command. Execute copies
 * both from CurrentData and Undo copies them from PreData, each followed by ReCal. The bar is
 * first looked up in VirtualCCHelper.ReleationMap by TargetID when the cached reference is unset
 * or its AttachObject is null. Unlike the frame commands, nothing is written to Pre fields and no
 * canvas variables are touched.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_JoinBar : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIJoinBarParameter _paramterObj;
    public int cmdID = 516;
    public UpdateCmd_JoinBar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIJoinBarParameter;
    }
    public void Execute()
    {
        // Execute and Undo are both no-ops unless the parameter's type is Update_JoinBar.
        if (_paramterObj.type== CommandType.Update_JoinBar)
        {
            var target = _paramterObj;
            if (target.TargetJoinBar == null)
                target.TargetJoinBar = VirtualCCHelper.ReleationMap[target.TargetID] as JoinBar;

            if (target.TargetJoinBar.AttachObject == null)
                target.TargetJoinBar = VirtualCCHelper.ReleationMap[target.TargetID] as JoinBar;
            target.TargetJoinBar.P1MM = target.CurrentData.P1MM;
            target.TargetJoinBar.P2MM = target.CurrentData.P2MM;
            target.TargetJoinBar.ReCal();
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_JoinBar)
        {
            var target = _paramterObj;
            if (target.TargetJoinBar == null)
                target.TargetJoinBar = VirtualCCHelper.ReleationMap[target.TargetID] as JoinBar;

            if (target.TargetJoinBar.AttachObject == null)
                target.TargetJoinBar = VirtualCCHelper.ReleationMap[target.TargetID] as JoinBar;
            target.TargetJoinBar.P1MM = target.PreData.P1MM;
            target.TargetJoinBar.P2MM = target.PreData.P2MM;
            target.TargetJoinBar.ReCal();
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
    /// Returns whatever bar the parameter caches; Execute and Undo fill it in when it is unset.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.TargetJoinBar;
    }
}
