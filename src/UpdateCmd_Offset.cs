/*
 * Undoable command that changes a frame's left and right offsets. The parameter carries TargetID,
 * a cached frame reference and two snapshots, PreData and CurrentData; Execute applies CurrentData
 * and Undo applies PreData, both first re-resolving the frame from VirtualCCHelper.ReleationMap
 * when needed. A branch picked by the frame's TypeName string copies the frame's current geometry
 * into its Pre fields, records the other snapshot's offsets as the Pre offsets, writes the new
 * offsets and calls ReCal. Some frame kinds also refresh their DesignCanvas entries around ReCal
 * and then run a follow-up recalculation.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;

class UpdateCmd_Offset : ICCCmd
{
    /// <summary>
    /// Kept from the constructor and serialized with the command.
    /// </summary>
    [SerializeField]
    private int id;
    /// <summary>
    /// Holds the parameter passed in, or null when it is not a UICCBaseOffsetParameter; DoClick
    /// later caches the resolved frame on this same object.
    /// </summary>
    [SerializeField]
    private UICCBaseOffsetParameter _paramterObj;
    /// <summary>
    /// Returned by GetCmdID; the wall and security frame commands use 523 and 524.
    /// </summary>
    public int cmdID = 522;
    /// <summary>
    /// The parameter object is kept by reference, so a frame cached into it by one run is reused by
    /// the next Execute or Undo.
    /// </summary>
    public UpdateCmd_Offset(int _id, BaseParameter paramterObj)
    {
        this.id = _id;
        _paramterObj = paramterObj as UICCBaseOffsetParameter;
    }
    #region 实现ICCCmd
    /// <summary>
    /// Does nothing unless the parameter's type is CommandType.Update_Offset.
    /// </summary>
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Offset)
        {
            DoClick((UICCBaseOffsetParameter)_paramterObj);
        }
    }
    /// <summary>
    /// Same type check as Execute, but restores the PreData offsets.
    /// </summary>
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Offset)
        {
            DoClickUndo((UICCBaseOffsetParameter)_paramterObj);
        }
    }
    /// <summary>
    /// Serializes through Unity's JsonUtility, which takes the public cmdID and the two
    /// [SerializeField] private fields.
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
    /// <summary>
    /// Returns the cached frame, which stays null until DoClick or DoClickUndo resolves it when the
    /// parameter arrived without one.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.ccBase;
    }
    #endregion
    /// <summary>
    /// Applies CurrentData. The map entry is cast with as Frame, and each branch below casts again
    /// to the subclass its TypeName names.
    /// </summary>
    private void DoClick(UICCBaseOffsetParameter parameter)
    {
        // Resolves the frame by TargetID only when nothing is cached yet.
        if (parameter.ccBase == null)
        {
           parameter.ccBase = VirtualCCHelper.ReleationMap[parameter.TargetID] as Frame;
        }
        // A cached frame without an AttachObject is swapped for the map's current entry for
        // TargetID, so the edit lands on that instance.
        if (parameter.ccBase.AttachObject == null)//已经被删除，但undo能找回
        {
            parameter.ccBase = VirtualCCHelper.ReleationMap[parameter.TargetID] as Frame;
        }

        // The TypeName tests are separate ifs on exact strings; a TypeName matching none of them
        // leaves the frame untouched. FrameBEW snapshots its width and heights through metre
        // properties, unlike the millimetre snapshots of the other kinds.
        if (parameter.ccBase.TypeName == "FrameBEW")
        {
            FrameBEW frame = parameter.ccBase as FrameBEW;
            // Current dimensions go into the Pre fields before anything changes, so the Pre side
            // holds the geometry as it was just before this ReCal.
            frame.BEWWidthMPre = frame.BEWWidthM;
            frame.LeftHeightMPre = frame.LeftHeightM;
            frame.RightHeightMPre = frame.RightHeightM;
            frame.WallHeightMPre = frame.WallHeightM;

            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            // The Pre offsets come from PreData, not from the frame's live values. Example:
            // PreData left 100 mm and CurrentData left 150 mm leave LeftXOffsetMMPre at 100 and
            // LeftXOffsetMM at 150, stored as 0.15 m.
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            // ReCal runs last, after both the Pre snapshot and the new offsets are in place.
            frame.ReCal();
        }
        //DoUITR
        if (parameter.ccBase.TypeName == "FrameTR")
        {
            // FrameTR follows the same steps, adding its wall and TriagnelHeight snapshots in
            // millimetres.
            FrameTR frame = parameter.ccBase as FrameTR;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.TriagnelHeightMMPre = frame.TriagnelHeightMM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            frame.ReCal();
        }

        // FrameSA snapshots its wall and arc heights alongside the corners.
        if (parameter.ccBase.TypeName == "FrameSA")
        {
            FrameSA frame = parameter.ccBase as FrameSA;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            frame.ReCal();
        }

        // FrameCA repeats the FrameSA steps exactly.
        if (parameter.ccBase.TypeName == "FrameCA")
        {
            FrameCA frame = parameter.ccBase as FrameCA;
            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            frame.ReCal();
        }
        // FrameCAS also snapshots UniformCount and its two ArcInS distances before the offsets
        // change.
        if (parameter.ccBase.TypeName == "FrameCAS")
        {
            FrameCAS frame = parameter.ccBase as FrameCAS;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;

            frame.UniformCountPre = frame.UniformCount;
            frame.ArcInSDisMMPre = frame.ArcInSDisMM;
            frame.ArcInSFrameDisMMPre = frame.ArcInSFrameDisMM;

            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;

            // The frame's DesignCanvas entries are removed before ReCal and added back after it,
            // so the add reads the recalculated frame.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameCASVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameCASVariable(frame);
            // ReCalArcOutIn runs only after ReCal and the canvas re-add have both finished.
            frame.ReCalArcOutIn();
        }
        // FrameA takes no wall height snapshot, only the corners and offsets.
        if (parameter.ccBase.TypeName == "FrameA")
        {
            FrameA frame = parameter.ccBase as FrameA;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            // Same remove, ReCal, add bracket as FrameCAS, using the FrameA canvas entries.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameAVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameAVariable(frame);
            frame.ReCalArcOutIn();//计算内外圆、中心
        }

        // FrameUC snapshots its wall height and corners; ReUC runs after its canvas entries are
        // re-added.
        if (parameter.ccBase.TypeName == "FrameUC")
        {
            FrameUC frame = parameter.ccBase as FrameUC;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameUCVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameUCVariable(frame);
            frame.ReUC();//更新U型曲线
        }

        // Plain Frame: wall height, corners and offsets, then ReCal with no canvas update.
        if (parameter.ccBase.TypeName == "Frame")
        {
            Frame frame = parameter.ccBase as Frame;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.PreData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.CurrentData.rightXOffsetMM;
            frame.ReCal();
        }
    }

    /// <summary>
    /// Applies PreData with the same branches as DoClick but with the snapshots swapped: the Pre
    /// offsets take CurrentData and the live offsets take PreData. Example: PreData left 100 mm and
    /// CurrentData left 150 mm leave LeftXOffsetMMPre at 150 and LeftXOffsetMM at 100. Geometry
    /// snapshots still come from the frame's live values.
    /// </summary>
    private void DoClickUndo(UICCBaseOffsetParameter parameter)
    {
        // Same two-step resolution as DoClick.
        if (parameter.ccBase == null)
        {
            parameter.ccBase = VirtualCCHelper.ReleationMap[parameter.TargetID] as Frame;
        }
        if (parameter.ccBase.AttachObject == null)//已经被删除，但undo能找回
        {
            parameter.ccBase = VirtualCCHelper.ReleationMap[parameter.TargetID] as Frame;
        }
        // Branches mirror DoClick one for one; a line added to a DoClick branch needs its
        // counterpart here, with PreData and CurrentData swapped where offsets are set.
        if (parameter.ccBase.TypeName == "FrameBEW")
        {
            FrameBEW frame = parameter.ccBase as FrameBEW;
            frame.BEWWidthMPre = frame.BEWWidthM;
            frame.LeftHeightMPre = frame.LeftHeightM;
            frame.RightHeightMPre = frame.RightHeightM;
            frame.WallHeightMPre = frame.WallHeightM;

            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            // Reverse direction: the value being undone becomes the Pre offset.
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            frame.ReCal();
        }
        //DoUITR
        if (parameter.ccBase.TypeName == "FrameTR")
        {
            FrameTR frame = parameter.ccBase as FrameTR;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.TriagnelHeightMMPre = frame.TriagnelHeightMM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            frame.ReCal();
        }
        //DoFrameSA
        if (parameter.ccBase.TypeName == "FrameSA")
        {
            FrameSA frame = parameter.ccBase as FrameSA;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            frame.ReCal();
        }
        //DoFrameCA
        if (parameter.ccBase.TypeName == "FrameCA")
        {
            FrameCA frame = parameter.ccBase as FrameCA;
            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            frame.ReCal();
        }
        if (parameter.ccBase.TypeName == "FrameCAS")
        {
            FrameCAS frame = parameter.ccBase as FrameCAS;

            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.ArcHeightMMPre = frame.ArcHeightMM;

            frame.UniformCountPre = frame.UniformCount;
            frame.ArcInSDisMMPre = frame.ArcInSDisMM;
            frame.ArcInSFrameDisMMPre = frame.ArcInSFrameDisMM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;

            // Canvas entries are again removed before ReCal and re-added after it, and
            // ReCalArcOutIn runs last.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameCASVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameCASVariable(frame);
            frame.ReCalArcOutIn();
        }

        //DoFrameA
        if (parameter.ccBase.TypeName == "FrameA")
        {
            FrameA frame = parameter.ccBase as FrameA;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;

            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameAVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameAVariable(frame);
            frame.ReCalArcOutIn();//计算内外圆、中心
        }

        if (parameter.ccBase.TypeName == "FrameUC")
        {
            FrameUC frame = parameter.ccBase as FrameUC;
            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            // FrameUC keeps the remove, ReCal, add order and calls ReUC last, as in DoClick.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameUCVariable(frame);
            frame.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameUCVariable(frame);
            frame.ReUC();//更新U型曲线
        }

        if (parameter.ccBase.TypeName == "Frame")
        {
            Frame frame = parameter.ccBase as Frame;
            frame.WallHeightMMPre = frame.WallHeightMM;
            frame.P1MMPre = frame.P1MM;
            frame.P2MMPre = frame.P2MM;
            frame.LeftXOffsetMMPre = parameter.CurrentData.leftXOffsetMM;
            frame.RightXOffsetMMPre = parameter.CurrentData.rightXOffsetMM;
            frame.LeftXOffsetMM = parameter.PreData.leftXOffsetMM;
            frame.RightXOffsetMM = parameter.PreData.rightXOffsetMM;
            frame.ReCal();
        }
    }
}
