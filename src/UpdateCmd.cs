/*
 * Applies one property edit to a drawn element and reverts it. The paramter's cmdType picks a
 * branch. Each branch casts paramter to its concrete UI parameter type, finds the live object in
 * VirtualSunHouseHelper.GALSARENReleationMap by TargetID when the cached reference is missing,
 * copies values onto it, and recalculates it. Execute copies CurrentData, or HGT and VGT for glass
 * and glass sashes. Undo copies PreData, or PreHGT and PreVGT. Both snapshots must therefore be
 * filled before the command runs. GetTargetID reports which element an edit touches.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine;

/// <summary>
/// 更新命令
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
class UpdateCmd : Cmd
{
    [JsonProperty]
    public int id;
    /// <summary>
    /// Must be the concrete UI parameter subclass that matches cmdType, or the cast at the start of
    /// the chosen branch throws InvalidCastException.
    /// </summary>
    [JsonProperty]
    public AnyBaseParameter paramter;

    /// <summary>
    /// Leaves id and paramter at their defaults. Execute, Undo and GetTargetID read
    /// paramter.cmdType first, so paramter must be set before any of them is called.
    /// </summary>
    public UpdateCmd()
    {
        this.TypeName = this.GetType().Name;
    }

    public UpdateCmd(int _id, AnyBaseParameter paramterObj)
    {
        this.TypeName = this.GetType().Name;
        this.id = _id;
        this.paramter = paramterObj;
    }

    /// <summary>
    /// Runs at most one branch. A cmdType that matches no branch makes Execute do nothing.
    /// </summary>
    public override void Execute()
    {
        if (paramter.cmdType == SHCommandType.Update_AnyBar)
        {
            // In each lookup the explicit cast binds before the as operator. A map entry of
            // another type therefore throws InvalidCastException rather than giving null.
            UIAnyBarParameter _targetParameter = (UIAnyBarParameter)paramter;
            // A cached target is reused; it is looked up again in GALSARENReleationMap only when it is
            // missing or has no AttachObject, so a parameter restored from JSON gets bound to the
            // live object.
            if(_targetParameter.Bar==null)
                _targetParameter.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID]as MullionBar;
            if (_targetParameter.Bar.AttachObject == null) //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
                _targetParameter.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as MullionBar;
            // The bar is moved to the new end points and recalculated first. Only then does
            // OwnFrame.ReCalHoleAndGalsarenDraw run on the bar's own frame.
            _targetParameter.Bar.UpdateVector(_targetParameter.CurrentData.P1Vector, _targetParameter.CurrentData.P2Vector);
            _targetParameter.Bar.ReCal();
            _targetParameter.Bar.OwnFrame.ReCalHoleAndGalsarenDraw();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameBar)
        {
            // Only the frame bar at Index gets CurrentData.ArcHeightM. Index must lie within
            // FrameBarGroup or the indexer throws. The whole frame, not the single bar, is then
            // recalculated.
            UIAnyFrameBarParameter _targetParameter = (UIAnyFrameBarParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null) 
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            _targetParameter.Frame.FrameBarGroup[_targetParameter.Index].HeightM = _targetParameter.CurrentData.ArcHeightM;
            _targetParameter.Frame.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyLeaf)
        {
            UIAnyLeafParameter _targetParameter = (UIAnyLeafParameter)paramter;
            if (_targetParameter.GlassLeaf == null)
                _targetParameter.GlassLeaf = (AnyLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyLeaf;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.GlassLeaf.AttachObject == null)
                _targetParameter.GlassLeaf = (AnyLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyLeaf;
            // Execute copies the open way, angle, join type, HGT and VGT, and the matching Undo
            // branch restores the same values from PreData.
            _targetParameter.GlassLeaf.LeafOpenWay = _targetParameter.CurrentData.leafOpenWay;
            _targetParameter.GlassLeaf.Angle = _targetParameter.CurrentData.angle;
            _targetParameter.GlassLeaf.BarJoinType = _targetParameter.CurrentData.frameJoinType;
            _targetParameter.GlassLeaf.HGT = _targetParameter.CurrentData.HGT;
            _targetParameter.GlassLeaf.VGT = _targetParameter.CurrentData.VGT;
            // ReCal runs once, after all five leaf properties are set.
            _targetParameter.GlassLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFoldableLeaf)
        {
            // For a foldable leaf group, only the open method is edited.
            UIAnyFoldableLeafParameter _targetParameter = (UIAnyFoldableLeafParameter)paramter;
            if (_targetParameter.GlassLeaf == null)
                _targetParameter.GlassLeaf = (AnyFoldableLeafGroup)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFoldableLeafGroup;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.GlassLeaf.AttachObject == null)
                _targetParameter.GlassLeaf = (AnyFoldableLeafGroup)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFoldableLeafGroup;
            _targetParameter.GlassLeaf.OpenMethod = _targetParameter.CurrentData.leafOpenMethod;
            _targetParameter.GlassLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyPosPoint)
        {
            UIAnyPosPointParameter _targetParameter = (UIAnyPosPointParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            // A position point takes the join type of the CurrentData.PosItemParaList entry whose
            // index equals its Index. Points with no matching entry keep their join type, and if
            // two entries share an index, FindIndex uses the first. Example: for points 0, 1 and 2
            // and entries for 2 and 0, only points 0 and 2 change.
            _targetParameter.Frame.PosPointList.ForEach(item =>
            {
                 int index =_targetParameter.CurrentData.PosItemParaList.FindIndex(x => x.index == item.Index);
                if (index >= 0)
                {
                    item.AnyBarJoinType = _targetParameter.CurrentData.PosItemParaList[index].anyBarJoinType;
                }

            });
            // The frame is recalculated once, after every point has been visited.
            _targetParameter.Frame.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyBarList)
        {
            UIAnyBarListParameter _targetParameter = (UIAnyBarListParameter)paramter;
            // Each bar in the list is bound, moved and recalculated on its own, using its own
            // TargetID and snapshots. Every item triggers its own frame redraw, so a frame that
            // holds several listed bars is redrawn once per bar.
            _targetParameter.AnyBarList.ForEach(item =>
            {
                if (item.Bar == null)
                    item.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[item.TargetID] as MullionBar;
                //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
                if (item.Bar.AttachObject == null)
                    item.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[item.TargetID] as MullionBar;
                item.Bar.UpdateVector(item.CurrentData.P1Vector, item.CurrentData.P2Vector);
                item.Bar.ReCal();
                item.Bar.OwnFrame.ReCalHoleAndGalsarenDraw();
            });
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameValue)
        {
            // The AnyFrame branch binds the same way as the others, but the update below is
            // additionally gated on the frame's TypeName.
            UIAnyFrameParameter _targetParameter = (UIAnyFrameParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (AnyFrame)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFrame;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null)
                _targetParameter.Frame = (AnyFrame)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFrame;

            // A frame whose TypeName is not exactly "AnyFrame" is left unchanged, and no error is
            // raised.
            if (_targetParameter.Frame.TypeName == "AnyFrame")
            {
                AnyFrame Frame = _targetParameter.Frame as AnyFrame;
                Frame.AnyFrameParameter = _targetParameter.CurrentData;
                Frame.ReCal();
            }
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyDoubleLeaf)
        {
            // Sets the same fields as the single leaf. The difference is that the open method goes
            // to OpenMethod from leafOpenMethod.
            UIAnyDoubleLeafParameter _targetParameter = (UIAnyDoubleLeafParameter)paramter;
            if (_targetParameter.DoubleLeaf == null)
                _targetParameter.DoubleLeaf = (AnyDoubleLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyDoubleLeaf;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.DoubleLeaf.AttachObject == null)
                _targetParameter.DoubleLeaf = (AnyDoubleLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyDoubleLeaf;
            _targetParameter.DoubleLeaf.OpenMethod = _targetParameter.CurrentData.leafOpenMethod;
            _targetParameter.DoubleLeaf.Angle = _targetParameter.CurrentData.angle;
            _targetParameter.DoubleLeaf.BarJoinType = _targetParameter.CurrentData.frameJoinType;
            _targetParameter.DoubleLeaf.HGT = _targetParameter.CurrentData.HGT;
            _targetParameter.DoubleLeaf.VGT = _targetParameter.CurrentData.VGT;
            _targetParameter.DoubleLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyGlass)
        {
            UIAnyGlassParameter _targetParameter = (UIAnyGlassParameter)paramter;
            // Unlike the branches above, a cached glass is looked up only when it is null and is
            // not looked up again when detached. The target must be present in the map.
            if (_targetParameter.AnyGlass == null)
            {
                _targetParameter.AnyGlass = (AnyGlass)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyGlass;
                if (_targetParameter.AnyGlass!=null)
                {
                    Debug.Log("has find anyglass");
                }
            }
            // HGT and VGT are read from the parameter itself, not from a CurrentData snapshot; Undo
            // restores PreHGT and PreVGT.
            _targetParameter.AnyGlass.HGT = _targetParameter.HGT;
            _targetParameter.AnyGlass.VGT = _targetParameter.VGT;
            // Cal is called before ReCal, in the same order in Execute and in Undo.
            _targetParameter.AnyGlass.Cal();
            _targetParameter.AnyGlass.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyGlassSashs)
        {
            // Follows the same steps as the glass branch, but for an AnyGlassSashs target.
            UIAnyGlassSashsParameter _targetParameter = (UIAnyGlassSashsParameter)paramter;
            if (_targetParameter.AnyGlassSashs == null)
            {
                _targetParameter.AnyGlassSashs = (AnyGlassSashs)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyGlassSashs;
                if (_targetParameter.AnyGlassSashs != null)
                {
                    Debug.Log("has find anyglass");
                }
            }
            _targetParameter.AnyGlassSashs.HGT = _targetParameter.HGT;
            _targetParameter.AnyGlassSashs.VGT = _targetParameter.VGT;
            _targetParameter.AnyGlassSashs.Cal();
            _targetParameter.AnyGlassSashs.ReCal();
        }
    }

    /// <summary>
    /// Mirrors Execute but applies PreData, or PreHGT and PreVGT for glass and glass sashes.
    /// </summary>
    public override void Undo()
    {
        // Each branch binds its target the same way Execute does. Undo therefore does not depend
        // on Execute having cached the object first.
        if (paramter.cmdType == SHCommandType.Update_AnyBar)
        {
            UIAnyBarParameter _targetParameter = (UIAnyBarParameter)paramter;
            if (_targetParameter.Bar == null)
                _targetParameter.Bar = ((MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as MullionBar);
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Bar.AttachObject == null)
                _targetParameter.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as MullionBar;
            // Moves the bar back to the end points recorded in PreData, then redraws the bar's
            // frame as in Execute.
            _targetParameter.Bar.UpdateVector(_targetParameter.PreData.P1Vector, _targetParameter.PreData.P2Vector);
            _targetParameter.Bar.ReCal();
            _targetParameter.Bar.OwnFrame.ReCalHoleAndGalsarenDraw();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameBar)
        {
            UIAnyFrameBarParameter _targetParameter = (UIAnyFrameBarParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            // Restores PreData.ArcHeightM to the same Index that Execute changed.
            _targetParameter.Frame.FrameBarGroup[_targetParameter.Index].HeightM = _targetParameter.PreData.ArcHeightM;
            _targetParameter.Frame.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyLeaf)
        {
            UIAnyLeafParameter _targetParameter = (UIAnyLeafParameter)paramter;
            if (_targetParameter.GlassLeaf == null)
                _targetParameter.GlassLeaf = (AnyLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyLeaf;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.GlassLeaf.AttachObject == null)
                _targetParameter.GlassLeaf = (AnyLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyLeaf;
            _targetParameter.GlassLeaf.LeafOpenWay = _targetParameter.PreData.leafOpenWay;
            _targetParameter.GlassLeaf.Angle = _targetParameter.PreData.angle;
            _targetParameter.GlassLeaf.BarJoinType = _targetParameter.PreData.frameJoinType;
            _targetParameter.GlassLeaf.HGT = _targetParameter.PreData.HGT;
            _targetParameter.GlassLeaf.VGT = _targetParameter.PreData.VGT;
            _targetParameter.GlassLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFoldableLeaf)
        {
            UIAnyFoldableLeafParameter _targetParameter = (UIAnyFoldableLeafParameter)paramter;
            if (_targetParameter.GlassLeaf == null)
                _targetParameter.GlassLeaf = (AnyFoldableLeafGroup)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFoldableLeafGroup;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.GlassLeaf.AttachObject == null)
                _targetParameter.GlassLeaf = (AnyFoldableLeafGroup)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFoldableLeafGroup;
            _targetParameter.GlassLeaf.OpenMethod = _targetParameter.PreData.leafOpenMethod;
            _targetParameter.GlassLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyPosPoint)
        {
            UIAnyPosPointParameter _targetParameter = (UIAnyPosPointParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null)
                _targetParameter.Frame = (FrameBase)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as FrameBase;
            // Only points whose Index appears in PreData.PosItemParaList are reverted. Any other
            // point keeps the join type it has now.
            _targetParameter.Frame.PosPointList.ForEach(item =>
            {
                int index = _targetParameter.PreData.PosItemParaList.FindIndex(x => x.index == item.Index);
                if (index >= 0)
                {
                    item.AnyBarJoinType = _targetParameter.PreData.PosItemParaList[index].anyBarJoinType;
                }

            });
            _targetParameter.Frame.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyBarList)
        {
            UIAnyBarListParameter _targetParameter = (UIAnyBarListParameter)paramter;
            // Bars are restored in list order, each followed by its own frame redraw.
            _targetParameter.AnyBarList.ForEach(item =>
            {
                if (item.Bar == null)
                    item.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[item.TargetID] as MullionBar;
                if (item.Bar.AttachObject == null)
                    item.Bar = (MullionBar)VirtualSunHouseHelper.GALSARENReleationMap[item.TargetID] as MullionBar;
                item.Bar.UpdateVector(item.PreData.P1Vector, item.PreData.P2Vector);
                item.Bar.ReCal();
                item.Bar.OwnFrame.ReCalHoleAndGalsarenDraw();
            });
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameValue)
        {
            UIAnyFrameParameter _targetParameter = (UIAnyFrameParameter)paramter;
            if (_targetParameter.Frame == null)
                _targetParameter.Frame = (AnyFrame)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFrame;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.Frame.AttachObject == null)
                _targetParameter.Frame = (AnyFrame)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyFrame;

            // The same TypeName gate as in Execute applies. A frame of another TypeName is not
            // reverted.
            if (_targetParameter.Frame.TypeName == "AnyFrame")
            {
                AnyFrame Frame = _targetParameter.Frame as AnyFrame;
                Frame.AnyFrameParameter = _targetParameter.PreData;
                Frame.ReCal();
            }
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyDoubleLeaf)
        {
            UIAnyDoubleLeafParameter _targetParameter = (UIAnyDoubleLeafParameter)paramter;
            if (_targetParameter.DoubleLeaf == null)
                _targetParameter.DoubleLeaf = (AnyDoubleLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyDoubleLeaf;
            //-为了支持抽象模型操作，保证能拿到bar对象的attachobject
            if (_targetParameter.DoubleLeaf.AttachObject == null)
                _targetParameter.DoubleLeaf = (AnyDoubleLeaf)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyDoubleLeaf;
            _targetParameter.DoubleLeaf.OpenMethod = _targetParameter.PreData.leafOpenMethod;
            _targetParameter.DoubleLeaf.Angle = _targetParameter.PreData.angle;
            _targetParameter.DoubleLeaf.BarJoinType = _targetParameter.PreData.frameJoinType;
            _targetParameter.DoubleLeaf.HGT = _targetParameter.PreData.HGT;
            _targetParameter.DoubleLeaf.VGT = _targetParameter.PreData.VGT;
            _targetParameter.DoubleLeaf.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyGlass)
        {
            UIAnyGlassParameter _targetParameter = (UIAnyGlassParameter)paramter;
            // As in Execute, the glass is looked up only when the cached reference is null.
            if (_targetParameter.AnyGlass == null)
                _targetParameter.AnyGlass = (AnyGlass)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyGlass;
            _targetParameter.AnyGlass.HGT = _targetParameter.PreHGT;
            _targetParameter.AnyGlass.VGT = _targetParameter.PreVGT;
            _targetParameter.AnyGlass.Cal();
            _targetParameter.AnyGlass.ReCal();
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyGlassSashs)
        {
            UIAnyGlassSashsParameter _targetParameter = (UIAnyGlassSashsParameter)paramter;
            if (_targetParameter.AnyGlassSashs == null)
                _targetParameter.AnyGlassSashs = (AnyGlassSashs)VirtualSunHouseHelper.GALSARENReleationMap[_targetParameter.TargetID] as AnyGlassSashs;
            // Restores the values that were held before the edit, then calls Cal and ReCal as
            // Execute does.
            _targetParameter.AnyGlassSashs.HGT = _targetParameter.PreHGT;
            _targetParameter.AnyGlassSashs.VGT = _targetParameter.PreVGT;
            _targetParameter.AnyGlassSashs.Cal();
            _targetParameter.AnyGlassSashs.ReCal();
        }
    }

    /// <summary>
    /// Serializes through CCJsonHelper. The JsonObject OptIn attribute marks id and paramter as the
    /// members Newtonsoft.Json would write.
    /// </summary>
    public override string SaveToString()
    {
        return CCJsonHelper.ToJson(this);
    }

    public override string GetCmdType()
    {
		return this.GetType().Name;
    }

    /// <summary>
    /// For a single-target edit, returns the parameter's TargetID; for example, an Update_AnyLeaf
    /// edit of element 42 returns 42. A bar-list edit, which touches several bars, returns 999.
    /// Glass, glass-sash and any unmatched type fall through to -1.
    /// </summary>
    public override int GetTargetID()
    {
        if (paramter.cmdType == SHCommandType.Update_AnyBar)
        {
            UIAnyBarParameter _targetParameter = (UIAnyBarParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameBar)
        {
            UIAnyFrameBarParameter _targetParameter = (UIAnyFrameBarParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyLeaf)
        {
            UIAnyLeafParameter _targetParameter = (UIAnyLeafParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFoldableLeaf)
        {
            UIAnyFoldableLeafParameter _targetParameter = (UIAnyFoldableLeafParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyPosPoint)
        {
            UIAnyPosPointParameter _targetParameter = (UIAnyPosPointParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyBarList)
        {
            UIAnyBarListParameter _targetParameter = (UIAnyBarListParameter)paramter;
            return 999;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyFrameValue)
        {
            UIAnyFrameParameter _targetParameter = (UIAnyFrameParameter)paramter;
            return _targetParameter.TargetID;
        }
        else if (paramter.cmdType == SHCommandType.Update_AnyDoubleLeaf)
        {
            UIAnyDoubleLeafParameter _targetParameter = (UIAnyDoubleLeafParameter)paramter;
            return _targetParameter.TargetID;
        }
        return -1;
    }

    public override GALSARENBase GetCCBase()
    {
        return null;
    }
}
