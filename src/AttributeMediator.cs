/*
 * Links the attribute panel to the rest of the app: it remembers the last object selected, shows
 * that object's panel, and turns panel edits into model calls or app events. Selection arrives as
 * context SelectEvents; most handlers store the bean in a field and then call the matching
 * AttributeView update method. Edit controls raise view events. Their handlers either act on the
 * event's bean through SunHouseBean.Cur() or send a more specific event. The global delete key is
 * the one path that reads the stored fields, picking one by the panel controller's selected index,
 * so a select event must come first. Undo, redo, exit-op and unselect-all hide the panel.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.App.Core;
using FairyGUI;
using strange.extensions.mediation.impl;
using SunHouse.Bean;
using SunHouse.Event;
using SunHouse.View;
using UnityEngine;

public class AttributeMediator : BaseMediator
{
    /// <summary>
    /// Injected panel view. Handlers use it to show or hide the panel, and OnGlobleDelete reads its
    /// controller index to learn which kind of object is on display.
    /// </summary>
    [Inject] public AttributeView AttributeView;

    /// <summary>
    /// Last selected bean of each kind, written only by the OnSelect handlers and read by
    /// OnGlobleDelete. Neither UnSelectAll nor a deletion clears them, so each field keeps its last
    /// value until another selection of the same kind replaces it.
    /// </summary>
    public SunHouseVertexBean SunHouseVertexBean;
    public SunHouseLiangBean SunHouseLiangBean;
    public SunHousePlaneBean SunHousePlaneBean;
    public FlumeBean FlumeBean;
    public DecorationBean DecorationBean;
    public LengthDimensionBean LengthDimenisonBean;
    public TextDimensionBean TextDimensionBean;
    public CustomTextureBean CustomTextureBean;
    public CanvasLineBean CanvasLineBean;
    public VTextBean VTextBean;

    /// <summary>
    /// Stored on stair and downpipe selection like the fields above. OnGlobleDelete has no case for
    /// stairs or downpipes; they are removed through their own panel events.
    /// </summary>
    public StairsBean StairBean;
    public DownpipeBean DownpipeBean;

    /// <summary>
    /// Registers three groups of handlers: view listeners for edits made in the panel, context
    /// listeners for SelectEvents that fill the stored fields and the panel, and context listeners
    /// for delete, undo, redo and exit-op that act on or hide the panel.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        AddViewListener<VertexAttributeEvent>(VertexAttributeEvent.Type.ChangeHeight, OnChangeHeight);
        AddViewListener<VertexAttributeEvent>(VertexAttributeEvent.Type.Del, OnDelVertex);

        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.ChangeHeight, OnChangeLiangHeight);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.Del, OnDelLiang);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.Dengfen, OnDengfenLiang);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.ChangeXingCai, OnChangeLiangXingcai);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.ChangeLenStart, OnChangeLiangStart);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.ChangeLenEnd, OnChangeLiangEnd);
        AddViewListener<LiangAttributeEvent>(LiangAttributeEvent.Type.ChangeStartAndEnd, OnChangeStartAndEnd);

        AddViewListener<PlaneAttributeEvent>(PlaneAttributeEvent.Type.EditWithCC, EditPlaneWithCC);
        AddViewListener<PlaneAttributeEvent>(PlaneAttributeEvent.Type.SetHu, OnSetHu);
        AddViewListener<PlaneAttributeEvent>(PlaneAttributeEvent.Type.ChangeMaterial, OnChangeCCModelMat);

        AddViewListener<WallAttributeEvent>(WallAttributeEvent.Type.ChangePos, OnChangePos);
        AddViewListener<WallAttributeEvent>(WallAttributeEvent.Type.ChangeSize, OnChangeSize);
        AddViewListener<WallAttributeEvent>(WallAttributeEvent.Type.Delete, OnDeleteWall);

        AddViewListener<DecorationAttributeEvent>(DecorationAttributeEvent.Type.Delete, OnDeleteDecoration);
        AddViewListener<DecorationAttributeEvent>(DecorationAttributeEvent.Type.SetHeight, OnSetHeight);
        AddViewListener<DecorationAttributeEvent>(DecorationAttributeEvent.Type.Rotate, OnRotateDecoration);
        AddViewListener<DecorationAttributeEvent>(DecorationAttributeEvent.Type.Scale, OnScaleDecoration);
        AddViewListener<DecorationAttributeEvent>(DecorationAttributeEvent.Type.ShowCloneDirec, OnShowCloneDirec);

        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.Delete, OnDeleteVText);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetFont, OnSetVTextFont);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetText, OnSetVTextText);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.Rotate, OnRotateVText);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetSize, OnSetVTextSize);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetThick, OnSetVTextThick);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetFaceMaterial, OnSetVTextFaceMaterial);
        AddViewListener<VTextAttributeEvent>(VTextAttributeEvent.Type.SetEdgeMaterial, OnSetVTextEdgeMaterial);

        AddViewListener<EnvironmentEvent>(EnvironmentEvent.Type.UpdateEnv, OnChangeEvn);

        AddViewListener<FlumeAttributeEvent>(FlumeAttributeEvent.Type.Flip, OnFlipFlume);
        AddViewListener<FlumeAttributeEvent>(FlumeAttributeEvent.Type.Remove, OnRemoveFlume);
        AddViewListener<FlumeAttributeEvent>(FlumeAttributeEvent.Type.UpdateXC, OnUpdateXC);

        AddViewListener<DownpipeAttributeEvent>(DownpipeAttributeEvent.Type.Update, OnUpdateDownPipe);
        AddViewListener<DownpipeAttributeEvent>(DownpipeAttributeEvent.Type.Remove, OnRemoveDownpipe);

        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.Delete, OnDeleteDimension);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.UpdatelenthText,
            OnChangeLengthText);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.UpdateOffsetDis,
            OnChangeOffsetDis);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.UpdateOffsetIndex,
            OnSwitchOffsetIndex);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.Update, OnUpdate);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.SetLookAtCamera, OnSetLookAtCamera);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.SetFontSize, OnSetLengthDimensionFontSize);
        AddViewListener<LengthDimensionAttributeEvent>(LengthDimensionAttributeEvent.Type.SetColorIndex, OnSetLengthDimensionColorIndex);

        AddViewListener<TextDimensionAttributeEvent>(TextDimensionAttributeEvent.Type.Delete, OnDeleteTextDimension);
        AddViewListener<TextDimensionAttributeEvent>(TextDimensionAttributeEvent.Type.UpdateTextPos,
            OnUpdateTextDimensionPos);
        AddViewListener<TextDimensionAttributeEvent>(TextDimensionAttributeEvent.Type.EditText, EditText);

        AddViewListener<StairAttributeEvent>(StairAttributeEvent.Type.Delete, OnDeleteStair);
        // Selection comes through context listeners rather than from the view, so selecting an
        // object anywhere that raises these events drives this panel.
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectLiang, OnSelectLiang);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectPlane, OnSelectPlane);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectVertex, OnSelectVertex);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectWall, OnSelectWall);

        AddContextListener<SelectEvent>(SelectEvent.Type.SelectLine, OnSelectLine);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectDecoration, OnSelectDecoration);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectFlume, OnSelectFlume);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectDownpipe, OnSelectDownpipe);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectCustomFlowPath, OnSelectCustomFlowPath);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectLengthDimension, OnSelectDimension);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectEnvironment, OnSelectEnvironment);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectTextDimension, OnSelectTextDimension);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectCustomTexture, OnSelectCustomTexture);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectVText, OnSelectVText);
        AddContextListener<SelectEvent>(SelectEvent.Type.SelectStair, OnSelectStair);
        AddContextListener<SelectEvent>(SelectEvent.Type.UnSelectAll, OnUnSelectAll);

        // 这个空格事件比较多, 剥离出来
        AddContextListener<global::SunHouse.Event.DeleteEvent>(global::SunHouse.Event.DeleteEvent.Type.Globle, OnGlobleDelete);

        AddContextListener(ShortcutsEvent.Type.Redo, () =>
        {
            // 快捷键有冲突.
            AttributeView.HideAll();
        });
        AddContextListener(ShortcutsEvent.Type.Undo, () =>
        {
            // 快捷键有冲突.
            AttributeView.HideAll();
        });
        // Leaving the current operation clears the panel too, the same as undo and redo.
        AddContextListener(SunHouseOpEvent.Type.ExitOp, () =>
        {
            AttributeView.HideAll();
        });
    }

    /// <summary>
    /// The VText handlers forward only obj.Bean under a matching VTextEvent type, so the new
    /// thickness, size, angle, text or font must travel on the bean itself.
    /// </summary>
    private void OnSetVTextThick(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateDepth, obj.Bean));
    }

    private void OnSetVTextSize(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateSize, obj.Bean));
    }

    private void OnRotateVText(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.Rotate, obj.Bean));
    }

    private void OnSetVTextText(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateText, obj.Bean));
    }

    private void OnSetVTextFont(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateFont, obj.Bean));
    }

    private void OnSetVTextFaceMaterial(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateMaterial, obj.Bean));
    }
    /// <summary>
    /// Face and edge material edits both send UpdateMaterial, so a listener cannot tell which side
    /// changed from the event type alone.
    /// </summary>
    private void OnSetVTextEdgeMaterial(VTextAttributeEvent obj)
    {
        App.Dispatch(new VTextEvent(VTextEvent.Type.UpdateMaterial, obj.Bean));
    }


    /// <summary>
    /// Deletes through the model directly rather than by event, then hides the panel because its
    /// bean was just removed.
    /// </summary>
    private void OnDeleteVText(VTextAttributeEvent obj)
    {
        SunHouseBean.Cur().DelVText(obj.Bean);
        AttributeView.HideAll();
    }


    private void OnShowCloneDirec(DecorationAttributeEvent obj)
    {
        App.Dispatch(new DecorationEvent(DecorationEvent.Type.ShowDirecBtns, obj.DecorationBean, obj.CloneInfo));
    }

    /// <summary>
    /// Passes the IsLookAtCamera flag as the extra argument. The font-size, colour, update and
    /// delete dimension handlers send only the bean.
    /// </summary>
    private void OnSetLookAtCamera(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.SetLookAtCamera, obj.Bean, obj.IsLookAtCamera));
    }

    private void OnUpdate(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.Update, obj.Bean));
    }

    /// <summary>
    /// Delete-key handler for whichever panel page is showing. The controller's selectedIndex picks
    /// the stored field to delete, so the index must match the field last set by a select event.
    /// Indices with no case, such as 0, 4, 9 or 12, do nothing.
    /// </summary>
    private void OnGlobleDelete(global::SunHouse.Event.DeleteEvent obj)
    {
        switch (AttributeView.View()._AttributeCtr.selectedIndex)
        {
            // Vertex and beam go through DeleteEvent, as their panel delete buttons do. The move
            // axis and panel are then hidden so neither stays on a removed object.
            case 1:
                //顶点
                Dispatch(new global::SunHouse.Event.DeleteEvent(global::SunHouse.Event.DeleteEvent.Type.DelVertex,
                    SunHouseVertexBean));
                Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
                AttributeView.HideAll();

                break;
            case 2:
                //梁
                Dispatch(new global::SunHouse.Event.DeleteEvent(global::SunHouse.Event.DeleteEvent.Type.DelLiang,
                    SunHouseLiangBean));
                Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
                AttributeView.HideAll();

                break;
            // Plane deletion goes straight to the model and, unlike the vertex, beam and
            // decoration cases, leaves the panel open.
            case 3:
                //平面
                SunHouseBean.Cur().DelPlane(SunHousePlaneBean);
                break;

            // Null-checked because CanvasLineBean stays null until OnSelectLine has run at least
            // once.
            case 5: //画布线
                if (CanvasLineBean != null) SunHouseBean.Cur().CanvasBean.DelLine(CanvasLineBean);
                break;
            case 6: //装饰物
                SunHouseBean.Cur().DelDecoration(DecorationBean);
                AttributeView.HideAll();
                break;
            case 7: //水路
                SunHouseBean.Cur().DelFlume(FlumeBean, true);
                break;
            // Dimension cases send UnSelectAll instead of calling HideAll, so other selection
            // listeners are reset as well.
            case 8: //线段标
                SunHouseBean.Cur().DelDimension(LengthDimenisonBean);

                App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));

                break;
            case 10: //文字标
                SunHouseBean.Cur().DelTextDimension(TextDimensionBean);


                App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));


                break;
            // Deletes and unselects only when a texture has been stored; with null nothing happens
            // and the panel stays.
            case 11: //画布贴图
                if (CustomTextureBean != null)
                {
                    SunHouseBean.Cur().DelCustomTexture(CustomTextureBean);
                    App.Dispatch(new SelectEvent(SelectEvent.Type.UnSelectAll));
                }

                break;

            // Same null guard as the texture case, then the panel is hidden directly instead of
            // through UnSelectAll.
            case 13:
                if (VTextBean != null)
                {
                    SunHouseBean.Cur().DelVText(VTextBean);
                    AttributeView.HideAll();
                }

                break;
        }
    }

    private void OnSelectCustomTexture(SelectEvent obj)
    {
        AttributeView.UpdateCustomTextureAttribute(obj.CustomTextureBean);
        CustomTextureBean = obj.CustomTextureBean;
    }

    private void OnSelectTextDimension(SelectEvent obj)
    {
        TextDimensionBean = obj.TextDimensionBean;
        AttributeView.UpdateTextDimensionAttribute(obj.TextDimensionBean);
    }

    private void OnSelectDimension(SelectEvent obj)
    {
        LengthDimenisonBean = obj.LengthDimensionBean;
        AttributeView.UpdateDimensionAttribute(obj.LengthDimensionBean);
    }


    private void OnSelectVText(SelectEvent obj)
    {
        VTextBean = obj.VTextBean;
        AttributeView.UpdateVTextAttribute(obj.VTextBean);
    }

    private void OnSelectStair(SelectEvent obj)
    {
        AttributeView.UpdateStairAttribute(obj.StairBean);
        StairBean = obj.StairBean;
    }

    /// <summary>
    /// Uses the bean from the event, not the stored StairBean, and leaves the panel visible.
    /// </summary>
    private void OnDeleteStair(StairAttributeEvent obj)
    {
        SunHouseBean.Cur().DelStairs(obj.StairBean);
    }

    /// <summary>
    /// Both text-dimension edits pass IsEditable along; the delete handler below sends only the
    /// bean.
    /// </summary>
    private void EditText(TextDimensionAttributeEvent obj)
    {
        App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.EditText, obj.Bean, obj.IsEditable));
    }

    private void OnUpdateTextDimensionPos(TextDimensionAttributeEvent obj)
    {
        App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.UpdateTextPos, obj.Bean, obj.IsEditable));
    }

    private void OnDeleteTextDimension(TextDimensionAttributeEvent obj)
    {
        App.Dispatch(new TextDimensionEvent(TextDimensionEvent.Type.Delete, obj.Bean));
    }

    /// <summary>
    /// Reads obj.EnvironmentBean.Offset, so a SelectEnvironment event must carry a non-null bean or
    /// this throws a NullReferenceException.
    /// </summary>
    private void OnSelectEnvironment(SelectEvent obj)
    {
        AttributeView.UpdateEnvironmentAttribute(obj.EnvironmentBean);

        App.Dispatch(new EnvironmentEvent(EnvironmentEvent.Type.ShowDirect, obj.EnvironmentBean.Offset));
    }

    /// <summary>
    /// Sends the panel's UpdateEnv on to the app as a new event of the same type, carrying only the
    /// environment bean.
    /// </summary>
    private void OnChangeEvn(EnvironmentEvent obj)
    {
        App.Dispatch(new EnvironmentEvent(EnvironmentEvent.Type.UpdateEnv, obj.EnvironmentBean));
    }

    /// <summary>
    /// Like OnSelectWall, stores no field, so OnGlobleDelete has nothing to act on for this
    /// selection.
    /// </summary>
    private void OnSelectCustomFlowPath(SelectEvent obj)
    {
        AttributeView.UpdateCustomFlowPathAttribute(obj.CustomFlowPathBean);
    }

    /// <summary>
    /// OffsetIndex, OffsetDis and LengthText each go as the extra argument of their dimension
    /// event.
    /// </summary>
    private void OnSwitchOffsetIndex(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.SwitchOffset, obj.Bean, obj.OffsetIndex));
    }

    private void OnChangeOffsetDis(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.UpdateOffsetDis, obj.Bean, obj.OffsetDis));
    }

    private void OnChangeLengthText(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.UpdateLengthText, obj.Bean, obj.LengthText));
    }

    private void OnDeleteDimension(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.Delete, obj.Bean));
    }

    /// <summary>
    /// Font size and colour index send only the bean, so the new value must already be set on it.
    /// </summary>
    private void OnSetLengthDimensionFontSize(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.SetFontSize, obj.Bean));
    }

    private void OnSetLengthDimensionColorIndex(LengthDimensionAttributeEvent obj)
    {
        App.Dispatch(new LengthDimensionEvent(LengthDimensionEvent.Type.SetColorIndex, obj.Bean));
    }


    /// <summary>
    /// Moves both ends by the same amount in opposite directions, which keeps the midpoint fixed.
    /// Both position updates are recorded inside one UndoTransaction.
    /// </summary>
    private void OnChangeStartAndEnd(LiangAttributeEvent obj)
    {
        using (new UndoMethods.UndoTransaction("修改梁长"))
        {
            var newLen = obj.LiangLen;
            var beam = obj.SunHouseLiangBean;
            // subLen is half of (current length minus new length). For Len 4 and newLen 6, subLen
            // is -1, so Start shifts by +dir and End by -dir, one unit each.
            var subLen = (-newLen + beam.Len()) / 2;
            var dir = beam.Dir().normalized;

            beam.Start.UpdatePosition(beam.Start.Point - dir * subLen);
            beam.End.UpdatePosition(beam.End.Point + dir * subLen);
        }
    }

    private void OnSelectFlume(SelectEvent obj)
    {
        FlumeBean = obj.FlumeBean;
        AttributeView.UpdateFlumeAttribute(obj.FlumeBean);
    }

    private void OnSelectDownpipe(SelectEvent obj)
    {
        DownpipeBean = obj.DownpipeBean;
        AttributeView.UpdateDownpipeAttribute(obj.DownpipeBean);
    }

    /// <summary>
    /// Passes true as DelFlume's second argument, as OnGlobleDelete case 7 does, and does not hide
    /// the panel.
    /// </summary>
    private void OnRemoveFlume(FlumeAttributeEvent obj)
    {
        SunHouseBean.Cur().DelFlume(obj.FlumeBean, true);
    }

    /// <summary>
    /// Profile change and flip send the identical FlumeEvent.Update, so the difference between them
    /// can only be on the bean.
    /// </summary>
    private void OnUpdateXC(FlumeAttributeEvent obj)
    {
        Dispatch(new FlumeEvent(FlumeEvent.Type.Update, obj.FlumeBean));
    }

    private void OnFlipFlume(FlumeAttributeEvent obj)
    {
        Dispatch(new FlumeEvent(FlumeEvent.Type.Update, obj.FlumeBean));
    }

    /// <summary>
    /// Downpipe removal also passes true and, like flume removal, does not hide the panel.
    /// </summary>
    private void OnRemoveDownpipe(DownpipeAttributeEvent obj)
    {
        SunHouseBean.Cur().DelDownpipe(obj.Bean, true);
    }

    private void OnUpdateDownPipe(DownpipeAttributeEvent obj)
    {
        Dispatch(new DownpipeEvent(DownpipeEvent.Type.Update, obj.Bean));
    }

    /// <summary>
    /// Rotate, scale and height edits send only the decoration bean, which must already hold the
    /// new value.
    /// </summary>
    private void OnRotateDecoration(DecorationAttributeEvent obj)
    {
        Dispatch(new DecorationEvent(DecorationEvent.Type.Rotate, obj.DecorationBean));
    }

    private void OnScaleDecoration(DecorationAttributeEvent obj)
    {
        Dispatch(new DecorationEvent(DecorationEvent.Type.Scale, obj.DecorationBean));
    }

    private void OnSelectDecoration(SelectEvent obj)
    {
        AttributeView.UpdateDecorationAttribute(obj.DecorationBean);
        DecorationBean = obj.DecorationBean;
    }

    private void OnSetHeight(DecorationAttributeEvent obj)
    {
        Dispatch(new DecorationEvent(DecorationEvent.Type.UpdateHeight, obj.DecorationBean));
    }

    /// <summary>
    /// Same effect as OnGlobleDelete case 6, but it deletes the event's bean instead of the stored
    /// one.
    /// </summary>
    private void OnDeleteDecoration(DecorationAttributeEvent obj)
    {
        SunHouseBean.Cur().DelDecoration(obj.DecorationBean);
        AttributeView.HideAll();
    }

    private void OnSelectLine(SelectEvent obj)
    {
        CanvasLineBean = obj.CanvasLineBean;
        AttributeView.UpdateLineAttribute(obj.CanvasLineBean);
    }

    private void OnChangeCCModelMat(PlaneAttributeEvent obj)
    {
        var plane = obj.SunHousePlaneBean;

        Dispatch(new ChangeCCModelMatEvent(ChangeCCModelMatEvent.Type.ChangeCCModelMat, plane, obj.TargetMaterial));
    }

    /// <summary>
    /// Shifts only End, along the normalized direction, by the current length minus the new length.
    /// For example, Len 5 and newLen 3 move End by 2·dir. Unlike OnChangeStartAndEnd, this runs
    /// outside an undo transaction.
    /// </summary>
    private void OnChangeLiangEnd(LiangAttributeEvent obj)
    {
        var beam = obj.SunHouseLiangBean;
        var newLen = obj.LiangLen;

        beam.End.UpdatePosition(beam.End.Point + beam.Dir().normalized * (beam.Len() - newLen));
    }

    /// <summary>
    /// Mirror of OnChangeLiangEnd: Start moves by -(Len - newLen)·dir. For example, Len 5 and
    /// newLen 7 move Start by +2·dir.
    /// </summary>
    private void OnChangeLiangStart(LiangAttributeEvent obj)
    {
        var beam = obj.SunHouseLiangBean;
        var newLen = obj.LiangLen;

        beam.Start.UpdatePosition(beam.Start.Point - beam.Dir().normalized * (beam.Len() - newLen));
    }

    /// <summary>
    /// A non-empty XingCaiId is applied only when beam.Verticality() is true, while an empty id is
    /// always written. A null id counts as non-empty here. The update event is sent in every case,
    /// even when the id was not applied.
    /// </summary>
    private void OnChangeLiangXingcai(LiangAttributeEvent obj)
    {
        var beam = obj.SunHouseLiangBean;
        var xcid = obj.XingCaiId;
        if (xcid != string.Empty)
        {
            if (beam.Verticality())
            {
                beam.XingCaiId = xcid;
            }
        }
        else
        {
            beam.XingCaiId = xcid;
        }

        Dispatch(new UpdateLiangEvent(UpdateLiangEvent.Type.UpdateLiang, obj.SunHouseLiangBean));
    }

    /// <summary>
    /// Wall deletion hides the move axis and panel, the same as vertex and beam deletion.
    /// </summary>
    private void OnDeleteWall(WallAttributeEvent obj)
    {
        SunHouseBean.Cur().DelWall(obj.WallBean);
        Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
        AttributeView.HideAll();
    }

    /// <summary>
    /// SetSize changes the bean before WallEvent.Update is sent, so listeners see the new size.
    /// </summary>
    private void OnChangeSize(WallAttributeEvent obj)
    {
        var wb = obj.WallBean;
        wb.SetSize(obj.size);
        Dispatch(new WallEvent(WallEvent.Type.Update, wb));
    }

    /// <summary>
    /// isOutSide picks between two setups. True restores the default XingCai and calls Reverse on
    /// Path. False applies SetXingcai with an x offset of -0.15 (half of offsetDefVal, with y and z
    /// at 0), 3f, and 0.3. Both branches then send WallEvent.Update.
    /// </summary>
    private void OnChangePos(WallAttributeEvent obj)
    {
        var wb = obj.WallBean;
        if (obj.isOutSide)
        {
            wb.SetDefaultXingcai();
            wb.Path.Reverse();
            Dispatch(new WallEvent(WallEvent.Type.Update, wb));
        }
        else
        {
            const float offsetDefVal = 0.3f;
            wb.SetXingcai(new Vector3(-offsetDefVal / 2, 0), 3f, offsetDefVal);

            Dispatch(new WallEvent(WallEvent.Type.Update, wb));
        }
    }

    private void OnSetHu(PlaneAttributeEvent obj)
    {
        float offset = obj.HuGao / 1000;
        obj.SunHousePlaneBean.SetHu(offset);
    }

    /// <summary>
    /// CanEditWithCC controls whether SetDesignCCData runs. When it returns false, the plane is
    /// left unchanged and the user sees a message that the plane cannot be edited yet.
    /// </summary>
    private void EditPlaneWithCC(PlaneAttributeEvent obj)
    {
        if (obj.SunHousePlaneBean.CanEditWithCC())
        {
            obj.SunHousePlaneBean.SetDesignCCData(false);
        }
        else
        {
            App.ShowMsg("当前平面暂不支持编辑");
        }
    }

    /// <summary>
    /// Sends the beam and DengfenCount as a DaduanEvent, then hides the move axis and panel the
    /// same way deletion does.
    /// </summary>
    private void OnDengfenLiang(LiangAttributeEvent obj)
    {
        Dispatch(new DaduanEvent(DaduanEvent.Type.Daduan, obj.SunHouseLiangBean, obj.DengfenCount));
        Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
        AttributeView.HideAll();
    }

    private void OnDelLiang(LiangAttributeEvent obj)
    {
        Dispatch(new global::SunHouse.Event.DeleteEvent(global::SunHouse.Event.DeleteEvent.Type.DelLiang,
            obj.SunHouseLiangBean));
        Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
        AttributeView.HideAll();
    }

    /// <summary>
    /// Height is an absolute target, so the move is the target minus the current centre y. For
    /// example, centre y 2.0 and Height 3.5 give an upward move of 1.5. SelectLiang is sent again
    /// afterwards so selection listeners see the moved beam.
    /// </summary>
    private void OnChangeLiangHeight(LiangAttributeEvent obj)
    {
        var oldHeight = obj.SunHouseLiangBean.Center().y;
        var change = Vector3.up * (obj.Height - oldHeight);
        Dispatch(new MoveLiangEvent(MoveLiangEvent.Type.MoveLiang, obj.SunHouseLiangBean, change));
        Dispatch(new global::SunHouse.Event.SelectEvent(global::SunHouse.Event.SelectEvent.Type.SelectLiang,
            obj.SunHouseLiangBean));
    }

    /// <summary>
    /// Mirrors OnDelLiang: DeleteEvent first, then the move axis and panel are hidden.
    /// </summary>
    private void OnDelVertex(VertexAttributeEvent obj)
    {
        Dispatch(new global::SunHouse.Event.DeleteEvent(global::SunHouse.Event.DeleteEvent.Type.DelVertex,
            obj.SunHouseVertexBean));
        Dispatch(new UpdateMoveAxisEvent(UpdateMoveAxisEvent.Type.Visible, false));
        AttributeView.HideAll();
    }

    /// <summary>
    /// Hides the panel but keeps every stored bean field.
    /// </summary>
    private void OnUnSelectAll(SelectEvent obj)
    {
        AttributeView.HideAll();
    }

    /// <summary>
    /// Walls are shown but not stored, and OnGlobleDelete has no wall case.
    /// </summary>
    private void OnSelectWall(SelectEvent obj)
    {
        AttributeView.UpdateWallAttribute(obj.wallBean);
    }

    private void OnSelectVertex(SelectEvent obj)
    {
        SunHouseVertexBean = obj.SunHouseVertexBean;
        AttributeView.UpdateVertexAttribute(obj.SunHouseVertexBean);
    }

    private void OnSelectPlane(SelectEvent obj)
    {
        SunHousePlaneBean = obj.SunHousePlaneBean;
        AttributeView.UpdatePlaneAttribute(obj.SunHousePlaneBean);
    }

    private void OnSelectLiang(SelectEvent obj)
    {
        SunHouseLiangBean = obj.SunHouseLiangBean;
        AttributeView.UpdateLiangAttribute(obj.SunHouseLiangBean);
    }

    /// <summary>
    /// Builds an absolute position that keeps x and z and replaces y with Height. For example, (1,
    /// 0, 2) with Height 3 becomes (1, 3, 2). The vertex is then selected again so listeners see
    /// its new position.
    /// </summary>
    private void OnChangeHeight(VertexAttributeEvent obj)
    {
        var svb = obj.SunHouseVertexBean;
        var height = obj.Height;
        var change = new Vector3(svb.Point.x, height, svb.Point.z);
        svb.UpdatePosition(change);

        Dispatch(new SelectEvent(SelectEvent.Type.SelectVertex, obj.SunHouseVertexBean));
    }
}
