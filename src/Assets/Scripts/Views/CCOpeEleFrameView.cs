/*
 * Turns the frame-creation button and its panel into a timed series of signals that build a new
 * frame next to an existing one. Init hides the panel and subscribes to the panel's size callback.
 * OnButtonClick sets the shared command type and shows the panel again. When a size arrives while
 * type is Create_Frame, the existing frame's side offset is updated at once, a join bar or corner
 * bar signal follows after 0.1 s, the frame signal after 0.2 s, and the last frame's offset 0.2 s
 * after that. VirtualCCHelper's CurrentJoinBarCorner and ReleationMap are the shared state read
 * across these steps.
 */
using Newtonsoft.Json;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Views
{
    public class CCOpeEleFrameView : View
    {
        private Button button;
        /// <summary>
        /// Command this button stands for; only Create_Frame makes a click open the panel and lets
        /// size callbacks produce signals.
        /// </summary>
        public CommandType type;

        /// <summary>
        /// Panel holding the frame size inputs, hidden by Init and shown by OnButtonClick; its
        /// UIFrameCreateManager reports the chosen size, and an optional CanvasGroup is faded.
        /// </summary>
        public GameObject GUIFrame;

        /// <summary>
        /// Carries the before and after left/right X offsets of one frame, sent from
        /// UpdateBaseFrmOffset and UpdateLastFrmOffset.
        /// </summary>
        public Signal<UICCBaseOffsetParameter> UpdateCCbaseOffsetSignal = new Signal<UICCBaseOffsetParameter>();
        /// <summary>
        /// Fired by SendFrameSignal with the size, whose DependOnID may have been switched to the
        /// join bar or corner it attaches to.
        /// </summary>
        public Signal<FrameParameter> FrameClickSignal = new Signal<FrameParameter>();
        /// <summary>
        /// Join bar rectangles go here for the separation and middle-in-frame join types; corner
        /// joins use CornerBarSignal instead.
        /// </summary>
        public Signal<JoinBarParameter> JoinBarSignal = new Signal<JoinBarParameter>();
        public Signal<CornerBarParameter> CornerBarSignal = new Signal<CornerBarParameter>();
        public Signal<BarParameter> BarClickSignal = new Signal<BarParameter>();


        /// <summary>
        /// Wires the button and the panel callback, then hides the panel; calling it twice adds a
        /// second listener and a second callback, so every size would be handled twice.
        /// </summary>
        internal void Init()
        {
            button = GetComponent<Button>();
            // A view without a Button still subscribes to the panel callback; it just cannot open
            // the panel itself.
            if (button != null)
            {
                button.onClick.AddListener(OnButtonClick);
            }
            
            // Optional; decides whether hiding is a 0.05 s fade or an immediate SetActive(false).
            CanvasGroup groupComp = GUIFrame.GetComponent<CanvasGroup>();

            var creator = GUIFrame.GetComponent<UIFrameCreateManager>();
            if (creator != null)
            {
                // The lambda reads type when the callback fires, not when it is subscribed, so
                // changing type later changes whether sizes are handled.
                creator.OnFrameSizeDetermined += (frameSize, cornerAngle) =>
                {
                    if (type == CommandType.Create_Frame)
                    {
                        // Cleared before the coroutines start, so SendFrameSignal only retargets
                        // to a join bar or corner set during its 0.2 s wait.
                        VirtualCCHelper.CurrentJoinBarCorner = null;
                        //处理UI数据
                        UpdateBaseFrmOffset(frameSize);
                        // Both coroutines start in the same frame; their different waits (0.1 s
                        // and 0.2 s) put the bar signal before the frame signal.
                        StartCoroutine(SendJoinTypeSignal(frameSize, cornerAngle));
                        StartCoroutine(SendFrameSignal(frameSize));
                    }
                };
            }
            if (groupComp != null)
            {
                // The panel stays active until the tween completes, then is deactivated;
                // OnButtonClick reactivates it and fades alpha back to 1.
                groupComp.DOFade(0, 0.05f).OnComplete(new TweenCallback(() =>
                {
                    GUIFrame.SetActive(false);
                }));
            }
            else
            {
                GUIFrame.SetActive(false);
            }
        }
        /// <summary>
        /// Pulls in the side of the existing frame that faces the new one. Only MiddleInFrame and
        /// WithFrameCorner joins on the left or right change an offset; every other case returns
        /// without dispatching.
        /// </summary>
        private void UpdateBaseFrmOffset(FrameParameter frameSize)
        {
            if (frameSize.FrmJoinType != FrameJoinType.MiddleInFrame && frameSize.FrmJoinType != FrameJoinType.WithFrameCorner)
            {
                return;
            }
            if (frameSize.FrmJoinPos != FrameJoinPos.Left && frameSize.FrmJoinPos != FrameJoinPos.Right)
            {
                return;
            }
            // Precondition: DependOnID must refer to a Frame, since its offsets are read right
            // after this lookup.
            Frame frm = VirtualCCHelper.GetCCBaseByID(frameSize.DependOnID) as Frame;
            UICCBaseOffsetParameter offsetPara = new UICCBaseOffsetParameter();
            offsetPara.type = CommandType.Update_Offset;
            offsetPara.ccBase = frm;
            // PreData keeps both current offsets so the receiver has the values before the change;
            // CurrentData below replaces only one side.
            offsetPara.PreData.leftXOffsetMM = frm.LeftXOffsetMM;
            offsetPara.PreData.rightXOffsetMM = frm.RightXOffsetMM;
            //是否是 框中连接
            if (frameSize.FrmJoinType == FrameJoinType.MiddleInFrame)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    // The new offset is half the join bar minus the frame width, e.g.
                    // JoinBarWidthMM 20 and FrameWidthMM 60 give 10 - 60 = -50 on the right side,
                    // leaving the left side as it was.
                    offsetPara.CurrentData.rightXOffsetMM = VirtualCCHelper.JoinBarWidthMM * 0.5f - frm.FrameWidthMM;
                    offsetPara.CurrentData.leftXOffsetMM = frm.LeftXOffsetMM;
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    offsetPara.CurrentData.rightXOffsetMM = frm.RightXOffsetMM;
                    offsetPara.CurrentData.leftXOffsetMM = VirtualCCHelper.JoinBarWidthMM * 0.5f - frm.FrameWidthMM;
                }
            }
            //是否是边框角 连接
            else if (frameSize.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    // A corner join uses the whole AroundCornerHeadWidthMM instead of half a join
                    // bar, e.g. head 40 and frame width 60 give -20.
                    offsetPara.CurrentData.rightXOffsetMM = VirtualCCHelper.AroundCornerHeadWidthMM - frm.FrameWidthMM;
                    offsetPara.CurrentData.leftXOffsetMM = frm.LeftXOffsetMM;
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    offsetPara.CurrentData.rightXOffsetMM = frm.RightXOffsetMM;
                    offsetPara.CurrentData.leftXOffsetMM = VirtualCCHelper.AroundCornerHeadWidthMM - frm.FrameWidthMM;
                }
            }
            // Stays -1 if no ReleationMap entry holds this frame.
            offsetPara.TargetID = -1;
            // Matches by reference; if several keys hold the same Frame, the last one enumerated
            // wins.
            foreach (var kv in VirtualCCHelper.ReleationMap)
            {
                if (kv.Value is Frame)
                {
                    if (kv.Value as Frame == frm)
                    {
                        offsetPara.TargetID = kv.Key;
                    }
                }
            }
            UpdateCCbaseOffsetSignal.Dispatch(offsetPara);
        }
        /// <summary>
        /// Dispatches at most one bar rectangle, given as two corner points in millimetres relative
        /// to the new frame's P1MM, on the side named by FrmJoinPos; join types not listed here
        /// dispatch nothing.
        /// </summary>
        IEnumerator SendJoinTypeSignal(FrameParameter frameSize, float cornerAngle)
        {
            // Keeps this signal 0.1 s ahead of SendFrameSignal's 0.2 s wait.
            yield return new WaitForSeconds(0.1f);
            if (frameSize.FrmJoinType == FrameJoinType.SeparationWithJoin)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    // Bar just outside the frame's right edge: with P1MM (0,0), WidthMM 1000,
                    // HeightMM 2000 and JoinBarWidthMM 20 it spans (1000,0) to (1020,2000).
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM, frameSize.HeightMM), JoinBarPosition.Left, frameSize.DependOnID, FrameJoinType.SeparationWithJoin)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    // Mirror case left of P1MM: the same sizes give (-20,0) to (0,2000).
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(-VirtualCCHelper.JoinBarWidthMM, 0), frameSize.P1MM + new Vector2(0, frameSize.HeightMM), JoinBarPosition.Right, frameSize.DependOnID, FrameJoinType.SeparationWithJoin)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Top)
                {
                    // Horizontal bar below P1MM, spanning the frame width: (0,-20) to (1000,0) for
                    // the sizes above.
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(0, -VirtualCCHelper.JoinBarWidthMM), frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), JoinBarPosition.Up, frameSize.DependOnID, FrameJoinType.SeparationWithJoin)); 
                }
                else
                {
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM, frameSize.HeightMM), JoinBarPosition.Up, frameSize.DependOnID, FrameJoinType.SeparationWithJoin)); 
                }
            }
            else if (frameSize.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    // Without a join the rectangle has zero width, a line on the edge: (1000,0) to
                    // (1000,2000) for the sizes above.
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM, frameSize.HeightMM), JoinBarPosition.Left, frameSize.DependOnID, FrameJoinType.SeparationWithOutJoin));
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(0, 0), frameSize.P1MM + new Vector2(0, frameSize.HeightMM), JoinBarPosition.Right, frameSize.DependOnID, FrameJoinType.SeparationWithOutJoin));
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Top)
                {
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(0, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), JoinBarPosition.Up, frameSize.DependOnID, FrameJoinType.SeparationWithOutJoin));
                }
                else
                {
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM, frameSize.HeightMM), JoinBarPosition.Up, frameSize.DependOnID, FrameJoinType.SeparationWithOutJoin));
                }
            }
            else if (frameSize.FrmJoinType == FrameJoinType.MiddleInFrame)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    // Bar centred on the frame edge, half inside and half outside: (990,0) to
                    // (1010,2000).
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM - VirtualCCHelper.JoinBarWidthMM * 0.5f, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM * 0.5f, frameSize.HeightMM), JoinBarPosition.Left, frameSize.DependOnID, FrameJoinType.MiddleInFrame));
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    // Centred on P1MM's x: (-10,0) to (10,2000).
                    JoinBarSignal.Dispatch(new JoinBarParameter(frameSize.P1MM - new Vector2(VirtualCCHelper.JoinBarWidthMM * 0.5f, 0), frameSize.P1MM + new Vector2(VirtualCCHelper.JoinBarWidthMM * 0.5f, frameSize.HeightMM), JoinBarPosition.Right, frameSize.DependOnID, FrameJoinType.MiddleInFrame));
                }
            }
            //边框角不脱开
            else if (frameSize.FrmJoinType == FrameJoinType.WithOutFrameCorner)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    // The corner bar's width is head plus side width, placed outside the right
                    // edge; cornerAngle from the panel is passed on unchanged.
                    CornerBarSignal.Dispatch(new CornerBarParameter(
                        frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), 
                        frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.AroundCornerHeadWidthMM+ VirtualCCHelper.AroundCornerSideWidthMM, frameSize.HeightMM), 
                        CornerBarPosition.Left, frameSize.FrmJoinPos, frameSize.DependOnID, 
                        FrameJoinType.WithOutFrameCorner,
                        cornerAngle)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(-(VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM), 0), frameSize.P1MM + new Vector2(0, frameSize.HeightMM), CornerBarPosition.Right, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithOutFrameCorner, cornerAngle)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Top)
                {
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(0, -(VirtualCCHelper.AroundCornerHeadWidthMM + VirtualCCHelper.AroundCornerSideWidthMM)), frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), CornerBarPosition.Up, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithOutFrameCorner, cornerAngle)); 
                }
                else
                {
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM, frameSize.HeightMM), CornerBarPosition.Up, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithOutFrameCorner, cornerAngle)); 
                }
            }
            //边框角脱开连接
            else if (frameSize.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    // A disconnected corner overlaps the frame by the side width and extends past
                    // it by the head width: with side 30, head 40 and WidthMM 1000 it spans x 970
                    // to 1040.
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM - VirtualCCHelper.AroundCornerSideWidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.AroundCornerHeadWidthMM, frameSize.HeightMM), CornerBarPosition.Left, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithFrameCorner, cornerAngle)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    // Mirror of the left case: side 30 and head 40 give x from -40 to 30.
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(-VirtualCCHelper.AroundCornerHeadWidthMM, 0), frameSize.P1MM + new Vector2(VirtualCCHelper.AroundCornerSideWidthMM, frameSize.HeightMM), CornerBarPosition.Right, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithFrameCorner, cornerAngle)); 
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Top)
                {
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(0, -VirtualCCHelper.AroundCornerHeadWidthMM), frameSize.P1MM + new Vector2(frameSize.WidthMM, VirtualCCHelper.AroundCornerSideWidthMM), CornerBarPosition.Up, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithFrameCorner, cornerAngle)); 
                }
                else
                {
                    CornerBarSignal.Dispatch(new CornerBarParameter(frameSize.P1MM + new Vector2(frameSize.WidthMM, 0), frameSize.P1MM + new Vector2(frameSize.WidthMM + VirtualCCHelper.JoinBarWidthMM, frameSize.HeightMM), CornerBarPosition.Up, frameSize.FrmJoinPos, frameSize.DependOnID, FrameJoinType.WithFrameCorner, cornerAngle)); 
                }
            }
            yield return null;
        }
        /// <summary>
        /// Sends the frame signal after 0.2 s, then waits another 0.2 s before updating the last
        /// frame in ReleationMap, so the whole sequence ends about 0.4 s after the size callback.
        /// </summary>
        IEnumerator SendFrameSignal(FrameParameter paramterObj)
        {
            yield return new WaitForSeconds(0.2f);
            Frame _frame = VirtualCCHelper.GetCCBaseByID(paramterObj.DependOnID) as Frame;
            //联动条
            if (VirtualCCHelper.CurrentJoinBarCorner != null)
            {
                // For corner joins the ID comes from the parent of CurrentJoinBarCorner, for join
                // bar types from the object itself; other join types keep the original DependOnID.
                if (paramterObj.FrmJoinType == FrameJoinType.WithOutFrameCorner || paramterObj.FrmJoinType == FrameJoinType.WithFrameCorner)
                {
                    int id = VirtualCCHelper.GetIDByCCGameObject(VirtualCCHelper.CurrentJoinBarCorner.transform.parent.gameObject);
                    paramterObj.DependOnID = id;
                }
                else if (paramterObj.FrmJoinType == FrameJoinType.SeparationWithJoin || paramterObj.FrmJoinType == FrameJoinType.MiddleInFrame || paramterObj.FrmJoinType == FrameJoinType.SeparationWithOutJoin)
                {
                    int id = VirtualCCHelper.GetIDByCCGameObject(VirtualCCHelper.CurrentJoinBarCorner);
                    paramterObj.DependOnID = id;
                }
                // Cleared in every case, so a later creation does not reuse this bar.
                VirtualCCHelper.CurrentJoinBarCorner = null;
            }
            // Listeners receive DependOnID as possibly retargeted above.
            FrameClickSignal.Dispatch(paramterObj);
            //创建框之后 会影响到上一个框 所以做更新
            yield return new WaitForSeconds(0.2f);
            UpdateLastFrmOffset(paramterObj);
        }
        /// <summary>
        /// Mirrors UpdateBaseFrmOffset on the opposite side, with the same early returns: a Right
        /// join changes the left offset of the frame at the last key of ReleationMap, and a Left
        /// join changes its right offset.
        /// </summary>
        private void UpdateLastFrmOffset(FrameParameter frameSize)
        {
            if (frameSize.FrmJoinType != FrameJoinType.MiddleInFrame && frameSize.FrmJoinType != FrameJoinType.WithFrameCorner)
            {
                return;
            }
            if (frameSize.FrmJoinPos != FrameJoinPos.Left && frameSize.FrmJoinPos != FrameJoinPos.Right)
            {
                return;
            }
            // Uses LINQ Last on the key collection, so the target is whichever key the map
            // enumerates last; Last throws on an empty map.
            int currentCCbaseId = VirtualCCHelper.ReleationMap.Keys.Last();
            Frame currentCCBase = VirtualCCHelper.ReleationMap[currentCCbaseId] as Frame;
            UICCBaseOffsetParameter offsetPara = new UICCBaseOffsetParameter();
            offsetPara.type = CommandType.Update_Offset;
            offsetPara.ccBase = currentCCBase;
            // As in UpdateBaseFrmOffset, both old offsets are recorded and only one side changes.
            offsetPara.PreData.leftXOffsetMM = currentCCBase.LeftXOffsetMM;
            offsetPara.PreData.rightXOffsetMM = currentCCBase.RightXOffsetMM;
            //是否是 框中连接
            if (frameSize.FrmJoinType == FrameJoinType.MiddleInFrame)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    offsetPara.CurrentData.rightXOffsetMM = currentCCBase.RightXOffsetMM;
                    // Same formula as for the base frame, e.g. 20 * 0.5 - 60 = -50, applied to the
                    // side facing the base frame.
                    offsetPara.CurrentData.leftXOffsetMM = VirtualCCHelper.JoinBarWidthMM * 0.5f - currentCCBase.FrameWidthMM;
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    offsetPara.CurrentData.rightXOffsetMM = VirtualCCHelper.JoinBarWidthMM * 0.5f - currentCCBase.FrameWidthMM;
                    offsetPara.CurrentData.leftXOffsetMM = currentCCBase.LeftXOffsetMM;
                }
            }
            //是否是边框角 连接
            else if (frameSize.FrmJoinType == FrameJoinType.WithFrameCorner)
            {
                if (frameSize.FrmJoinPos == FrameJoinPos.Right)
                {
                    offsetPara.CurrentData.rightXOffsetMM = currentCCBase.RightXOffsetMM;
                    offsetPara.CurrentData.leftXOffsetMM = VirtualCCHelper.AroundCornerHeadWidthMM - currentCCBase.FrameWidthMM;
                }
                else if (frameSize.FrmJoinPos == FrameJoinPos.Left)
                {
                    offsetPara.CurrentData.rightXOffsetMM = VirtualCCHelper.AroundCornerHeadWidthMM - currentCCBase.FrameWidthMM;
                    offsetPara.CurrentData.leftXOffsetMM = currentCCBase.LeftXOffsetMM;
                }
            }
            // The lookup key is used directly as the target, so no search through the map is
            // needed here.
            offsetPara.TargetID = currentCCbaseId;
            UpdateCCbaseOffsetSignal.Dispatch(offsetPara);
        }
        /// <summary>
        /// Sets the shared command type whatever this view's type is; only Create_Frame opens the
        /// panel.
        /// </summary>
        private void OnButtonClick()
        {
            VirtualCCHelper.CmdType = type;
            if (type == CommandType.Create_Frame)
            {
                // Reactivated before fading, because Init's fade-out ends with the panel inactive.
                GUIFrame.SetActive(true);
                CanvasGroup groupComp = GUIFrame.GetComponent<CanvasGroup>();
                if (groupComp != null)
                {
                    // Fades back in over 0.5 s, reversing Init's 0.05 s fade-out.
                    groupComp.DOFade(1, 0.5f);
                }
            }
        }
    }
}
