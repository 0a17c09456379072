/*
 * Creates frame elements at a mouse position and links them into the bar network of a FrameCAS, in
 * one family of methods for the left part and one for the right. Each infill method calls
 * GrowGlass to get the rectangle around the point and the four bars that bound it. It rounds both
 * corners with VirtualCCHelper.RoundM, constructs the element and appends it to a side list. It
 * then registers the element in each neighbour's facing list, except where that neighbour is the
 * specific frame bar named in the check. AddBarRight uses GrowBar instead, links the new bar both
 * ways with the two bars it spans, and cuts a vertical bar short against a sloped top line. Every
 * method returns the new element together with the bounding bars it found.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public partial class FrameCAS : Frame
    {
        /// <summary>
        /// Builds a DoubleScreenLeaf in the left part. startPoint and endPoint start as
        /// Vector2.zero because a ref argument must be assigned before the call. GrowGlass then
        /// writes the corners through them and returns the four bounding bars through the out
        /// parameters, whose null starting values are overwritten.
        /// </summary>
        public CCBaseStruct AddDoubleScreenLeafLeft(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);
            // Both corners go through RoundM before construction, so the leaf and every later
            // comparison use the rounded coordinates rather than the raw GrowGlass output.
            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            // The frame's _leafWidthM is passed as the third constructor argument; the other leaf
            // and sash types in this file follow the same pattern.
            DoubleScreenLeaf doubleScreenLeaf = new DoubleScreenLeaf(startPoint, endPoint, _leafWidthM);

            // The element goes into CCBaseListCASLeft, the list for the left part; the right-side
            // methods use CCBaseListCASRight.
            CCBaseListCASLeft.Add(doubleScreenLeaf);
            // Each neighbour stores the leaf in the list that faces it: the bar on the left in
            // RightList, the bar on the right in LeftList, bottomBarTemp in DownList and
            // topBarTemp in UpList. A neighbour equal to leftBar, inLeftBar, inLeftTopBar or
            // bottomBar respectively gets no entry. The link is one-way, so the leaf is not given
            // references to these bars here.
            if (outLeftBarTemp != leftBar)
            {
                outLeftBarTemp.RightList.Add(doubleScreenLeaf);
            }
            if (outRightBarTemp != inLeftBar)
            {
                outRightBarTemp.LeftList.Add(doubleScreenLeaf);
            }
            if (bottomBarTemp != inLeftTopBar)
            {
                bottomBarTemp.DownList.Add(doubleScreenLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(doubleScreenLeaf);
            }
            // OwnFrame points back to this FrameCAS, and OwnElement is the leaf itself.
            if (doubleScreenLeaf != null)
            {
                doubleScreenLeaf.OwnFrame = this;
                doubleScreenLeaf.OwnElement = doubleScreenLeaf;
            }
            // Collects the bounding bars in the fixed order left, right, bottom, top, skipping
            // null slots, so the list can hold fewer than four entries. Frame bars that were left
            // unlinked above are still included.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            // Pairs the new leaf with the collected bars.
            return new CCBaseStruct(doubleScreenLeaf, bars);
        }
        /// <summary>
        /// Builds a GlassSash in the left part with the same steps as AddDoubleScreenLeafLeft:
        /// GrowGlass, rounding, construction with _leafWidthM, then registration in
        /// CCBaseListCASLeft.
        /// </summary>
        public CCBaseStruct AddGlassSashLeft(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            // Rounding comes after GrowGlass and before the constructor, so the sash is built from
            // the rounded corners.
            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            GlassSash scr = new GlassSash(startPoint, endPoint, _leafWidthM);

            CCBaseListCASLeft.Add(scr);
            // leftBar, inLeftBar, inLeftTopBar and bottomBar are the neighbours that are not
            // linked to the sash. Every other neighbour records it in its facing list.
            if (outLeftBarTemp != leftBar)
            {
                outLeftBarTemp.RightList.Add(scr);
            }
            if (outRightBarTemp != inLeftBar)
            {
                outRightBarTemp.LeftList.Add(scr);
            }
            if (bottomBarTemp != inLeftTopBar)
            {
                bottomBarTemp.DownList.Add(scr);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(scr);
            }
            // Marks this FrameCAS as the owner and the sash as its own OwnElement.
            if (scr != null)
            {
                scr.OwnFrame = this;
                scr.OwnElement = scr;
            }
            // The returned bar list keeps the left, right, bottom, top order, and a null slot is
            // left out rather than stored.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(scr, bars);
        }
        /// <summary>
        /// Builds a FoldLeaf in the left part with the same sequence: GrowGlass finds the opening,
        /// its corners are rounded, and the leaf is created with _leafWidthM.
        /// </summary>
        public CCBaseStruct AddFoldLeafLeft(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);

            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            FoldLeaf foldLeaf = new FoldLeaf(startPoint, endPoint, _leafWidthM);

            // Appended to the left-side list before any neighbour links are made.
            CCBaseListCASLeft.Add(foldLeaf);
            // The left, right, bottom and top neighbours record the fold leaf in RightList,
            // LeftList, DownList and UpList. The checks skip the same four frame bars as the other
            // left-side methods.
            if (outLeftBarTemp != leftBar)
            {
                outLeftBarTemp.RightList.Add(foldLeaf);
            }
            if (outRightBarTemp != inLeftBar)
            {
                outRightBarTemp.LeftList.Add(foldLeaf);
            }
            if (bottomBarTemp != inLeftTopBar)
            {
                bottomBarTemp.DownList.Add(foldLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(foldLeaf);
            }
            if (foldLeaf != null)
            {
                foldLeaf.OwnFrame = this;
                foldLeaf.OwnElement = foldLeaf;
            }
            // Non-null bounding bars are gathered in the order left, right, bottom, top for the
            // result.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(foldLeaf, bars);
        }
        /// <summary>
        /// Builds a ScreenSash in the left part. Apart from the constructed type, the steps match
        /// AddGlassSashLeft.
        /// </summary>
        public CCBaseStruct AddScreenSashLeft(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);

            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            ScreenSash scr = new ScreenSash(startPoint, endPoint, _leafWidthM);

            // The screen sash is stored with the other left-side elements in CCBaseListCASLeft.
            CCBaseListCASLeft.Add(scr);
            // Same one-way neighbour registration as the other left-side methods, skipping
            // leftBar, inLeftBar, inLeftTopBar and bottomBar.
            if (outLeftBarTemp != leftBar)
            {
                outLeftBarTemp.RightList.Add(scr);
            }
            if (outRightBarTemp != inLeftBar)
            {
                outRightBarTemp.LeftList.Add(scr);
            }
            if (bottomBarTemp != inLeftTopBar)
            {
                bottomBarTemp.DownList.Add(scr);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(scr);
            }
            // Links the sash to this frame and to itself as its own element.
            if (scr != null)
            {
                scr.OwnFrame = this;
                scr.OwnElement = scr;
            }
            // The same bar-collection step as the other infill methods; nulls are dropped and the
            // order is fixed.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(scr, bars);
        }
        /// <summary>
        /// Adds a horizontal or vertical bar in the right part and returns it with the two bars it
        /// runs between. For a horizontal bar placed too high it returns null instead of a
        /// BarStruct. If barType is neither Horizental nor Vertical, the bar stays null and both
        /// neighbours are returned as null.
        /// </summary>
        public BarStruct AddBarRight(Vector3 mousePosition, BarPosition barType)
        {
            Bar bar = null, outerBarTemp = null, innerBarTemp = null;
            // A horizontal bar is refused when the mouse is at or above the top frame edge. For
            // example, with P1M.y = 0, HeightM = 2 and _frameWidthM = 0.07, a mouse y of 1.93 or
            // more returns null.
            if (barType == BarPosition.Horizental)
            {
                if (mousePosition.y >= P1M.y + HeightM - _frameWidthM)
                {
                    return null;
                }

                Vector2 startPoint = Vector2.zero;
                Vector2 endPoint = Vector2.zero;

                // GrowBar fills the bar's end points and the two bars it meets: outerBarTemp on
                // one end and innerBarTemp on the other.
                GrowBar(ref startPoint, ref endPoint, out outerBarTemp, out innerBarTemp, LineBarType.Horizental, mousePosition);

                startPoint = VirtualCCHelper.RoundM(startPoint);
                endPoint = VirtualCCHelper.RoundM(endPoint);
                // Horizontal bars are created with a 90° cut and the frame's _mullionWidthM.
                bar = new Bar(BarPosition.Horizental, BarCutType.Cut90, startPoint, endPoint, _mullionWidthM);

                // A horizontal bar is recorded both in HBarListCASRight and in the combined
                // HVBarListCASRight.
                HBarListCASRight.Add(bar);
                HVBarListCASRight.Add(bar);

                // Unlike the infill links, bar-to-bar links are two-way. The new bar lists the
                // neighbour, and the neighbour lists the new bar on the opposite side. Neither
                // link is made when the neighbour is inRightBar on the outer side or rightBar on
                // the inner side.
                if (outerBarTemp != inRightBar)
                {
                    bar.LeftList.Add(outerBarTemp);
                    outerBarTemp.RightList.Add(bar);
                }
                if (innerBarTemp != rightBar)
                {
                    bar.RightList.Add(innerBarTemp);
                    innerBarTemp.LeftList.Add(bar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                // Vertical bars go through the same GrowBar and rounding steps, then may be
                // shortened against the sloped top.
                Vector2 startPoint = Vector2.zero;
                Vector2 endPoint = Vector2.zero;

                GrowBar(ref startPoint, ref endPoint, out outerBarTemp, out innerBarTemp, LineBarType.Vertical, mousePosition);

                startPoint = VirtualCCHelper.RoundM(startPoint);
                endPoint = VirtualCCHelper.RoundM(endPoint);
                // The vertical bar counts as reaching the top when its rounded end is within
                // FloatEpsilon of the lower of HeightM and HeightM + inArcOutYOffset, measured
                // from P1M.y. For example, with P1M.y = 0, HeightM = 2 and inArcOutYOffset = -0.3,
                // the threshold is 1.7, and an end y of 1.7 takes the sloped branch.
                if ((endPoint.y - P1M.y - Math.Min(HeightM + inArcOutYOffset, HeightM)) >= -VirtualCCHelper.FloatEpsilon)
                {
                    float angle = 0;
                    // The slope direction is the vector from (P1M.x + WidthM - arcInSFrameDis, top
                    // + inArcOutYOffset) to (P1M.x + WidthM - _frameWidthM, top + outRightOffset),
                    // where top is P1M.y + HeightM.
                    Vector2 inArcOuterVector = (new Vector2(P1M.x + WidthM - _frameWidthM, P1M.y + HeightM + outRightOffset) -
                        new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset));
                    Vector2 xAxis = new Vector2(1.0f, 0);
                    // The angle to the x axis is converted to radians right after AngleBetween, so
                    // it is treated as degrees. The unconverted value is what gets stored on the
                    // bar.
                    angle = VirtualCCHelper.AngleBetween(xAxis, inArcOuterVector);

                    float angleInRadians = VirtualCCHelper.ConvertDegreesToRadians(angle);
                    // minPoint lies at height top + outRightOffset, shifted right of the inner
                    // frame edge by _mullionWidthM / sin(angle). For example, with a mullion width
                    // of 0.06 and an angle of 30°, the shift is 0.06 / 0.5 = 0.12.
                    Vector2 minPoint = new Vector2((float)(P1M.x + WidthM - _frameWidthM + _mullionWidthM / Math.Sin(angleInRadians)), P1M.y + HeightM + outRightOffset);
                    // tempMinPoint is one unit from minPoint along the slope direction, so
                    // together they define the sloped line.
                    Vector2 tempMinPoint = new Vector2((float)(minPoint.x + Math.Cos(angleInRadians)), (float)(minPoint.y + Math.Sin(angleInRadians)));

                    // Two points at y = 1 and y = 0 define a vertical line at x = startPoint.x +
                    // _mullionWidthM, one mullion width right of the bar's start.
                    Vector2 temP1 = new Vector2(startPoint.x + _mullionWidthM, 1);
                    Vector2 temP2 = new Vector2(startPoint.x + _mullionWidthM, 0);

                    // iMax, returned by GetIntersection for the sloped and vertical lines,
                    // replaces endPoint as the end of the bar.
                    Vector2 iMax = VirtualCCHelper.GetIntersection(minPoint, tempMinPoint, temP1, temP2);

                    // The sloped case passes the angle in degrees and TopslopeArea.FrameNormal so
                    // the bar carries its top slope.
                    bar = new Bar(BarPosition.Vertical, BarCutType.Cut90, startPoint, iMax, _mullionWidthM, angle, TopslopeArea.FrameNormal);

                }
                else
                {
                    // Below the threshold, the bar keeps the rounded GrowGlass end point and gets
                    // no slope data.
                    bar = new Bar(BarPosition.Vertical, BarCutType.Cut90, startPoint, endPoint, _mullionWidthM);
                }
                // Vertical bars go into VBarListCASRight and the combined HVBarListCASRight.
                VBarListCASRight.Add(bar);
                HVBarListCASRight.Add(bar);

                // Vertical links are also two-way, through DownList and UpList. bottomBar on the
                // outer side and inRightTopBar on the inner side are not linked.
                if (outerBarTemp != bottomBar)
                {
                    bar.DownList.Add(outerBarTemp);
                    outerBarTemp.UpList.Add(bar);
                }
                if (innerBarTemp != inRightTopBar)
                {
                    bar.UpList.Add(innerBarTemp);
                    innerBarTemp.DownList.Add(bar);
                }
            }
            // Ownership is set only when a bar was created; in the early-return case the method
            // has already left.
            if (bar != null)
            {
                bar.OwnFrame = this;
                bar.OwnElement = bar;
            }
            // This list always holds exactly two entries, outer then inner, and unlike the infill
            // methods it does not filter out nulls.
            List<CCBase> bars = new List<CCBase>();
            bars.Add(outerBarTemp);
            bars.Add(innerBarTemp);

            return new BarStruct(bar, bars);
        }
        /// <summary>
        /// Adds a Glass to the right part. Unlike the leaf methods, it shortens the glass under the
        /// sloped top the same way AddBarRight shortens a vertical bar.
        /// </summary>
        public CCBaseStruct AddGlassRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            Glass glass = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);

            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            // Uses the same threshold as the vertical-bar case: the glass is treated as touching
            // the slope when its rounded top reaches the lower of HeightM and HeightM +
            // inArcOutYOffset.
            if ((endPoint.y - P1M.y - Math.Min(HeightM + inArcOutYOffset, HeightM)) >= -VirtualCCHelper.FloatEpsilon)
            {
                float angle = 0;

                // The slope angle, minPoint and tempMinPoint are derived exactly as in
                // AddBarRight, so the glass and any bar under the slope share one top line.
                Vector2 inArcOuterVector = (new Vector2(P1M.x + WidthM - _frameWidthM, P1M.y + HeightM + outRightOffset) -
                    new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset));
                Vector2 xAxis = new Vector2(1.0f, 0);
                angle = VirtualCCHelper.AngleBetween(xAxis, inArcOuterVector);

                float angleInRadians = VirtualCCHelper.ConvertDegreesToRadians(angle);
                Vector2 minPoint = new Vector2((float)(P1M.x + WidthM - _frameWidthM + _mullionWidthM / Math.Sin(angleInRadians)), P1M.y + HeightM + outRightOffset);
                Vector2 tempMinPoint = new Vector2((float)(minPoint.x + Math.Cos(angleInRadians)), (float)(minPoint.y + Math.Sin(angleInRadians)));

                // Here the vertical cutting line is at the glass's own right edge, endPoint.x,
                // rather than one mullion width right of the start.
                Vector2 temP1 = new Vector2(endPoint.x, 1);
                Vector2 temP2 = new Vector2(endPoint.x, 0);

                Vector2 iMax = VirtualCCHelper.GetIntersection(minPoint, tempMinPoint, temP1, temP2);


                // The glass runs from startPoint to the intersection point and carries the angle
                // in degrees.
                glass = new Glass(startPoint, iMax, angle);
            }
            else
            {
                glass = new Glass(startPoint, endPoint);
            }


            // The two side neighbours are also checked for null before linking; bottom and top are
            // checked only against inRightTopBar and bottomBar.
            if (outLeftBarTemp != null && outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(glass);
            }
            if (outRightBarTemp != null && outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(glass);
            }
            // The bar found below records the glass in DownList, and the bar above records it in
            // UpList.
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(glass);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(glass);
            }
            // The glass is added to CCBaseListCASRight only after the neighbour links; the other
            // right-side methods add first.
            if (glass != null)
            {
                CCBaseListCASRight.Add(glass);
            }
            if (glass != null)
            {
                glass.OwnFrame = this;
                glass.OwnElement = glass;
            }
            // Returns the non-null bounding bars in the order left, right, bottom, top together
            // with the glass.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }
            return new CCBaseStruct(glass, bars);
        }
        /// <summary>
        /// Builds a GlassLeaf in the right part with the plain sequence: GrowGlass, RoundM on both
        /// corners, construction with _leafWidthM. No slope handling is applied.
        /// </summary>
        public CCBaseStruct AddGlassLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            GlassLeaf glassLeaf = new GlassLeaf(startPoint, endPoint, _leafWidthM);

            // Right-side elements are appended to CCBaseListCASRight before their neighbour links
            // are set.
            CCBaseListCASRight.Add(glassLeaf);
            // In the right part the unlinked frame bars are inRightBar on the left, rightBar on
            // the right, inRightTopBar below and bottomBar above. Any other neighbour records the
            // leaf in its facing list.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(glassLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(glassLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(glassLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(glassLeaf);
            }
            // Assigns this frame as the owner and the leaf as its own element.
            if (glassLeaf != null)
            {
                glassLeaf.OwnFrame = this;
                glassLeaf.OwnElement = glassLeaf;
            }

            // Collects the bars for the result, omitting nulls and keeping the left, right,
            // bottom, top order.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(glassLeaf, bars);
        }
        /// <summary>
        /// Builds a ScreenLeaf in the right part, with the same steps as AddGlassLeafRight.
        /// </summary>
        public CCBaseStruct AddScreenLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            ScreenLeaf screenLeaf = new ScreenLeaf(startPoint, endPoint, _leafWidthM);

            // Stored in the right-side list ahead of the neighbour registration.
            CCBaseListCASRight.Add(screenLeaf);
            // One-way links from the bounding bars to the screen leaf, skipping inRightBar,
            // rightBar, inRightTopBar and bottomBar.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(screenLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(screenLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(screenLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(screenLeaf);
            }
            if (screenLeaf != null)
            {
                screenLeaf.OwnFrame = this;
                screenLeaf.OwnElement = screenLeaf;
            }
            // Gathers the bounding bars returned alongside the screen leaf.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(screenLeaf, bars);
        }
        /// <summary>
        /// Builds a LeafInLeaf from the rounded GrowGlass rectangle and registers it with the
        /// right-side neighbours.
        /// </summary>
        public CCBaseStruct AddLeafInLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            LeafInLeaf leafInLeaf = new LeafInLeaf(startPoint, endPoint, _leafWidthM);

            // Unlike the other methods in this file, this one adds the element to CCBaseList and
            // sets neither OwnFrame nor OwnElement.
            CCBaseList.Add(leafInLeaf);
            // The neighbour checks are the right-side ones: inRightBar, rightBar, inRightTopBar
            // and bottomBar are skipped.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(leafInLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(leafInLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(leafInLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(leafInLeaf);
            }
            // The returned list follows the same null-skipping, fixed-order rule.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(leafInLeaf, bars);
        }
        /// <summary>
        /// Builds a FlyScreen in the right part. Its constructor takes only the two rounded
        /// corners, with no _leafWidthM.
        /// </summary>
        public CCBaseStruct AddFlyScreenRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            FlyScreen flyScreen = new FlyScreen(startPoint, endPoint);

            // Added to CCBaseListCASRight and then linked to the non-frame neighbours.
            CCBaseListCASRight.Add(flyScreen);
            // Each allowed neighbour stores the fly screen in the list facing it; the element
            // keeps no back references here.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(flyScreen);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(flyScreen);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(flyScreen);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(flyScreen);
            }
            // Owner and own-element references are set as for the leaves.
            if (flyScreen != null)
            {
                flyScreen.OwnFrame = this;
                flyScreen.OwnElement = flyScreen;
            }

            // The bars for the result are gathered in left, right, bottom, top order without
            // nulls.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(flyScreen, bars);
        }
        /// <summary>
        /// Builds a DoubleGlassLeaf in the right part using the shared GrowGlass, RoundM and
        /// _leafWidthM pattern.
        /// </summary>
        public CCBaseStruct AddDoubleGlassLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            DoubleGlassLeaf doubleGlassLeaf = new DoubleGlassLeaf(startPoint, endPoint, _leafWidthM);

            // Recorded in the right-side list first, then wired to its bounding bars.
            CCBaseListCASRight.Add(doubleGlassLeaf);
            // Same one-way registration in the facing lists, excluding the right part's four frame
            // bars.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(doubleGlassLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(doubleGlassLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(doubleGlassLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(doubleGlassLeaf);
            }
            // Sets this frame as owner and the leaf as its own element.
            if (doubleGlassLeaf != null)
            {
                doubleGlassLeaf.OwnFrame = this;
                doubleGlassLeaf.OwnElement = doubleGlassLeaf;
            }

            // Collects the non-null neighbours for the returned struct.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(doubleGlassLeaf, bars);
        }
        /// <summary>
        /// Builds a DoubleScreenLeaf in the right part, the right-side counterpart of
        /// AddDoubleScreenLeafLeft.
        /// </summary>
        public CCBaseStruct AddDoubleScreenLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            // The local named doubleGlassLeaf holds a DoubleScreenLeaf.
            DoubleScreenLeaf doubleGlassLeaf = new DoubleScreenLeaf(startPoint, endPoint, _leafWidthM);

            CCBaseListCASRight.Add(doubleGlassLeaf);
            // Links follow the right-side exclusions: inRightBar, rightBar, inRightTopBar and
            // bottomBar get no entry.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(doubleGlassLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(doubleGlassLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(doubleGlassLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(doubleGlassLeaf);
            }
            if (doubleGlassLeaf != null)
            {
                doubleGlassLeaf.OwnFrame = this;
                doubleGlassLeaf.OwnElement = doubleGlassLeaf;
            }

            // The returned bar list keeps the left, right, bottom, top order and leaves out null
            // slots.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(doubleGlassLeaf, bars);
        }
        /// <summary>
        /// Builds a GlassSash in the right part; only the target list and the excluded frame bars
        /// differ from AddGlassSashLeft.
        /// </summary>
        public CCBaseStruct AddGlassSashRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);
            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            GlassSash scr = new GlassSash(startPoint, endPoint, _leafWidthM);

            // The sash goes into CCBaseListCASRight before the neighbour lists are updated.
            CCBaseListCASRight.Add(scr);
            // The bounding bars record the sash unless each is the right part's matching frame
            // bar.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(scr);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(scr);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(scr);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(scr);
            }
            if (scr != null)
            {
                scr.OwnFrame = this;
                scr.OwnElement = scr;
            }
            // The bounding bars are returned with the sash, nulls omitted.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(scr, bars);
        }
        /// <summary>
        /// Builds a FoldLeaf in the right part with the same steps as AddFoldLeafLeft, but
        /// registers it on the right side.
        /// </summary>
        public CCBaseStruct AddFoldLeafRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);


            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            FoldLeaf foldLeaf = new FoldLeaf(startPoint, endPoint, _leafWidthM);

            // Appended to the right-side element list.
            CCBaseListCASRight.Add(foldLeaf);
            // Neighbour registration uses the right-side frame bars as exclusions.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(foldLeaf);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(foldLeaf);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(foldLeaf);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(foldLeaf);
            }
            if (foldLeaf != null)
            {
                foldLeaf.OwnFrame = this;
                foldLeaf.OwnElement = foldLeaf;
            }

            // Non-null bounding bars are collected in the fixed order for the result.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(foldLeaf, bars);
        }
        /// <summary>
        /// Builds a ScreenSash in the right part, the counterpart of AddScreenSashLeft.
        /// </summary>
        public CCBaseStruct AddScreenSashRight(Vector3 mousePosition)
        {
            Vector2 startPoint = Vector2.zero;
            Vector2 endPoint = Vector2.zero;
            Bar outLeftBarTemp = null, outRightBarTemp = null, bottomBarTemp = null, topBarTemp = null;
            GrowGlass(ref startPoint, ref endPoint, mousePosition, out outLeftBarTemp, out outRightBarTemp,
                              out bottomBarTemp, out topBarTemp);

            startPoint = VirtualCCHelper.RoundM(startPoint);
            endPoint = VirtualCCHelper.RoundM(endPoint);
            ScreenSash scr = new ScreenSash(startPoint, endPoint, _leafWidthM);

            // The screen sash joins CCBaseListCASRight before being linked to its neighbours.
            CCBaseListCASRight.Add(scr);
            // The left, right, bottom and top neighbours add the sash to RightList, LeftList,
            // DownList and UpList. Neighbours that are inRightBar, rightBar, inRightTopBar or
            // bottomBar are skipped.
            if (outLeftBarTemp != inRightBar)
            {
                outLeftBarTemp.RightList.Add(scr);
            }
            if (outRightBarTemp != rightBar)
            {
                outRightBarTemp.LeftList.Add(scr);
            }
            if (bottomBarTemp != inRightTopBar)
            {
                bottomBarTemp.DownList.Add(scr);
            }
            if (topBarTemp != bottomBar)
            {
                topBarTemp.UpList.Add(scr);
            }
            // Ownership points to this frame, and OwnElement points to the sash itself.
            if (scr != null)
            {
                scr.OwnFrame = this;
                scr.OwnElement = scr;
            }
            // Builds the bar list returned with the sash, in left, right, bottom, top order with
            // nulls skipped.
            List<CCBase> bars = new List<CCBase>();
            if (outLeftBarTemp != null)
            {
                bars.Add(outLeftBarTemp);
            }
            if (outRightBarTemp != null)
            {
                bars.Add(outRightBarTemp);
            }
            if (bottomBarTemp != null)
            {
                bars.Add(bottomBarTemp);
            }
            if (topBarTemp != null)
            {
                bars.Add(topBarTemp);
            }

            return new CCBaseStruct(scr, bars);
        }
    }
}
