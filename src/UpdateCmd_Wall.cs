/*
 * Undoable command that sets a wall's four attach flags, up, down, left and right, from
 * CurrentData on Execute and from PreData on Undo, then calls ReCal. Before writing, the wall is
 * re-resolved from VirtualCCHelper.ReleationMap by TargetID if the cached reference is null or its
 * AttachObject is null, and the resolved wall is cached on the parameter.
 */
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;
using UnityEngine;

class UpdateCmd_Wall : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIWallParameter _paramterObj;
    /// <summary>
    /// Returned by GetCmdID.
    /// </summary>
    public int cmdID = 523;
    public UpdateCmd_Wall(int _id, BaseParameter paramterObj)
    {
        this.id = _id;
        _paramterObj = paramterObj as UIWallParameter;
    }
    #region 实现ICCCmd
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Wall)
        {
            DoClick((UIWallParameter)_paramterObj);
        }
    }
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Wall)
        {
            DoClickUndo((UIWallParameter)_paramterObj);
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
    /// Null until DoClick or DoClickUndo has resolved the wall, when the parameter arrived without
    /// one.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.Wall;
    }
    #endregion
    private void DoClick(UIWallParameter parameter)
    {
        if (parameter.Wall == null)
        {
            parameter.Wall = VirtualCCHelper.ReleationMap[parameter.TargetID] as Wall;
        }
        if (parameter.Wall.AttachObject == null)
        {
            parameter.Wall = VirtualCCHelper.ReleationMap[parameter.TargetID] as Wall;
        }
        // All four flags are written before the single ReCal, so the recalculation sees the
        // complete new set.
        parameter.Wall.UpAttach = parameter.CurrentData._upAttach;
        parameter.Wall.DownAttach = parameter.CurrentData._downAttach;
        parameter.Wall.LeftAttach = parameter.CurrentData._leftAttach;
        parameter.Wall.RightAttach = parameter.CurrentData._rightAttach;
        parameter.Wall.ReCal();
    }

    private void DoClickUndo(UIWallParameter parameter)
    {
        if (parameter.Wall == null)
        {
            parameter.Wall = VirtualCCHelper.ReleationMap[parameter.TargetID] as Wall;
        }
        if (parameter.Wall.AttachObject == null)//已经被删除，但undo能找回
        {
            parameter.Wall = VirtualCCHelper.ReleationMap[parameter.TargetID] as Wall;
        }

        // Undo writes the same four flags from PreData; the wall keeps no Pre copy, so the
        // parameter is the only record of the old state.
        parameter.Wall.UpAttach = parameter.PreData._upAttach;
        parameter.Wall.DownAttach = parameter.PreData._downAttach;
        parameter.Wall.LeftAttach = parameter.PreData._leftAttach;
        parameter.Wall.RightAttach = parameter.PreData._rightAttach;
        parameter.Wall.ReCal();
    }
}
