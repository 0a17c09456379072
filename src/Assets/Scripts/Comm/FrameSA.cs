/*
 * Models a rectangular frame topped by a segmental arch, adding the arch geometry, arch mullions
 * and arch glass on top of the rectangle logic inherited from Frame. CalFrame must run first
 * because it creates the four straight bars and the ArcBar that ReCal, CheckIn and AddBar read.
 * ReCal refreshes the base frame and then rebuilds everything above the top edge from the current
 * width, height and arch rise: the arc bar, the mullions in ArcVBarList and the panes in
 * ArcGlassList. CheckIn, AddBar and AddGlass split a touch into the inner rectangle, which they
 * pass to the base class, and the band above it, which they handle here. AddBar fills ArcVBarList
 * and AddGlass fills ArcGlassList, and later ReCal calls refit those entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using Vectrosity;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using UniRx;
using DestMath;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    public class FrameSA : Frame
    {
        /// <summary>
        /// Curved top member, built in CalFrame along the top edge. It is kept apart from
        /// FrameBarList, so base logic that walks that list never touches it.
        /// </summary>
        protected ArcBar arcBar = null;
        protected Vector2 arcCenterPt = Vector2.zero;
        /// <summary>
        /// Rise of the arch above the top edge, in metres. It is read by KShowHeight, the arc bar
        /// and every glass and mullion computation in ReCal and AddGlass.
        /// </summary>
        protected float _arcHeightM = 0.8f;
        protected float _arcHeightMPre;
        public List<Bar> ArcHBarList;
        /// <summary>
        /// Vertical mullions inside the arch. AddBar fills it, ReCal refits each entry to the
        /// current arc, CheckIn avoids them, and their edges split the arch glass into bays.
        /// </summary>
        public List<Bar> ArcVBarList;
        /// <summary>
        /// Panes inside the arch. AddGlass creates them, and ReCal re-shapes each one from the bay
        /// that contains its centre.
        /// </summary>
        public List<Glass> ArcGlassList;
        public List<InfoLabel> ArcVBarInfoList;

        public FrameSA(FrameParameter frameParameter, BarJoinType _barJoinType) : base(frameParameter, _barJoinType)
        {
            // The arch lists start empty and are filled only by AddBar and AddGlass.
            TypeName = "FrameSA";
            ArcHBarList = new List<Bar>();
            ArcVBarList = new List<Bar>();
            ArcGlassList = new List<Glass>();
            ArcVBarInfoList = new List<InfoLabel>();
        }
        /// <summary>
        /// 弧形线
        /// </summary>
        public ArcBar ArcBar
        {
            get { return arcBar; }
            set { arcBar = value; }
        }

        public float ArcHeightM
        {
            get { return _arcHeightM; }
            set { _arcHeightM = value; }
        }

        public float ArcHeightMM
        {
            // Converts metres to millimetres before rounding, so 0.8 m reads as 800, and the
            // setter scales back by 0.001.
            get { return VirtualCCHelper.RoundMM(_arcHeightM * 1000.0f); }
            set { _arcHeightM = VirtualCCHelper.RoundM(value * 0.001f); }
        }

        public float ArcHeightMPre
        {
            get { return _arcHeightMPre; }
            set { _arcHeightMPre = value; }
        }

        public override float KShowWidth
        {
            get
            {
                return WidthM;
            }
        }

        public override float KShowHeight
        {
            get
            {
                // The visible height includes the arch rise, so a 1.5 m frame with a 0.8 m rise
                // reports 2.3 m, while the width stays the plain frame width.
                return HeightM + ArcHeightM;
            }
        }

        public float ArcHeightMMPre
        {
            get { return VirtualCCHelper.RoundMM(_arcHeightMPre * 1000.0f); }
            set { _arcHeightMPre = VirtualCCHelper.RoundM(value * 0.001f); }
        }

        /// <summary>
        /// 计算框片
        /// </summary>
        public override void CalFrame()
        {
            // Straight45 gives mitred corners, and StraightH and S give square cuts. Any other
            // join type keeps this Cut45 default.
            BarCutType barCutType = BarCutType.Cut45;

            if (this.BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (this.BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (this.BarJoinType == BarJoinType.S)
            {
                barCutType = BarCutType.Cut90;
            }

            // Every straight bar and the arc bar share the single frame width.
            float frameWidthRy = _frameWidthM;
            float leftBarWidth = frameWidthRy;
            float rightBarWidth = frameWidthRy;
            float topBarWidth = frameWidthRy;
            float bottomBarWidth = frameWidthRy;
            float arcBarWidth = frameWidthRy;

            if (barCutType == BarCutType.Cut45)
            {
                // With mitred corners each bar spans its whole side, corner to corner, one frame
                // width thick.
                leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + frameWidthRy, P2M.y), leftBarWidth);
                rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - frameWidthRy, P1M.y), P2M, rightBarWidth);
                topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - frameWidthRy), P2M, topBarWidth);
                bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + frameWidthRy), bottomBarWidth);
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (this.BarJoinType == BarJoinType.StraightH)
                {
                    // Top and bottom bars run the full width, and the side bars are shortened by
                    // one frame width at each end to sit between them. For example, with P1M
                    // (0,0), P2M (1,2) and width 0.06, the left bar runs from (0,0.06) to
                    // (0.06,1.94).
                    leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + frameWidthRy), new Vector2(P1M.x + frameWidthRy, P2M.y - frameWidthRy), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - frameWidthRy, P1M.y + frameWidthRy), new Vector2(P2M.x, P2M.y - frameWidthRy), rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - frameWidthRy), P2M, topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + frameWidthRy), bottomBarWidth);
                }
                else if (this.BarJoinType == BarJoinType.S)
                {
                    // The reverse of StraightH: the side bars run the full height, and the top and
                    // bottom bars are trimmed by one frame width at each end to fit between them.
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + frameWidthRy, P2M.y), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - frameWidthRy, P1M.y), P2M, rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x + frameWidthRy, P2M.y - frameWidthRy), new Vector2(P2M.x - frameWidthRy, P2M.y), topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + frameWidthRy, P1M.y), new Vector2(P2M.x - frameWidthRy, P1M.y + frameWidthRy), bottomBarWidth);
                }
                else
                {
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + frameWidthRy, P2M.y), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - frameWidthRy, P1M.y), P2M, rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - frameWidthRy), P2M, topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + frameWidthRy), bottomBarWidth);
                }
            }

            // The arc spans from the top-left corner to the top-right corner (P2M) and rises
            // _arcHeightM above that edge.
            arcBar = new ArcBar(BarPosition.Top, new Vector2(P1M.x, P2M.y), P2M, arcBarWidth, _arcHeightM);

            // Only the four straight bars join FrameBarList, so the arc bar gets its owner set on
            // its own line.
            FrameBarList.Add(leftBar);
            FrameBarList.Add(rightBar);
            FrameBarList.Add(topBar);
            FrameBarList.Add(bottomBar);
            arcBar.OwnElement = this;

            FrameBarList.ForEach(x => { x.OwnElement = this; });

            // Both dimension labels span the whole rectangle from P1M to P2M. They do not include
            // the arch.
            hDownInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            vRightInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);

            //砖墙
            if (wallShow)
            {
                // The wall runs from the origin to the frame's right x at the bottom y, so it sits
                // under the frame.
                brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }

            OwnElement = this;
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        public override void ReCal()
        {
            // The base refresh runs first, so P1M, P2M, HeightM and the straight bars already hold
            // the new size when the arc is rebuilt from them.
            base.ReCal();

            // The arc is re-anchored to the new top corners and takes the current rise before it
            // recalculates. Its ArcCenterPt, CenterPtM and InRadius, used below, come from this
            // ReCal.
            arcBar.UpdateBar(new Vector2(P1M.x, P2M.y), P2M);
            arcBar.ArcHeightM = _arcHeightM;
            arcBar.ReCal();

            #region 横梁弧形距离
            // Each arch mullion keeps its stored x extent, and only its top, bottom and tilt are
            // recomputed against the refreshed arc.
            ArcVBarList.ForEach(b =>
            {
                var pt1 = new Vector2(b.P1M.x, -100);
                var pt2 = new Vector2(b.P1M.x, 100);
                var ptIn1 = Vector2.zero;
                var ptIn2 = Vector2.zero;
                // The vertical through the mullion's left x, spanning y -100 to 100 so that it
                // crosses the whole arch, is intersected with the arc's inner circle. The circle
                // is given by the sum of ArcCenterPt and CenterPtM and by the squared InRadius.
                // Only the second ref output is used, for both edges.
                var result = VirtualCCHelper.LineInterCircle(pt1, pt2, arcBar.ArcCenterPt + arcBar.CenterPtM, arcBar.InRadius * arcBar.InRadius, ref ptIn2, ref ptIn1);

                var pt3 = new Vector2(b.P2M.x, -100);
                var pt4 = new Vector2(b.P2M.x, 100);
                var ptIn3 = Vector2.zero;
                var ptIn4 = Vector2.zero;
                var result2 = VirtualCCHelper.LineInterCircle(pt3, pt4, arcBar.ArcCenterPt + arcBar.CenterPtM, arcBar.InRadius * arcBar.InRadius, ref ptIn4, ref ptIn3);

                // The chord between the two arc hits gives the tilt of the mullion's top end as an
                // angle from the +x axis.
                var ptY = ptIn3 - ptIn1;
                var ptX = new Vector2(1, 0);
                var rotaZ = VirtualCCHelper.AngleBetween(ptX, ptY);

                // The mullion is rebuilt from the rectangle's top edge at its left x up to the arc
                // hit at its right x.
                b.UpdateBar(new Vector2(b.P1M.x, HeightM + P1M.y), ptIn3, rotaZ);
            });
            // Each bar's own ReCal runs only after all of them have been updated.
            ArcVBarList.ForEach(b => { b.ReCal(); });
            #endregion

            #region 玻璃
            // Despite its name, circleCenterPt is the top-left corner. Together with the top-right
            // corner and the apex mMullionPt, it fixes the outer arch circle. These three points
            // are recomputed here from the current size instead of being read from arcBar.
            var circleCenterPt = new Vector2(P1M.x, P2M.y);
            var ptLead = new Vector2(P2M.x, P2M.y);
            var mMullionPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM);
            var circleAllCenterPt = VirtualCCHelper.GetArcCenterPt(circleCenterPt, mMullionPt, ptLead);
            // For example, a 1 m span with a 0.25 m rise lies on a circle of radius 0.625 whose
            // centre is 0.375 below the top edge. With a 0.06 m frame, the inner radius is then
            // 0.565.
            var inRadius = Vector2.Distance(circleAllCenterPt, mMullionPt) - _frameWidthM;
            var leftInPt = Vector2.zero;
            var rightInPt = Vector2.zero;
            // The apex dropped by one frame width lies on the inner circle and serves as the
            // middle of the three points that define the inner arc.
            var topInPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - _frameWidthM);
            // Intersecting the top edge line with the inner circle gives the two points where the
            // glass arc meets the top edge.
            var result = VirtualCCHelper.LineInterCircle(circleCenterPt, ptLead, circleAllCenterPt, inRadius * inRadius, ref leftInPt, ref rightInPt);

            // With no arch mullions, each arch pane covers the whole inner arch segment.
            if (ArcVBarList.Count == 0)
            {
                ArcGlassList.ForEach(b =>
                {
                    var gList = new List<Vector2>();

                    // The inner-arc endpoints serve both as points on the arc and as the chord
                    // ends, so the pane spans the full segment.
                    GetGlassList(ref gList, leftInPt, topInPt, rightInPt, leftInPt, rightInPt);

                    b.UpdateSize(gList);
                });

                ArcGlassList.ForEach(b => { b.ReCal(); });

            }
            else
            {

                ArcGlassList.ForEach(b =>
                {
                    var gList = new List<Vector2>();
                    #region 计算大小
                    // The x stops are the two inner-arc ends plus both edges of every mullion.
                    // After sorting, each pair of neighbouring stops bounds a bay.
                    var xList = new List<float>();
                    xList.Add(leftInPt.x);
                    ArcVBarList.ForEach(bar =>
                    {
                        xList.Add(bar.P1M.x);
                    });
                    ArcVBarList.ForEach(bar =>
                    {
                        xList.Add(bar.P2M.x);
                    });
                    xList.Add(rightInPt.x);
                    xList = xList.OrderBy(x => x).ToList();
                    // The bay is the pair of stops nearest the pane centre on each side. For
                    // example, with stops [0.06, 0.47, 0.53, 0.94] and a centre at 0.7, the bay is
                    // 0.53 to 0.94. If no stop lies on one side, Find or FindLast returns 0.
                    var leftX = xList.FindLast(ptX => { return ptX < b.CenterPtM.x; });
                    var rightX = xList.Find(ptX => { return ptX > b.CenterPtM.x; });

                    var pt1 = new Vector2(leftX, -100);
                    var pt2 = new Vector2(leftX, 100);
                    var pt3 = new Vector2(rightX, -100);
                    var pt4 = new Vector2(rightX, 100);
                    var leftOutPt = leftInPt;
                    var rightOutPt = rightInPt;
                    var ptIn1 = Vector2.zero;
                    var ptIn2 = Vector2.zero;

                    // Verticals at the bay edges are intersected with the inner circle. The second
                    // outputs, which start as the inner-arc ends, become the pane's curved top
                    // corners.
                    var result1 = VirtualCCHelper.LineInterCircle(pt1, pt2, circleAllCenterPt, inRadius * inRadius, ref ptIn1, ref leftOutPt);
                    var result2 = VirtualCCHelper.LineInterCircle(pt3, pt4, circleAllCenterPt, inRadius * inRadius, ref ptIn2, ref rightOutPt);


                    // The inner arc is still defined by its three points, and the bay corners
                    // bound the sweep, with strips dropping to the top edge y.
                    GetGlassPartList(ref gList, leftInPt, topInPt, rightInPt, leftOutPt, rightOutPt, P2M.y);

                    #endregion

                    b.UpdateSize(gList);
                });

                ArcGlassList.ForEach(b => { b.ReCal(); });
            }

            #region 砖墙
            //砖墙
            if (wallShow)
            {
                // The wall is redrawn across the frame width from y 0 up to the frame bottom,
                // pushed 0.01 along z.
                brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P1M.x + WidthM, P1M.y, 0.01f));
                brickWall.ReCal();
            }
            #endregion
            #endregion

            //更新连接型材
            UpdateJoinBar();
        }

        public override void ReCalHorizontalOffset()
        {
            base.ReCalHorizontalOffset();
        }

        /// <summary>
        /// 检查点击位置是否可以放置杆件
        /// </summary>
        /// <param name="touchPt"></param>
        /// <returns></returns>
        public override bool CheckIn(Vector3 touchPt)
        {
            // CheckIn works in screen space. Both frame corners are inset by 1.5 frame widths and
            // projected with Camera.main, so the touch must already be in screen coordinates.
            var inPt = Camera.main.WorldToScreenPoint(P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f));
            var outPt = Camera.main.WorldToScreenPoint(P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f));

            // A touch outside the inset x band is always rejected.
            if (touchPt.x > inPt.x && touchPt.x < outPt.x)
            {
                if (touchPt.y > inPt.y && touchPt.y < outPt.y)
                {
                    // Inside the inner rectangle, a touch on any horizontal or vertical mullion,
                    // padded by half a mullion width across its length, is rejected.
                    foreach (var bar in HBarList)
                    {
                        var tempInPt = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0f));
                        var tempOutPt = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0f));

                        if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                        {
                            return false;
                        }
                    }

                    foreach (var bar in VBarList)
                    {
                        var tempInPt = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0f));
                        var tempOutPt = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0f));

                        if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                        {
                            return false;
                        }
                    }

                    // A touch on an existing element is rejected unless the command places a glass
                    // leaf over a screen leaf or a screen leaf over a glass leaf. In those two
                    // cases the empty branches let the loop continue.
                    foreach (var ccBase in CCBaseList)
                    {
                        var tempInPt = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        var tempOutPt = Camera.main.WorldToScreenPoint(ccBase.P2M3);

                        if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf leaf = ccBase as ScreenLeaf;
                                if (leaf != null)
                                {

                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf leaf = ccBase as GlassLeaf;
                                if (leaf != null)
                                {

                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }
                else if (VirtualCCHelper.CmdType == CommandType.Create_Glass
                    || VirtualCCHelper.CmdType == CommandType.Create_VBar
                    || VirtualCCHelper.CmdType == CommandType.Create_HBar)
                {
                    // Above the inner rectangle, only glass, vertical-bar and horizontal-bar
                    // commands are considered, and only for touches above the inset top.
                    if (touchPt.y > outPt.y)
                    {
                        var inPt1 = Camera.main.WorldToScreenPoint(new Vector3((arcBar.ArcCenterPt + arcBar.CenterPtM).x, (arcBar.ArcCenterPt + arcBar.CenterPtM).y, 0f));
                        var outPt1 = Camera.main.WorldToScreenPoint((Vector3)P2M);

                        // In screen space, a touch farther from the projected arc centre than the
                        // top-right corner is lies outside the outer arc.
                        if (Vector2.Distance(touchPt, inPt1) > Vector2.Distance(outPt1, inPt1))
                        {
                            return false;
                        }

                        foreach (var bar in HBarList)
                        {
                            var tempInPt = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0f));
                            var tempOutPt = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0f));

                            if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                            {
                                return false;
                            }
                        }
                        // Arch mullions and arch panes are padded by half a mullion width in x,
                        // the same way vertical bars are.
                        foreach (var bar in ArcVBarList)
                        {
                            var tempInPt = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0f));
                            var tempOutPt = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0f));

                            if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                            {
                                return false;
                            }
                        }

                        // An existing arch pane blocks the touch, so a second pane cannot be
                        // stacked in the same area.
                        foreach (var glass in ArcGlassList)
                        {
                            var tempInPt = Camera.main.WorldToScreenPoint(glass.P1M3 - new Vector3(HalfMullionWidthM, 0, 0f));
                            var tempOutPt = Camera.main.WorldToScreenPoint(glass.P2M3 + new Vector3(HalfMullionWidthM, 0, 0f));

                            if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                            {
                                return false;
                            }
                        }

                        foreach (var ccBase in CCBaseList)
                        {
                            var tempInPt = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                            var tempOutPt = Camera.main.WorldToScreenPoint(ccBase.P2M3);

                            if (VirtualCCHelper.CheckPtIn(tempInPt, tempOutPt, touchPt))
                            {
                                if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                                {
                                    ScreenLeaf leaf = ccBase as ScreenLeaf;
                                    if (leaf != null)
                                    {

                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                                {
                                    GlassLeaf leaf = ccBase as GlassLeaf;
                                    if (leaf != null)
                                    {

                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        // Reaching this line means the arch-region touch hit nothing that blocks
                        // it.
                        return true;
                    }
                }
            }

            // This covers touches outside the x band, below the inset bottom, or in the arch
            // region for other commands.
            return false;
        }

        /// <summary>
        /// 加横梁
        /// </summary>
        /// <param name="touchPt"></param>
        /// <param name="barType"></param>
        /// <returns></returns>
        public override BarStruct AddBar(Vector3 touchPt, BarPosition barType)
        {
            // Unlike CheckIn, AddBar compares touchPt directly with world positions, using the
            // same 1.5 frame-width inset.
            var inPt = P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);
            var outPt = P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);

            if (touchPt.x > inPt.x && touchPt.x < outPt.x)
            {
                if (touchPt.y > inPt.y && touchPt.y < outPt.y)
                {
                    // Touches in the inner rectangle use the base frame's mullion placement.
                    return base.AddBar(touchPt, barType);
                }
                else if (touchPt.y > outPt.y)
                {
                    Bar b = null;
                    Bar leftBar = null;
                    Bar rightBar = null;
                    // Inside the arch only vertical mullions can be added, so a horizontal request
                    // yields null.
                    if (barType == BarPosition.Horizental)
                    {
                        //不支持添加横梁
                        return null;
                    }
                    else if (barType == BarPosition.Vertical)
                    {
                        Vector2 p1 = Vector2.zero;
                        Vector2 p2 = Vector2.zero;
                        // These locals shadow the frame's bar fields and record that the new
                        // mullion rests on the top bar and meets the arc bar.
                        leftBar = topBar;
                        rightBar = arcBar;

                        var interSectionPt1 = Vector2.zero;
                        var interSectionPt2 = Vector2.zero;
                        var interSectionPt3 = Vector2.zero;
                        var interSectionPt4 = Vector2.zero;
                        // Two verticals at touch.x minus and plus half the mullion width, from the
                        // touch up to y 100, are intersected with the arc's inner circle. For
                        // example, a touch at x 0.5 with a 0.06 m mullion gives lines at 0.47 and
                        // 0.53.
                        var result1 = VirtualCCHelper.LineInterCircle(new Vector2(touchPt.x - _mullionWidthM * 0.5f, touchPt.y), new Vector2(touchPt.x - _mullionWidthM * 0.5f, 100), arcBar.ArcCenterPt + arcBar.CenterPtM, arcBar.InRadius * arcBar.InRadius, ref interSectionPt2, ref interSectionPt1);
                        var result2 = VirtualCCHelper.LineInterCircle(new Vector2(touchPt.x + _mullionWidthM * 0.5f, touchPt.y), new Vector2(touchPt.x + _mullionWidthM * 0.5f, 100), arcBar.ArcCenterPt + arcBar.CenterPtM, arcBar.InRadius * arcBar.InRadius, ref interSectionPt4, ref interSectionPt3);
                        // The chord between the two hits gives the tilt of the mullion's top end,
                        // as in ReCal.
                        var ptY = interSectionPt3 - interSectionPt1;
                        var ptX = new Vector2(1, 0);
                        var rotaZ = VirtualCCHelper.AngleBetween(ptX, ptY);
                        // The mullion starts on the top edge of the rectangle and ends where its
                        // right edge meets the inner arc.
                        p1 = new Vector2(interSectionPt1.x, P1M.y + HeightM);
                        p2 = interSectionPt3;

                        // Both ends are rounded with RoundM before the bar is built.
                        p1 = VirtualCCHelper.RoundM(p1);
                        p2 = VirtualCCHelper.RoundM(p2);

                        b = new Bar(BarPosition.Vertical, BarCutType.Cut90, p1, p2, _mullionWidthM, rotaZ, TopslopeArea.FrameNormal);
                        // Registering the mullion here lets ReCal refit it and lets AddGlass and
                        // ReCal split panes at its edges.
                        ArcVBarList.Add(b);
                    }

                    if (b != null)
                    {
                        b.OwnFrame = this;
                        b.OwnElement = b;
                    }

                    // The returned struct pairs the new bar with the two members it connects.
                    var elementList = new List<CCBase>();
                    elementList.Add(leftBar);
                    elementList.Add(rightBar);
                    return new BarStruct(b, elementList);
                }
            }

            return null;
        }

        public bool CheckInArc(Vector3 touchPt, BarPosition barType)
        {
            // Uses world coordinates with the same inset as AddBar.
            var inPt = P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);
            var outPt = P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);

            if (touchPt.x > inPt.x && touchPt.x < outPt.x)
            {
                if (touchPt.y > inPt.y && touchPt.y < outPt.y) //在内框
                {
                    return false;
                }
                else if (touchPt.y > outPt.y) //在外框
                {
                    return true;
                }
            }

            // Returns false only for a touch strictly inside the inset inner rectangle. Anything
            // outside the x band, or above or below the rectangle, counts as arch.
            return true;
        }

        /// <summary>
        /// 添加玻璃
        /// </summary>
        /// <param name="touchPt"></param>
        /// <returns></returns>
        public override CCBaseStruct AddGlass(Vector3 touchPt)
        {
            // Uses world coordinates and the same inner-rectangle and arch split as AddBar.
            var inPt = P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);
            var outPt = P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0f);

            if (touchPt.x > inPt.x && touchPt.x < outPt.x)
            {
                if (touchPt.y > inPt.y && touchPt.y < outPt.y)
                {
                    return base.AddGlass(touchPt);
                }
                else if (touchPt.y > outPt.y)
                {
                    Glass g = null;

                    var gList = new List<Vector2>();

                    var circleCenterPt = new Vector2(P1M.x, P2M.y);
                    var ptLead = new Vector2(P2M.x, P2M.y);
                    var mMullionPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM);
                    var circleAllCenterPt = VirtualCCHelper.GetArcCenterPt(circleCenterPt, mMullionPt, ptLead);
                    var inRadius = Vector2.Distance(circleAllCenterPt, mMullionPt) - _frameWidthM;
                    var leftInPt = Vector2.zero;
                    var rightInPt = Vector2.zero;
                    var topInPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - _frameWidthM);
                    var result = VirtualCCHelper.LineInterCircle(circleCenterPt, ptLead, circleAllCenterPt, inRadius * inRadius, ref leftInPt, ref rightInPt);

                    // The inner arc geometry above matches ReCal's, so a new pane has the same
                    // shape a later ReCal gives it.
                    if (ArcVBarList.Count == 0)
                    {
                        var leftOutPt = leftInPt;
                        var rightOutPt = rightInPt;

                        GetGlassList(ref gList, leftInPt, topInPt, rightInPt, leftOutPt, rightOutPt);

                        g = new Glass(gList);
                    }
                    else
                    {
                        Bar leftObject = null;
                        Bar rightObject = null;
                        #region 计算大小
                        // The bay is chosen from the same x stops as in ReCal, but around the
                        // touch x instead of a pane centre.
                        var xList = new List<float>();
                        xList.Add(leftInPt.x);
                        ArcVBarList.ForEach(bar =>
                        {
                            xList.Add(bar.P1M.x);
                        });
                        ArcVBarList.ForEach(bar =>
                        {
                            xList.Add(bar.P2M.x);
                        });
                        xList.Add(rightInPt.x);
                        xList = xList.OrderBy(x => x).ToList();
                        // For example, with stops [0.06, 0.47, 0.53, 0.94] and a touch at 0.3, the
                        // pane fills 0.06 to 0.47.
                        var leftX = xList.FindLast(ptX => { return ptX < touchPt.x; });
                        var rightX = xList.Find(ptX => { return ptX > touchPt.x; });

                        var pt1 = new Vector2(leftX, -100);
                        var pt2 = new Vector2(leftX, 100);
                        var pt3 = new Vector2(rightX, -100);
                        var pt4 = new Vector2(rightX, 100);
                        var leftOutPt = leftInPt;
                        var rightOutPt = rightInPt;
                        var ptIn1 = Vector2.zero;
                        var ptIn2 = Vector2.zero;

                        var result1 = VirtualCCHelper.LineInterCircle(pt1, pt2, circleAllCenterPt, inRadius * inRadius, ref ptIn1, ref leftOutPt);
                        var result2 = VirtualCCHelper.LineInterCircle(pt3, pt4, circleAllCenterPt, inRadius * inRadius, ref ptIn2, ref rightOutPt);

                        // A mullion whose left edge equals rightX bounds the pane on the right,
                        // and one whose right edge equals leftX bounds it on the left. The
                        // near-exact float match holds because the stops were copied from those
                        // same fields.
                        ArcVBarList.ForEach(bar =>
                        {
                            if (Math.Abs(bar.P1M.x - rightX) < float.Epsilon)
                            {
                                rightObject = bar;
                            }
                            if (Math.Abs(bar.P2M.x - leftX) < float.Epsilon)
                            {
                                leftObject = bar;
                            }
                        });

                        GetGlassPartList(ref gList, leftInPt, topInPt, rightInPt, leftOutPt, rightOutPt, P2M.y);
                        g = new Glass(gList);

                        // The pane is linked into the neighbouring mullions' side lists, skipping
                        // the frame's own side bars.
                        if (leftObject != null && leftObject != leftBar)
                        {
                            leftObject.RightList.Add(g);
                        }
                        if (rightObject != null && rightObject != rightBar)
                        {
                            rightObject.LeftList.Add(g);
                        }
                        #endregion

                    }

                    // Every pane created here joins ArcGlassList so that ReCal keeps refitting it.
                    if (g != null)
                    {
                        ArcGlassList.Add(g);
                    }

                    if (g != null)
                    {
                        g.OwnFrame = this;
                        g.OwnElement = g;
                    }
                    // The struct names the frame itself as the pane's container.
                    var elementList = new List<CCBase>();
                    elementList.Add(this);
                    return new CCBaseStruct(g, elementList);
                }
            }

            return null;
        }

        /// <summary>
        /// 计算弧形玻璃点
        /// </summary>
        /// <param name="arcPt1"></param>
        /// <param name="arcPt2"></param>
        /// <param name="arcPt3"></param>
        /// <param name="leftPt"></param>
        /// <param name="rightPt"></param>
        /// <returns></returns>
        protected void GetGlassList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3, Vector2 leftPt, Vector2 rightPt)
        {
            // Builds the whole-segment glass as 28 angular slices of the circle through the three
            // arc points. Its radius is the distance to the middle point.
            int s = 28;//圆弧等分为x
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);
            Vector2 middlePt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);
            float r = Vector2.Distance(arcCenterPt, arcPt2);
            Vector2 length1Pt1 = leftPt - arcCenterPt;
            Vector2 length1Pt2 = rightPt - arcCenterPt;
            Vector2 rPt = new Vector2(1, 0);
            // The chord ends are measured as angles from the +x axis about the arc centre, and
            // their absolute difference split into 28 gives each slice's step. For example, a 90
            // degree span gives steps of about 3.21 degrees.
            float arcAngle1 = VirtualCCHelper.AngleBetween(rPt, length1Pt1);
            float arcAngle2 = VirtualCCHelper.AngleBetween(rPt, length1Pt2);
            float angle = Math.Abs(arcAngle1 - arcAngle2);
            float angleStep = angle / s;
            var leftOutPt = Vector2.zero;
            var rightOutPt = Vector2.zero;
            // The chord from leftPt to rightPt meets the same circle at leftOutPt and rightOutPt,
            // which replace sample points that fall below HeightM.
            var result1 = VirtualCCHelper.LineInterCircle(leftPt, rightPt, arcCenterPt, r * r, ref leftOutPt, ref rightOutPt);

            // i runs from 28 down to 1, so the slices sweep from arcAngle2 plus the full span back
            // to arcAngle2, and each slice's angles are converted to radians for Cos and Sin.
            for (int i = s; i > 0; i--)
            {
                float n1 = VirtualCCHelper.ConvertDegreesToRadians(arcAngle2 + i * angleStep);
                float n2 = VirtualCCHelper.ConvertDegreesToRadians(arcAngle2 + (i - 1) * angleStep);
                Vector2 tempPt1 = new Vector2((float)(r * Math.Cos(n1)), (float)(r * Math.Sin(n1))) + arcCenterPt;
                Vector2 tempPt2 = new Vector2((float)(r * Math.Cos(n2)), (float)(r * Math.Sin(n2))) + arcCenterPt;

                // The first 14 slices snap low points to leftOutPt and the last 14 to rightOutPt.
                if (i > 0.5f * s)
                {
                    if (tempPt1.y < HeightM)
                    {
                        tempPt1 = leftOutPt;
                    }
                    if (tempPt2.y < HeightM)
                    {
                        tempPt2 = leftOutPt;
                    }
                }
                else
                {
                    if (tempPt1.y < HeightM)
                    {
                        tempPt1 = rightOutPt;
                    }
                    if (tempPt2.y < HeightM)
                    {
                        tempPt2 = rightOutPt;
                    }
                }

                // Each slice adds four points: the middle of the top edge nudged 0.001 left, the
                // first arc point, the exact middle, and the second arc point. The result is 112
                // points forming a fan.
                glassList.Add(middlePt - new Vector2(0.001f, 0f));
                glassList.Add(tempPt1);
                glassList.Add(middlePt);
                glassList.Add(tempPt2);
            }
        }

        protected void GetGlassPartList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3, Vector2 leftPt, Vector2 rightPt, float yPos)
        {
            // Uses the same 28-slice sweep as GetGlassList, but bounded by leftPt and rightPt, so
            // it covers only a bay between mullions and does no snapping.
            int s = 28;//圆弧等分为x
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);
            float r = Vector2.Distance(arcCenterPt, arcPt2);
            Vector2 length1Pt1 = leftPt - arcCenterPt;
            Vector2 length1Pt2 = rightPt - arcCenterPt;
            Vector2 rPt = new Vector2(1, 0);
            float arcAngle1 = VirtualCCHelper.AngleBetween(rPt, length1Pt1);
            float arcAngle2 = VirtualCCHelper.AngleBetween(rPt, length1Pt2);
            float angle = Math.Abs(arcAngle1 - arcAngle2);
            float angleStep = angle / s;

            // With i falling from 28 to 1, the strips run from arcAngle2 plus the span back down
            // to arcAngle2.
            for (int i = s; i > 0; i--)
            {
                float n1 = VirtualCCHelper.ConvertDegreesToRadians(arcAngle2 + i * angleStep);
                float n2 = VirtualCCHelper.ConvertDegreesToRadians(arcAngle2 + (i - 1) * angleStep);
                Vector2 tempPt1 = new Vector2((float)(r * Math.Cos(n1)), (float)(r * Math.Sin(n1))) + arcCenterPt;
                Vector2 tempPt2 = new Vector2((float)(r * Math.Cos(n2)), (float)(r * Math.Sin(n2))) + arcCenterPt;

                // Each strip adds a point at yPos under the first arc point, that arc point, a
                // point at yPos under the second arc point, and that arc point. The result is 112
                // points of vertical strips down to the given base line.
                glassList.Add(new Vector2(tempPt1.x, yPos));
                glassList.Add(tempPt1);
                glassList.Add(new Vector2(tempPt2.x, yPos));
                glassList.Add(tempPt2);
            }
        }
    }
}
