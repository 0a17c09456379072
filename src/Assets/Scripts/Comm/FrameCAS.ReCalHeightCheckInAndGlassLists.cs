/*
 * Keeps an arched frame and its left and right side lists (the CASLeft and CASRight sets) in step
 * with size changes, and decides whether a screen touch may start a new element. ReCalHeight
 * pushes one inner height into every bar and cell list and then re-renders them.
 * ReCalHorizontalOffset runs the base offset and then moves in-frame variable bars and glass by
 * the frame's horizontal shift. CheckIn converts frame geometry to screen space with Camera.main
 * and tests the touch against a central rectangle, the arch above it, and left and right side
 * polygons. In each region the touch is refused if it hits an existing bar or a cell the current
 * VirtualCCHelper.CmdType may not sit over. GetGlassList and GetGlassPartList sample the arc in 28
 * steps and append four vertices per step to the caller's list.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Interface;
using UnityEngine;
using Vectrosity;

namespace Assets.Scripts.Comm
{
    public partial class FrameCAS : Frame
    {
        /// <summary>
        /// Recomputes inner element heights from the current frame height and redraws them. Every
        /// vertical bar and every cell in the main, CASLeft and CASRight lists gets the same
        /// length, HeightM + inArcOutYOffset - 2 * _mullionWidthM, which takes one mullion width
        /// off the top and one off the bottom. For example, HeightM 2.0, inArcOutYOffset -0.2 and
        /// mullion 0.05 give 2.0 - 0.2 - 0.1 = 1.7.
        /// </summary>
        private void ReCalHeight()
        {
            // 左边距
            float leftFrameWidthM = _mullionWidthM;
            // 右边距
            float rightFrameWidthM = 0.5f * _mullionWidthM;
            // 顶边距
            float topFrameWidthM = WallHeightOffset.y;

            VBarList.ForEach(v => v.UpdateMidHorLenM(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            VBarListCASLeft.ForEach(v => v.UpdateMidHorLenM(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            VBarListCASRight.ForEach(v => v.UpdateMidHorLenM(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            // Arc ends sit arcInSFrameDis in from the left and right edges, at P2M.y shifted by
            // inArcOutYOffset. The apex is at the horizontal midpoint, _arcHeightM - arcInSDisM
            // above P2M.y.
            Vector2 arcPt1 = new Vector2(P1M.x + arcInSFrameDis, P2M.y + inArcOutYOffset);
            Vector2 arcPt3 = new Vector2(P2M.x - arcInSFrameDis, P2M.y + inArcOutYOffset);
            Vector2 arcPt2 = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM-arcInSDisM);
            Vector2 leftInPt = arcInBar.LeftInPt;
            Vector2 rightInPt = arcInBar.RightInPt;
            Vector2 topInPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - arcInSDisM - _mullionWidthM);
            // GetArcCenterPt returns the centre of the circle through the three arc points. The
            // inner radius is the distance from that centre to the apex, less one mullion width.
            Vector2 centerPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);
            float inRadius = Vector2.Distance(centerPt, arcPt2) - _mullionWidthM;

            // Cells receive the same inner height as the bars, through UpdateHeart.
            CCBaseList.ForEach(c => c.UpdateHeart(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            CCBaseListCASLeft.ForEach(c => c.UpdateHeart(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            CCBaseListCASRight.ForEach(c => c.UpdateHeart(HeightM + inArcOutYOffset - 2 * _mullionWidthM));
            // Rendering starts only after all six lists hold their new sizes. Every bar list is
            // drawn before any cell list.
            VBarList.ForEach(b => b.Render());
            VBarListCASLeft.ForEach(b => b.Render());
            VBarListCASRight.ForEach(b => b.Render());
            CCBaseList.ForEach(c => c.Render());
            CCBaseListCASLeft.ForEach(c => c.Render());
            CCBaseListCASRight.ForEach(c => c.Render());
        }

        /// <summary>
        /// Applies the base horizontal offset, then moves the in-frame variable bars and glass by
        /// the frame's horizontal step. The step is P1M.x - P1MPre.x. For example, P1MPre.x 1.0 and
        /// P1M.x 1.3 shift each element's P1M and P2M right by 0.3 and leave y alone. Because both
        /// endpoints move by the same amount, each element keeps its length.
        /// </summary>
        public override void ReCalHorizontalOffset()
        {
            // The shift below is read after this call, so whatever values the base leaves in P1M
            // and P1MPre decide how far the bars and glass move.
            base.ReCalHorizontalOffset();
            //base内部会重新计算点坐标，而实际绘制与位置无关，所以此处可以不用重新计算大小
            InFrameVariableBarList.ForEach(b => { b.UpdateSize(b.P1M + new Vector2(P1M.x - P1MPre.x, 0), b.P2M + new Vector2(P1M.x - P1MPre.x, 0)); });
            InFrameVariableGlassList.ForEach(b => { b.UpdateSize(b.P1M + new Vector2(P1M.x - P1MPre.x, 0), b.P2M + new Vector2(P1M.x - P1MPre.x, 0)); });
        }

        /// <summary>
        /// Decides in screen space whether touchPt may start the current command
        /// (VirtualCCHelper.CmdType) in this frame. Regions are tried in order: the central
        /// rectangle, the arch above it (Create_Glass and Create_VBar only), the left side, then
        /// the right side. The first region that holds the point decides the answer, and a point in
        /// no region returns false. Inside a region, the touch is refused if it lands on a bar or
        /// inside a cell that the command may not be placed over.
        /// </summary>
        public override bool CheckIn(Vector3 touchPt)
        {
            // The start corner is inset from P1M3 by arcInSFrameDis + 1.5 mullion widths in x and
            // 1.5 in y. The end corner is inset from P2M3 by the same x and by |inArcOutYOffset| +
            // 1.5 mullion widths in y, so the band under the arc ends is left out whatever the
            // offset's sign. The strict range tests below can only pass when start lies left of
            // and below end on screen.
            Vector3 startPt = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(arcInSFrameDis + _mullionWidthM * 1.5f, _mullionWidthM * 1.5f, 0));
            Vector3 endPt = Camera.main.WorldToScreenPoint(P2M3 - new Vector3(arcInSFrameDis + _mullionWidthM * 1.5f, Math.Abs(inArcOutYOffset)+ _mullionWidthM * 1.5f, 0));
            //如果触摸区域在外框中
            if (touchPt.x > startPt.x && touchPt.x < endPt.x)
            {
                // Only a touch strictly inside both ranges is checked against the main lists. A
                // touch on the boundary, or outside in y, moves on to the arch or the side
                // branches.
                if (touchPt.y > startPt.y && touchPt.y < endPt.y)
                {

                    //变换区域那部分需要判断区域是否覆盖了已有框
                    foreach (var b in HBarList)
                    {
                        // Horizontal bars are padded by half a mullion width above and below, so a
                        // touch anywhere on the bar's drawn thickness counts as a hit and refuses
                        // the command.
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    // Vertical bars are padded by half a mullion width to the left and right in
                    // the same way.
                    foreach (var b in VBarList)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    // Cells are tested against their own P1M3–P2M3 box, with no padding. A hit
                    // alone does not refuse the touch; it refuses only when the command may not
                    // sit over that kind of cell. After an allowed hit, the loop goes on checking
                    // the remaining cells.
                    foreach (var b in CCBaseList)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                        //特殊处理，绘制纱扇时不再允许绘制玻璃
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            // Each leaf command passes only over cells that cast to one of the two
                            // other kinds among GlassLeaf, ScreenLeaf and SecurityFrame. For
                            // example, Create_ScreenLeaf over a GlassLeaf passes, but over any
                            // cell that is neither GlassLeaf nor SecurityFrame it returns false.
                            // Every other command, Create_Glass included, is refused over any cell
                            // it hits.
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf sb = b as ScreenLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                ScreenLeaf sb1 = b as ScreenLeaf;
                                if (sb == null && sb1 == null)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                //其他框中均不能绘制玻璃
                                return false;
                            }
                        }
                    }
                    //未找到包含关系，表示满足绘制条件
                    return true;
                }
                else if (VirtualCCHelper.CmdType == CommandType.Create_Glass || VirtualCCHelper.CmdType == CommandType.Create_VBar)
                {
                    // This branch is reached only for Create_Glass or Create_VBar when x is in
                    // range but y is not. A touch above endPt is tested against the arch. A touch
                    // below startPt skips this block and falls through to the side regions.
                    if (touchPt.y > endPt.y)
                    {
                        ArcBar arcIn = arcInBar;
                        // The arc centre on screen is the arc bar's ArcCenterPt offset by its
                        // CenterPtM, taken to world space with z set to 0.
                        Vector3 arcInCenterPt = Camera.main.WorldToScreenPoint(new Vector3((arcIn.ArcCenterPt + arcIn.CenterPtM).x, (arcIn.ArcCenterPt + arcIn.CenterPtM).y, 0));
                        // The reference point lies one mullion in from the arc's right end: P2M
                        // moved left by arcInSFrameDis + mullion, and moved in y by
                        // inArcOutYOffset - mullion.
                        Vector3 botCenterPt = Camera.main.WorldToScreenPoint(P2M + new Vector2(-arcInSFrameDis - _mullionWidthM, inArcOutYOffset - _mullionWidthM));
                        // A touch farther from the arc centre than the reference point lies
                        // outside the inner arch and is refused. For example, a reference distance
                        // of 200 px and a touch at 210 px returns false, while 190 px goes on to
                        // the overlap checks.
                        if (Vector2.Distance(touchPt, arcInCenterPt) > Vector2.Distance(botCenterPt, arcInCenterPt))
                        {
                            return false;
                        }
                        //变换区域那部分需要判断区域是否覆盖了已有框
                        foreach (var b in HBarList)
                        {
                            // Inside the arch, the touch is checked against the same main bar and
                            // cell lists as the central rectangle.
                            Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                            Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                            if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                            {
                                return false;
                            }
                        }
                        foreach (var b in VBarList)
                        {
                            Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                            Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                            if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                            {
                                return false;
                            }
                        }
                        // The same per-command cell rules apply here to the main CCBaseList.
                        foreach (var b in CCBaseList)
                        {
                            Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                            Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                            //特殊处理，绘制纱扇时不再允许绘制玻璃
                            if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                            {
                                if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                                {
                                    ScreenLeaf sb = b as ScreenLeaf;
                                    SecurityFrame s = b as SecurityFrame;
                                    if (sb == null && s == null)
                                    {
                                        return false;
                                    }
                                }
                                else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                                {
                                    GlassLeaf sb = b as GlassLeaf;
                                    SecurityFrame s = b as SecurityFrame;
                                    if (sb == null && s == null)
                                    {
                                        return false;
                                    }
                                }
                                else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                                {
                                    GlassLeaf sb = b as GlassLeaf;
                                    ScreenLeaf sb1 = b as ScreenLeaf;
                                    if (sb == null && sb1 == null)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    //其他框中均不能绘制玻璃
                                    return false;
                                }
                            }
                        }
                        //未找到包含关系，表示满足绘制条件
                        return true;
                    }
                }

            }
            // Left side region, in screen space. Its outer x edge is _frameWidthM + half a mullion
            // from P1M3, its inner x edge is arcInSFrameDis - half a mullion, and its bottom is
            // _frameWidthM + half a mullion up. Its top corners depend on the sign of
            // inArcOutYOffset.
            Vector3 startPLeft = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM + HalfMullionWidthM, _frameWidthM + HalfMullionWidthM, 0));
            Vector3 startPLeftIn = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(arcInSFrameDis - 0.5f * _mullionWidthM, _frameWidthM + HalfMullionWidthM, 0));
            Vector3 endPLeft = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM + HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
            Vector3 endPLeft2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM + HalfMullionWidthM, HeightM - _frameWidthM - HalfMullionWidthM, 0));
            Vector3 endPLeft3 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(arcInSFrameDis - HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
            // With inArcOutYOffset ≤ 0, polygon1 is a rectangle whose top is at HeightM +
            // inArcOutYOffset - half mullion. Polygon2 shares that inner top corner, but its outer
            // top sits at HeightM - _frameWidthM - half mullion, which gives it a slanted top
            // edge.
            Vector3 endPLeft4 = endPLeft3;

            // With a positive offset, the outer corners and polygon1's inner corner drop to
            // HeightM - _frameWidthM - half mullion, while polygon2 keeps its inner top at HeightM
            // + inArcOutYOffset - half mullion. For example, HeightM 2.0, frame 0.06, half mullion
            // 0.025 and offset 0.1 put polygon1's top at 1.915 and polygon2's inner top corner at
            // 2.075.
            if (inArcOutYOffset > 0)
            {
                endPLeft = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM + HalfMullionWidthM, HeightM - _frameWidthM - HalfMullionWidthM, 0));
                endPLeft2 = endPLeft;
                endPLeft3 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(arcInSFrameDis - HalfMullionWidthM, HeightM - _frameWidthM - HalfMullionWidthM, 0));
                endPLeft4 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(arcInSFrameDis - HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
            }

            // Points are added in order around the outline (bottom outer, bottom inner, top inner,
            // top outer), so the four vertices trace the quadrilateral rather than crossing it.
            List<Vector2> polygon1 = new List<Vector2>();
            polygon1.Add(startPLeft);
            polygon1.Add(startPLeftIn);
            polygon1.Add(endPLeft3);
            polygon1.Add(endPLeft);
            bool isInLeft = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), polygon1);

            List<Vector2> polygon2 = new List<Vector2>();
            polygon2.Add(startPLeft);
            polygon2.Add(startPLeftIn);
            polygon2.Add(endPLeft4);
            polygon2.Add(endPLeft2);
            bool isInLeft2 = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), polygon2);
            // Bar and glass creation uses polygon2 only. If the touch is outside polygon2, the
            // isInLeft branch is skipped and control moves on to the right side. Every other
            // command uses polygon1. Both polygons are computed beforehand, whichever one is used.
            if (VirtualCCHelper.CmdType == CommandType.Create_Glass || VirtualCCHelper.CmdType == CommandType.Create_VBar || VirtualCCHelper.CmdType == CommandType.Create_HBar)
            {
                if (isInLeft2)
                {
                    //变换区域那部分需要判断区域是否覆盖了已有框
                    foreach (var b in HBarListCASLeft)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    foreach (var b in VBarListCASLeft)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    // Left-side cells follow the same per-command nesting rules as the main cells,
                    // checked against CCBaseListCASLeft.
                    foreach (var b in CCBaseListCASLeft)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf sb = b as ScreenLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                ScreenLeaf sb1 = b as ScreenLeaf;
                                if (sb == null && sb1 == null)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                //其他框中均不能绘制玻璃
                                return false;
                            }
                        }
                    }
                    //未找到包含关系，表示满足绘制条件
                    return true;
                }
            }
            else if (isInLeft)
            {
                //变换区域那部分需要判断区域是否覆盖了已有框
                foreach (var b in HBarListCASLeft)
                {
                    // These are the same bar and cell checks against the CASLeft lists, here for
                    // commands other than Create_Glass, Create_VBar and Create_HBar.
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        return false;
                    }
                }
                foreach (var b in VBarListCASLeft)
                {
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        return false;
                    }
                }
                foreach (var b in CCBaseListCASLeft)
                {
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                        {
                            ScreenLeaf sb = b as ScreenLeaf;
                            SecurityFrame s = b as SecurityFrame;
                            if (sb == null && s == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                        {
                            GlassLeaf sb = b as GlassLeaf;
                            SecurityFrame s = b as SecurityFrame;
                            if (sb == null && s == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                        {
                            GlassLeaf sb = b as GlassLeaf;
                            ScreenLeaf sb1 = b as ScreenLeaf;
                            if (sb == null && sb1 == null)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            //其他框中均不能绘制玻璃
                            return false;
                        }
                    }
                }
                //未找到包含关系，表示满足绘制条件
                return true;
            }
            // The right side mirrors the left. Its inner x edge is at WidthM - arcInSFrameDis +
            // half mullion, its outer x edge at WidthM - _frameWidthM - half mullion, and its
            // bottom at _frameWidthM + half mullion.
            Vector3 startRight = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - arcInSFrameDis + HalfMullionWidthM, _frameWidthM + HalfMullionWidthM, 0));
            Vector3 startRight2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - _frameWidthM - HalfMullionWidthM, _frameWidthM + HalfMullionWidthM, 0));
            Vector3 endRight = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - arcInSFrameDis + HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
            Vector3 endRight2 = endRight;
            Vector3 endRight3 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - _frameWidthM - HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
            // With inArcOutYOffset ≤ 0, polygon3 is a rectangle topped at HeightM +
            // inArcOutYOffset - half mullion. Polygon4 has that same inner top, but its outer top
            // is at HeightM - half mullion.
            Vector3 endRight4 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - _frameWidthM - HalfMullionWidthM, HeightM - HalfMullionWidthM, 0));

            // With a positive offset, polygon3 drops to HeightM - _frameWidthM - half mullion on
            // both sides. Polygon4 keeps its outer top at that height and raises its inner top to
            // HeightM + inArcOutYOffset - half mullion.
            if (inArcOutYOffset > 0)
            {
                endRight = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - arcInSFrameDis + HalfMullionWidthM, HeightM - _frameWidthM - HalfMullionWidthM, 0));
                endRight2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - arcInSFrameDis + HalfMullionWidthM, HeightM + inArcOutYOffset - HalfMullionWidthM, 0));
                endRight3 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM - _frameWidthM - HalfMullionWidthM, HeightM - _frameWidthM - HalfMullionWidthM, 0));
                endRight4 = endRight3;
            }

            List<Vector2> polygon3 = new List<Vector2>();
            polygon3.Add(startRight);
            polygon3.Add(startRight2);
            polygon3.Add(endRight3);
            polygon3.Add(endRight);
            bool isInRight = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), polygon3);

            List<Vector2> polygon4 = new List<Vector2>();
            polygon4.Add(startRight);
            polygon4.Add(startRight2);
            polygon4.Add(endRight4);
            polygon4.Add(endRight2);
            bool isInRight2 = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), polygon4);
            // The command split matches the left side: polygon4 is used for bar and glass creation
            // and polygon3 for every other command. Hits are checked against the CASRight lists.
            if (VirtualCCHelper.CmdType == CommandType.Create_Glass || VirtualCCHelper.CmdType == CommandType.Create_VBar || VirtualCCHelper.CmdType == CommandType.Create_HBar)
            {
                if (isInRight2)
                {
                    //变换区域那部分需要判断区域是否覆盖了已有框
                    foreach (var b in HBarListCASRight)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    foreach (var b in VBarListCASRight)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            return false;
                        }
                    }
                    // Right-side cells use the same per-command nesting rules, checked against
                    // CCBaseListCASRight.
                    foreach (var b in CCBaseListCASRight)
                    {
                        Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                        Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                        if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf sb = b as ScreenLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                SecurityFrame s = b as SecurityFrame;
                                if (sb == null && s == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf sb = b as GlassLeaf;
                                ScreenLeaf sb1 = b as ScreenLeaf;
                                if (sb == null && sb1 == null)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                //其他框中均不能绘制玻璃
                                return false;
                            }
                        }
                    }
                    //未找到包含关系，表示满足绘制条件
                    return true;
                }
            }
            else if (isInRight)
            {
                //变换区域那部分需要判断区域是否覆盖了已有框
                foreach (var b in HBarListCASRight)
                {
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        return false;
                    }
                }
                foreach (var b in VBarListCASRight)
                {
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        return false;
                    }
                }
                foreach (var b in CCBaseListCASRight)
                {
                    Vector3 bStartPt = Camera.main.WorldToScreenPoint(b.P1M3);
                    Vector3 bEndPt = Camera.main.WorldToScreenPoint(b.P2M3);
                    if (VirtualCCHelper.CheckPtIn(bStartPt, bEndPt, touchPt))
                    {
                        if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                        {
                            ScreenLeaf sb = b as ScreenLeaf;
                            SecurityFrame s = b as SecurityFrame;
                            if (sb == null && s == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                        {
                            GlassLeaf sb = b as GlassLeaf;
                            SecurityFrame s = b as SecurityFrame;
                            if (sb == null && s == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                        {
                            GlassLeaf sb = b as GlassLeaf;
                            ScreenLeaf sb1 = b as ScreenLeaf;
                            if (sb == null && sb1 == null)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            //其他框中均不能绘制玻璃
                            return false;
                        }
                    }
                }
                //未找到包含关系，表示满足绘制条件
                return true;
            }
            // Reached when no region matched, or when the touch was outside the polygon its
            // command uses; the touch is refused.
            return false;
        }

        /// <summary>
        /// Appends glass under an arc to glassList as 28 slices of four vertices each, so every
        /// call adds 112 points; existing entries are kept. The arc is the circle through arcPt1,
        /// arcPt2 and arcPt3, and its span is set by the directions of leftPt and rightPt from the
        /// circle centre. Each slice joins the bottom centre to two neighbouring arc points.
        /// </summary>
        protected void GetGlassList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3,Vector2 leftPt, Vector2 rightPt)
        {
            //分成等分计算的片数
            int segmentCount = 28;
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);
            // Every slice shares this point: the frame's horizontal midpoint, at P2M's y.
            Vector2 center = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);

            float arcRadius = Vector2.Distance(arcCenterPt, arcPt2);

            Vector2 dir1 = leftPt - arcCenterPt;
            Vector2 dir2 = rightPt - arcCenterPt;
            Vector2 dirY = new Vector2(1f, 0);

            // Both angles are measured from the +x axis and later passed through
            // ConvertDegreesToRadians, so they are handled as degrees.
            float angle1 = VirtualCCHelper.AngleBetween(dirY, dir1);
            float angle2 = VirtualCCHelper.AngleBetween(dirY, dir2);

            // The sweep covers angle2 up to angle2 + diffAngle, which ends at angle1 only when
            // angle1 ≥ angle2. For example, angle1 150 and angle2 30 give diffAngle 120 and
            // oneAngle about 4.29, so slice i = 28 spans 150 to 145.71 and slice i = 1 spans 34.29
            // to 30.
            float diffAngle = Math.Abs(angle1 - angle2);
            float oneAngle = diffAngle / segmentCount;

            Vector2 inPt1 = Vector2.zero;
            Vector2 inPt2 = Vector2.zero;
            // These are the crossings of the leftPt–rightPt line with the arc's circle; the radius
            // is passed squared. They replace any arc point that falls below HeightM.
            bool isInterSect = VirtualCCHelper.LineInterCircle(leftPt, rightPt, arcCenterPt, arcRadius * arcRadius, ref inPt1, ref inPt2);

            // Steps go from segmentCount down to 1, so vertices run from angle2 + diffAngle back toward
            // angle2.
            for (int i = segmentCount; i > 0; i--)
            {
                float angle = VirtualCCHelper.ConvertDegreesToRadians(angle2 + i * oneAngle);
                float angle2Next = VirtualCCHelper.ConvertDegreesToRadians(angle2 + (i - 1) * oneAngle);
                Vector2 pt1 = new Vector2((float)(arcRadius * Math.Cos(angle)), (float)(arcRadius * Math.Sin(angle))) + arcCenterPt;
                Vector2 pt2 = new Vector2((float)(arcRadius * Math.Cos(angle2Next)), (float)(arcRadius * Math.Sin(angle2Next))) + arcCenterPt;
                // Slices 28 down to 15 snap to inPt1 and slices 14 down to 1 snap to inPt2, so
                // each half of the sweep uses its own crossing. pt1 and pt2 are checked
                // separately, and each is replaced only when its y is under HeightM.
                if (i > 0.5f * segmentCount)
                {
                    if (pt1.y < HeightM)
                    {
                        pt1 = inPt1;
                    }
                    if (pt2.y < HeightM)
                    {
                        pt2 = inPt1;
                    }
                }
                else
                {
                    if (pt1.y < HeightM)
                    {
                        pt1 = inPt2;
                    }
                    if (pt2.y < HeightM)
                    {
                        pt2 = inPt2;
                    }
                }
                // Each slice is written as the centre nudged 0.001 left, the arc start point, the
                // centre, then the arc end point. The nudge keeps the two centre copies distinct.
                glassList.Add(center - new Vector2(0.001f, 0));
                glassList.Add(pt1);
                glassList.Add(center);
                glassList.Add(pt2);
            }
        }

        /// <summary>
        /// Samples the arc in the same 28 slices as GetGlassList, but with no clamping to HeightM
        /// and no shared centre. Each slice appends a vertical strip running from the arc down to
        /// the line y = yPos: (pt1.x, yPos), pt1, (pt2.x, yPos), pt2. Together the strips cover the
        /// area between the arc and that line, and each call appends 112 points.
        /// </summary>
        protected void GetGlassPartList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3, Vector2 leftPt, Vector2 rightPt,float yPos)
        {
            //分成等分计算的片数
            int segmentCount = 28;
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);
            Vector2 center = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);

            float arcRadius = Vector2.Distance(arcCenterPt, arcPt2);

            Vector2 dir1 = leftPt - arcCenterPt;
            Vector2 dir2 = rightPt - arcCenterPt;
            Vector2 dirY = new Vector2(1f, 0);

            float angle1 = VirtualCCHelper.AngleBetween(dirY, dir1);
            float angle2 = VirtualCCHelper.AngleBetween(dirY, dir2);

            float diffAngle = Math.Abs(angle1 - angle2);
            float oneAngle = diffAngle / segmentCount;

            Vector2 inPt1 = leftPt ;
            Vector2 inPt2 = rightPt ;

            // As in GetGlassList, slices run from the angle2 + diffAngle end back to angle2.
            for (int i = segmentCount; i > 0; i--)
            {
                float angle = VirtualCCHelper.ConvertDegreesToRadians(angle2 + i * oneAngle);
                float angle2Next = VirtualCCHelper.ConvertDegreesToRadians(angle2 + (i - 1) * oneAngle);
                Vector2 pt1 = new Vector2((float)(arcRadius * Math.Cos(angle)), (float)(arcRadius * Math.Sin(angle))) + arcCenterPt;
                Vector2 pt2 = new Vector2((float)(arcRadius * Math.Cos(angle2Next)), (float)(arcRadius * Math.Sin(angle2Next))) + arcCenterPt;

                // The bottom of each strip keeps the arc point's x and drops to yPos, so the strip
                // edges are vertical.
                glassList.Add(new Vector2(pt1.x, yPos));
                glassList.Add(pt1);
                glassList.Add(new Vector2(pt2.x, yPos));
                glassList.Add(pt2);
            }
        }

    }
}
