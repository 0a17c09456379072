/*
 * Applies or reverts an edit to a FoldLeaf's LeftCount, RightCount, LeafOpenMethod, BarJoinType
 * and ExistJointBar as an undoable command. Execute takes the values from CurrentData and Undo
 * takes them from PreData. In both, the leaf is first looked up in VirtualCCHelper.ReleationMap by
 * TargetID when it is unset or detached. Neither recalculates the leaf itself; each passes the
 * whole parameter to UpdateFoldLeaf on the DesignCanvas component of VirtualCCHelper.RootGroup.
 */
using UnityEngine;
using Vectrosity;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
internal class UpdateCmd_FoldLeaf : ICCCmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIFoldLeafParameter _paramterObj;
    public int cmdID = 505;
    public UpdateCmd_FoldLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFoldLeafParameter;
    }
    public void Execute()
    {
        // Execute and Undo do nothing unless the parameter's type is Update_FoldLeaf.
        if (_paramterObj.type== CommandType.Update_FoldLeaf)
        {
            if (_paramterObj.FoldLeaf == null)
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;

            if (_paramterObj.FoldLeaf.AttachObject == null)
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            _paramterObj.FoldLeaf.LeftCount = _paramterObj.CurrentData.leftCount;
            _paramterObj.FoldLeaf.RightCount = _paramterObj.CurrentData.rightCount;
            _paramterObj.FoldLeaf.LeafOpenMethod = _paramterObj.CurrentData.leafOpenMethod;
            _paramterObj.FoldLeaf.BarJoinType = _paramterObj.CurrentData.barJoinType;
            _paramterObj.FoldLeaf.ExistJointBar = _paramterObj.CurrentData.existJointBar;
            // The canvas update comes after all five assignments, so the parameter's FoldLeaf
            // already holds the new values when it is passed on.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().UpdateFoldLeaf(_paramterObj);
        }
    }

    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_FoldLeaf)
        {
            if (_paramterObj.FoldLeaf == null)
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;

            if (_paramterObj.FoldLeaf.AttachObject == null)
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            _paramterObj.FoldLeaf.LeftCount = _paramterObj.PreData.leftCount;
            _paramterObj.FoldLeaf.RightCount = _paramterObj.PreData.rightCount;
            _paramterObj.FoldLeaf.LeafOpenMethod = _paramterObj.PreData.leafOpenMethod;
            _paramterObj.FoldLeaf.BarJoinType = _paramterObj.PreData.barJoinType;
            _paramterObj.FoldLeaf.ExistJointBar = _paramterObj.PreData.existJointBar;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().UpdateFoldLeaf(_paramterObj);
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
    /// Unlike the other update commands here, this returns null rather than the resolved FoldLeaf.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
