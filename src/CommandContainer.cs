/*
 * Defines undoable edit commands, one class per kind of design element: frames, bars, glass
 * leaves, leaf-in-leaf, double leaves and sashes. Each command holds a parameter object with a
 * PreData and a CurrentData snapshot. Execute writes CurrentData onto the target element and Undo
 * writes PreData back, then the element is recalculated or handed to the DesignCanvas. The target
 * element is cached on the parameter and looked up again in VirtualCCHelper.ReleationMap by
 * TargetID when the cache is null or detached. Every command serializes itself with JsonUtility
 * and reports a fixed cmdID.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
/// <summary>
/// Sets or restores a FrameSA's wall height, arc height, P1/P2 and bar join type.
/// </summary>
internal class UpdateCmd_FrameSA : ICCCmd
{
    /// <summary>
    /// Private, but marked SerializeField, so JsonUtility.ToJson in SaveToString writes it together
    /// with the parameter object and the public cmdID.
    /// </summary>
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameSAParameter _paramterObj;
    /// <summary>
    /// Fixed identifier returned by GetCmdID; each command class in this file uses a different
    /// value.
    /// </summary>
    public int cmdID = 512;

    /// <summary>
    /// The as cast leaves _paramterObj null for any parameter that is not a UIFrameSAParameter, so
    /// callers must pass the matching subtype before calling Execute, Undo or any getter.
    /// </summary>
    public UpdateCmd_FrameSA(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIFrameSAParameter;
    }

    /// <summary>
    /// Applies the CurrentData snapshot to the frame and recalculates it; Undo is the mirror image.
    /// </summary>
    public void Execute()
    {
		// A parameter whose type is not Update_FrameSA makes Execute a no-op.
		if (_paramterObj.type == CommandType.Update_FrameSA)
		{
            UIFrameSAParameter parameter = _paramterObj;

            // Resolves the frame lazily, so a parameter built or deserialized without a live
            // reference still reaches its element through TargetID. The as cast yields null if the
            // mapped object is not a FrameSA.
            if (parameter.FrameSA == null)
                parameter.FrameSA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameSA;
            // A cached frame whose AttachObject is null is replaced by whatever the map now holds
            // for TargetID, so the command follows the element currently registered under that id.
            if (parameter.FrameSA.AttachObject == null)
            {
                parameter.FrameSA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameSA;
            }

            // Each value is written as a pair: the Pre field gets the value being left and the
            // main field gets the new one. For example, going from a WallHeightMM of 2000 to 2400
            // sets WallHeightMMPre = 2000 and WallHeightMM = 2400.
            parameter.FrameSA.WallHeightMMPre = parameter.PreData.WallHeightMM;
            parameter.FrameSA.WallHeightMM = parameter.CurrentData.WallHeightMM;
            parameter.FrameSA.ArcHeightMMPre = parameter.PreData.ArcHeightMM;
            parameter.FrameSA.ArcHeightMM = parameter.CurrentData.ArcHeightMM;
            parameter.FrameSA.P1MMPre = parameter.PreData.P1MM;
            parameter.FrameSA.P2MMPre = parameter.PreData.P2MM;
            parameter.FrameSA.P1MM = parameter.CurrentData.P1MM;
            parameter.FrameSA.P2MM = parameter.CurrentData.P2MM;
            // The join type has no Pre counterpart and is simply overwritten.
            parameter.FrameSA.FrameBarJoinType = parameter.CurrentData.BarJonType;

            // Runs only after every field is assigned, so the recalculation sees the complete new
            // state at once.
            parameter.FrameSA.ReCal();
		}
    }

    /// <summary>
    /// Restores PreData. It uses the same type guard and the same target lookup as Execute.
    /// </summary>
    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_FrameSA)
		{
            UIFrameSAParameter parameter = _paramterObj;

            if (parameter.FrameSA == null)
                parameter.FrameSA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameSA;
            if (parameter.FrameSA.AttachObject == null)
            {
                parameter.FrameSA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameSA;
            }

            // The pairs are swapped compared with Execute, so the Pre fields again hold the values
            // being left. Undoing the 2000→2400 edit sets WallHeightMMPre = 2400 and WallHeightMM
            // = 2000.
            parameter.FrameSA.WallHeightMMPre = parameter.CurrentData.WallHeightMM;
            parameter.FrameSA.WallHeightMM = parameter.PreData.WallHeightMM;
            parameter.FrameSA.ArcHeightMMPre = parameter.CurrentData.ArcHeightMM;
            parameter.FrameSA.ArcHeightMM = parameter.PreData.ArcHeightMM;

            parameter.FrameSA.P1MMPre = parameter.CurrentData.P1MM;
            parameter.FrameSA.P2MMPre = parameter.CurrentData.P2MM;
            parameter.FrameSA.P1MM = parameter.PreData.P1MM;
            parameter.FrameSA.P2MM = parameter.PreData.P2MM;
            parameter.FrameSA.FrameBarJoinType = parameter.PreData.BarJonType;
			
			parameter.FrameSA.ReCal();
		}
    }

    /// <summary>
    /// JsonUtility serializes public fields and SerializeField private fields. The output therefore
    /// contains id, _paramterObj and cmdID, as far as the parameter type is serializable.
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
    /// Returns the frame cached on the parameter. It stays null until Execute or Undo has resolved
    /// it, unless the caller set it.
    /// </summary>
    public virtual CCBase GetCCBase()
    {
        return this._paramterObj.FrameSA;
    }
}
/// <summary>
/// Works the same way as the FrameSA command. It also carries the horizontal and vertical bar info
/// modes.
/// </summary>
internal class UpdateCmd_FrameCA : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameCAParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 513;

    public UpdateCmd_FrameCA(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIFrameCAParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_FrameCA)
		{
            UIFrameCAParameter parameter = _paramterObj;

            if (parameter.FrameCA == null)
                parameter.FrameCA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCA;
            if (parameter.FrameCA.AttachObject == null)
            {
                parameter.FrameCA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCA;
            }

            parameter.FrameCA.WallHeightMMPre = parameter.PreData.WallHeightMM;
            parameter.FrameCA.WallHeightMM = parameter.CurrentData.WallHeightMM;
            parameter.FrameCA.ArcHeightMMPre = parameter.PreData.ArcHeightMM;
            parameter.FrameCA.ArcHeightMM = parameter.CurrentData.ArcHeightMM;
            parameter.FrameCA.P1MMPre = parameter.PreData.P1MM;
            parameter.FrameCA.P2MMPre = parameter.PreData.P2MM;
            parameter.FrameCA.P1MM = parameter.CurrentData.P1MM;
            parameter.FrameCA.P2MM = parameter.CurrentData.P2MM;
            parameter.FrameCA.FrameBarJoinType = parameter.CurrentData.BarJonType;
            // The bar info modes have no Pre fields. Only their current value is set here and
            // restored on Undo.
            parameter.FrameCA.HBarInfoMode = parameter.CurrentData.hBarInfoModeEnum;
            parameter.FrameCA.VBarInfoMode = parameter.CurrentData.vBarInfoModeEnum;
			
			// Recalculates only after every field, including both bar info modes, is assigned.
			parameter.FrameCA.ReCal();
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_FrameCA)
		{
            UIFrameCAParameter parameter = _paramterObj;

            if (parameter.FrameCA == null)
                parameter.FrameCA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCA;
            if (parameter.FrameCA.AttachObject == null)
            {
                parameter.FrameCA = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCA;
            }

            parameter.FrameCA.WallHeightMMPre = parameter.CurrentData.WallHeightMM;
            parameter.FrameCA.WallHeightMM = parameter.PreData.WallHeightMM;
            parameter.FrameCA.ArcHeightMMPre = parameter.CurrentData.ArcHeightMM;
            parameter.FrameCA.ArcHeightMM = parameter.PreData.ArcHeightMM;

            parameter.FrameCA.P1MMPre = parameter.CurrentData.P1MM;
            parameter.FrameCA.P2MMPre = parameter.CurrentData.P2MM;
            parameter.FrameCA.P1MM = parameter.PreData.P1MM;
            parameter.FrameCA.P2MM = parameter.PreData.P2MM;
            parameter.FrameCA.FrameBarJoinType = parameter.PreData.BarJonType;
            // Undo reverts both bar info modes to the PreData snapshot.
            parameter.FrameCA.HBarInfoMode = parameter.PreData.hBarInfoModeEnum;
            parameter.FrameCA.VBarInfoMode = parameter.PreData.vBarInfoModeEnum;
			
			parameter.FrameCA.ReCal();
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
        return this._paramterObj.FrameCA;
    }
}
/// <summary>
/// Works the same way as the FrameCA command. It adds arc count and arc spacing values and also
/// keeps the DesignCanvas's per-parameter FrameCAS variables in step with the recalculation.
/// </summary>
internal class UpdateCmd_FrameCAS : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIFrameCASParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 514;

    public UpdateCmd_FrameCAS(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIFrameCASParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_FrameCAS)
		{
            UIFrameCASParameter parameter = _paramterObj;

            if (parameter.FrameCAS == null)
                parameter.FrameCAS = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCAS;
            if (parameter.FrameCAS.AttachObject == null)
            {
                parameter.FrameCAS = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCAS;
            }

            parameter.FrameCAS.WallHeightMMPre = parameter.PreData.WallHeightMM;
            parameter.FrameCAS.WallHeightMM = parameter.CurrentData.WallHeightMM;
            parameter.FrameCAS.ArcHeightMMPre = parameter.PreData.ArcHeightMM;
            parameter.FrameCAS.ArcHeightMM = parameter.CurrentData.ArcHeightMM;
            
            // The arc count and the two arc distances follow the same Pre/current pairing as the
            // heights: Pre gets PreData and the main field gets CurrentData.
            parameter.FrameCAS.UniformCountPre = parameter.PreData.ArcCount;
            parameter.FrameCAS.ArcInSDisMMPre = parameter.PreData.ArcInOutDisMM;
            parameter.FrameCAS.ArcInSFrameDisMMPre = parameter.PreData.ArcFrameMM;

            parameter.FrameCAS.UniformCount = parameter.CurrentData.ArcCount;
            parameter.FrameCAS.ArcInSDisMM = parameter.CurrentData.ArcInOutDisMM;
            parameter.FrameCAS.ArcInSFrameDisMM = parameter.CurrentData.ArcFrameMM;
            
            parameter.FrameCAS.P1MMPre = parameter.PreData.P1MM;
            parameter.FrameCAS.P2MMPre = parameter.PreData.P2MM;
            parameter.FrameCAS.P1MM = parameter.CurrentData.P1MM;
            parameter.FrameCAS.P2MM = parameter.CurrentData.P2MM;
            parameter.FrameCAS.FrameBarJoinType = parameter.CurrentData.BarJonType;
            parameter.FrameCAS.HBarInfoMode = parameter.CurrentData.hBarInfoModeEnum;
            parameter.FrameCAS.VBarInfoMode = parameter.CurrentData.vBarInfoModeEnum;

            // ReCal is bracketed by the canvas's CleanFrameCASVariable and AddFrameCASVariable
            // calls for this parameter. Keep this order when adding steps, so that removal happens
            // before recalculation and re-adding after it.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameCASVariable(parameter);
            parameter.FrameCAS.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameCASVariable(parameter);

            // Runs last, after the canvas has re-added the variables for the recalculated frame.
            parameter.FrameCAS.ReCalArcOutIn();
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_FrameCAS)
		{
            UIFrameCASParameter parameter = _paramterObj;

            if (parameter.FrameCAS == null)
                parameter.FrameCAS = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCAS;
            if (parameter.FrameCAS.AttachObject == null)
            {
                parameter.FrameCAS = VirtualCCHelper.ReleationMap[parameter.TargetID] as FrameCAS;
            }

            // Mirror of Execute. The Pre fields receive CurrentData and the main fields receive
            // PreData, including the arc count and arc distances below.
            parameter.FrameCAS.WallHeightMMPre = parameter.CurrentData.WallHeightMM;
            parameter.FrameCAS.WallHeightMM = parameter.PreData.WallHeightMM;
            parameter.FrameCAS.ArcHeightMMPre = parameter.CurrentData.ArcHeightMM;
            parameter.FrameCAS.ArcHeightMM = parameter.PreData.ArcHeightMM;

            parameter.FrameCAS.UniformCountPre = parameter.CurrentData.ArcCount;
            parameter.FrameCAS.ArcInSDisMMPre = parameter.CurrentData.ArcInOutDisMM;
            parameter.FrameCAS.ArcInSFrameDisMMPre = parameter.CurrentData.ArcFrameMM;

            parameter.FrameCAS.UniformCount = parameter.PreData.ArcCount;
            parameter.FrameCAS.ArcInSDisMM = parameter.PreData.ArcInOutDisMM;
            parameter.FrameCAS.ArcInSFrameDisMM = parameter.PreData.ArcFrameMM;

            parameter.FrameCAS.P1MMPre = parameter.CurrentData.P1MM;
            parameter.FrameCAS.P2MMPre = parameter.CurrentData.P2MM;
            parameter.FrameCAS.P1MM = parameter.PreData.P1MM;
            parameter.FrameCAS.P2MM = parameter.PreData.P2MM;
            parameter.FrameCAS.FrameBarJoinType = parameter.PreData.BarJonType;
            parameter.FrameCAS.HBarInfoMode = parameter.PreData.hBarInfoModeEnum;
            parameter.FrameCAS.VBarInfoMode = parameter.PreData.vBarInfoModeEnum;

            // Same Clean → ReCal → Add → ReCalArcOutIn order as Execute.
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().CleanFrameCASVariable(parameter);
            parameter.FrameCAS.ReCal();
            VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().AddFrameCASVariable(parameter);

            parameter.FrameCAS.ReCalArcOutIn();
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
        // Returns the frame cached on the parameter, which may still be null if neither Execute
        // nor Undo has resolved it.
        return this._paramterObj.FrameCAS;
    }
}
/// <summary>
/// Shifts a bar sideways by a signed offset and sets its alignment. Undo shifts it back by the same
/// amount.
/// </summary>
internal class UpdateCmd_Bar : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIBarParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 501;

    public UpdateCmd_Bar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIBarParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_Bar)
		{
			UIBarParameter parameter = _paramterObj;

			if (parameter.Bar == null)
				parameter.Bar = VirtualCCHelper.ReleationMap[parameter.TargetID] as Bar;
			if (parameter.Bar.AttachObject == null)
			{
				parameter.Bar = VirtualCCHelper.ReleationMap[parameter.TargetID] as Bar;
			}

			// Alignment is taken from CurrentData here and from PreData in Undo.
			parameter.Bar._barAlign = parameter.CurrentData.Align;

			// The offset is scaled by 0.001. The result is formatted with
			// VirtualCCHelper.MAccuracy and parsed back, so the shift keeps only the precision
			// that format allows. For example, an Offset of 25 gives 0.025.
			float de_Value = parameter.CurrentData.Offset;
			de_Value = float.Parse((de_Value * 0.001f).ToString(VirtualCCHelper.MAccuracy));

			// Offsets referenced from Up or Right are negated. With Offset 25 and RefBar Up,
			// de_Value becomes -0.025.
			if (parameter.CurrentData.RefBar == RefBarPos.Up ||
			   parameter.CurrentData.RefBar == RefBarPos.Right)
			{
				de_Value = -de_Value;
			}

			// A horizontal bar moves only along y and a vertical bar only along x. With de_Value =
			// -0.025, a horizontal bar whose P1M is (0, 1) moves P1M to (0, 0.975), and P2M moves
			// the same way.
			if (parameter.Bar.IsHorizontal())
			{
				parameter.Bar.UpdateBar(parameter.Bar.P1M + new Vector2(0, de_Value), parameter.Bar.P2M + new Vector2(0, de_Value));
			}
			else if (parameter.Bar.IsVertical())
			{
				parameter.Bar.UpdateBar(parameter.Bar.P1M + new Vector2(de_Value, 0), parameter.Bar.P2M + new Vector2(de_Value, 0));
			}
			else
			{

			}
			// Called for every orientation, including bars that are neither horizontal nor
			// vertical. Such bars are not moved, but they are still recalculated.
			parameter.Bar.ReCal();
		}
    }

    /// <summary>
    /// Reverses Execute's shift. It recomputes the same de_Value and subtracts it instead of adding
    /// it.
    /// </summary>
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Bar)
        {

			UIBarParameter parameter = _paramterObj;
			
			if (parameter.Bar == null)
				parameter.Bar = VirtualCCHelper.ReleationMap[parameter.TargetID] as Bar;
			if (parameter.Bar.AttachObject == null)
			{
				parameter.Bar = VirtualCCHelper.ReleationMap[parameter.TargetID] as Bar;
			}

			// Only the alignment uses PreData. The shift below is derived from CurrentData again
			// so that it matches what Execute added.
			parameter.Bar._barAlign = parameter.PreData.Align;
			
			// CurrentData's Offset and RefBar are used, not PreData's, because the amount to
			// remove is the amount Execute applied.
			float de_Value = parameter.CurrentData.Offset;
			de_Value = float.Parse((de_Value * 0.001f).ToString(VirtualCCHelper.MAccuracy));
			
			if (parameter.CurrentData.RefBar == RefBarPos.Up ||
			   parameter.CurrentData.RefBar == RefBarPos.Right)
			{
				de_Value = -de_Value;
			}
			
			if (parameter.Bar.IsHorizontal())
			{
				// Subtracting the same vector returns the endpoints to where they were, as long as
				// the bar is still horizontal. With de_Value = -0.025, (0, 0.975) goes back to (0,
				// 1).
				parameter.Bar.UpdateBar(parameter.Bar.P1M - new Vector2(0, de_Value), parameter.Bar.P2M - new Vector2(0, de_Value));
			}
			else if (parameter.Bar.IsVertical())
			{
				parameter.Bar.UpdateBar(parameter.Bar.P1M - new Vector2(de_Value, 0), parameter.Bar.P2M - new Vector2(de_Value, 0));
			}
			else
			{
				
			}			
			// Recalculates for every orientation, as Execute does.
			parameter.Bar.ReCal();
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
    /// Unlike the frame commands, this command returns null, not its target element.
    /// </summary>
    public virtual CCBase GetCCBase() { return null; }
}
/// <summary>
/// Sets or restores a leaf's open way, angle and join type from the snapshots, then recalculates
/// the leaf.
/// </summary>
internal class UpdateCmd_GlassLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIGlassLeafParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 502;

    public UpdateCmd_GlassLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIGlassLeafParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_GlassLeaf)
		{
			// Same lazy lookup and stale-reference refresh as the other commands. It works
			// directly on _paramterObj without a local copy.
			if (_paramterObj.GlassLeaf == null)
				_paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
			if (_paramterObj.GlassLeaf.AttachObject == null)
			{
                _paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
			}

			// The leaf's BarJoinType is fed from the snapshot's _frameJoinType.
			_paramterObj.GlassLeaf.LeafOpenWay = _paramterObj.CurrentData._leafOpenWay;
			_paramterObj.GlassLeaf.Angle = _paramterObj.CurrentData._angle;
			_paramterObj.GlassLeaf.BarJoinType = _paramterObj.CurrentData._frameJoinType;

			_paramterObj.GlassLeaf.ReCal();
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_GlassLeaf)
		{
			if (_paramterObj.GlassLeaf == null)
				_paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
			if (_paramterObj.GlassLeaf.AttachObject == null)
			{
				_paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
			}

			// Undo writes the PreData values into the same three properties. The leaf has no Pre
			// fields, so nothing records the state being left.
			_paramterObj.GlassLeaf.LeafOpenWay = _paramterObj.PreData._leafOpenWay;
			_paramterObj.GlassLeaf.Angle = _paramterObj.PreData._angle;
			_paramterObj.GlassLeaf.BarJoinType = _paramterObj.PreData._frameJoinType;
			
			_paramterObj.GlassLeaf.ReCal();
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
    /// Returns null, like the other non-frame commands.
    /// </summary>
    public virtual CCBase GetCCBase() { return null; }
}
/// <summary>
/// Sets or restores a leaf-in-leaf's open method, open way, angle and join type.
/// </summary>
internal class UpdateCmd_LeafInLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UILeafInLeafParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 515;

    public UpdateCmd_LeafInLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UILeafInLeafParameter;
    }

    public void Execute()
    {
		// The guard checks for Update_GlassLeafInLeaf; any other parameter type makes Execute a
		// no-op.
		if (_paramterObj.type == CommandType.Update_GlassLeafInLeaf)
		{
			if (_paramterObj.LeafInLeaf == null)
				_paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
			if (_paramterObj.LeafInLeaf.AttachObject == null)
			{
				_paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
			}

			// Assigns all four values before ReCal, so the recalculation sees the whole new state.
			_paramterObj.LeafInLeaf.LeafInLeafOpenMethod = _paramterObj.CurrentData._leafInLeafOpenMethod;
            _paramterObj.LeafInLeaf.LeafOpenWay = _paramterObj.CurrentData._leafOpenWay;
            _paramterObj.LeafInLeaf.Angle = _paramterObj.CurrentData._angle;
            _paramterObj.LeafInLeaf._frameJoinType = _paramterObj.CurrentData._frameJoinType;

			_paramterObj.LeafInLeaf.ReCal();
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_GlassLeafInLeaf)
		{
			if (_paramterObj.LeafInLeaf == null)
				_paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
			if (_paramterObj.LeafInLeaf.AttachObject == null)
			{
				_paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
			}

			// Undo writes the PreData values into the same four fields.
			_paramterObj.LeafInLeaf.LeafInLeafOpenMethod = _paramterObj.PreData._leafInLeafOpenMethod;
			_paramterObj.LeafInLeaf.LeafOpenWay = _paramterObj.PreData._leafOpenWay;
            _paramterObj.LeafInLeaf.Angle = _paramterObj.PreData._angle;
            _paramterObj.LeafInLeaf._frameJoinType = _paramterObj.PreData._frameJoinType;

			_paramterObj.LeafInLeaf.ReCal();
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
    /// Returns null, like the other non-frame commands.
    /// </summary>
    public virtual CCBase GetCCBase() { return null; }
}
/// <summary>
/// Sets or restores a double leaf's open method, angle and join type.
/// </summary>
internal class UpdateCmd_DoubleLeaf : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIDoubleLeafParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 503;

    public UpdateCmd_DoubleLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIDoubleLeafParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_DoubleLeaf)
		{
			if (_paramterObj.DoubleLeaf == null)
				_paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
			if (_paramterObj.DoubleLeaf.AttachObject == null)
			{
				_paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
			}

			// The snapshot's _leafOpenMethod feeds the element's _OpenMethod field; the join type
			// again comes from _frameJoinType.
			_paramterObj.DoubleLeaf._OpenMethod = _paramterObj.CurrentData._leafOpenMethod;
			_paramterObj.DoubleLeaf._angle = _paramterObj.CurrentData._angle;
            _paramterObj.DoubleLeaf.BarJoinType = _paramterObj.CurrentData._frameJoinType;

			_paramterObj.DoubleLeaf.ReCal();
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_DoubleLeaf)
		{
			if (_paramterObj.DoubleLeaf == null)
				_paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
			if (_paramterObj.DoubleLeaf.AttachObject == null)
			{
				_paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
			}

			// Undo writes the same three fields from PreData, then recalculates.
			_paramterObj.DoubleLeaf._OpenMethod = _paramterObj.PreData._leafOpenMethod;
			_paramterObj.DoubleLeaf._angle = _paramterObj.PreData._angle;
			_paramterObj.DoubleLeaf.BarJoinType = _paramterObj.PreData._frameJoinType;

			_paramterObj.DoubleLeaf.ReCal();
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
    /// Returns null, like the other non-frame commands.
    /// </summary>
    public virtual CCBase GetCCBase() { return null; }
}
/// <summary>
/// Sets or restores a sash's count, pathway type, join type and open way. Unlike the other
/// commands, it hands the work to the DesignCanvas instead of calling ReCal itself.
/// </summary>
internal class UpdateCmd_Sash : ICCCmd
{
    [SerializeField]
    private int id;
    [SerializeField]
    private UIBaseSashParameter _paramterObj;
    /// <summary>
    /// Identifier returned by GetCmdID for this command type.
    /// </summary>
    public int cmdID = 504;

    public UpdateCmd_Sash(int _id, BaseParameter paramterObj)
    {
        id = _id;
        this._paramterObj = paramterObj as UIBaseSashParameter;
    }

    public void Execute()
    {
		if (_paramterObj.type == CommandType.Update_Sash)
		{
			if (_paramterObj.BaseSash == null)
				_paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
			if (_paramterObj.BaseSash.AttachObject == null)
			{
				_paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
			}
			
			// These fields are set on the cached sash first. UpdateSash then receives both the
			// parameter and the CurrentData snapshot.
			_paramterObj.BaseSash.Count = _paramterObj.CurrentData.count;
			_paramterObj.BaseSash._pathWayType = _paramterObj.CurrentData.pathWayType;
			_paramterObj.BaseSash.BarJoinType = _paramterObj.CurrentData.frameJoinType;
			_paramterObj.BaseSash._leafOpenWay = _paramterObj.CurrentData.leafOpenWay;

			// update all sashes
			VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().UpdateSash(_paramterObj, _paramterObj.CurrentData);
		}
    }

    public void Undo()
    {
		if (_paramterObj.type == CommandType.Update_Sash)
		{
			if (_paramterObj.BaseSash == null)
				_paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
			if (_paramterObj.BaseSash.AttachObject == null)
			{
				_paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
			}
			
			// Undo does the same with PreData and passes PreData to UpdateSash.
			_paramterObj.BaseSash.Count = _paramterObj.PreData.count;
			_paramterObj.BaseSash._pathWayType = _paramterObj.PreData.pathWayType;
			_paramterObj.BaseSash.BarJoinType = _paramterObj.PreData.frameJoinType;
			_paramterObj.BaseSash._leafOpenWay = _paramterObj.PreData.leafOpenWay;
			
			// update all sashes
		    VirtualCCHelper.RootGroup.GetComponent<DesignCanvas>().UpdateSash(_paramterObj, _paramterObj.PreData);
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
    /// Returns null, like the other non-frame commands.
    /// </summary>
    public virtual CCBase GetCCBase() { return null; }
}
