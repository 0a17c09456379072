/*
 * Adds bars, glass panes and opening units to a frame whose top is a combined outer and inner arc,
 * treating it as a middle part under the inner arc plus a left part beside it. The five overrides
 * route a click by its x alone into the middle part (the inherited Frame behaviour), the left part
 * or the right part. Each Add method grows a rectangle around the click with GrowBar or GrowGlass,
 * rounds it with RoundM, and trims its top to the inner arc or the left slope when it reaches high
 * enough. The result goes into that part's own lists: HBarList, VBarList, HVBarList and CCBaseList
 * for the middle, and the CASLeft lists for the left. Each new piece is then linked into its
 * neighbours' side lists, skipping the part's boundary bars, owned by this frame and returned
 * together with the neighbours found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 外弧-内弧组合CAS分格
    /// </summary>
    public partial class FrameCAS : Frame
    {
        /// <summary>
        /// Chooses the part from the click's x only; y is not looked at here. Worked example with
        /// P1M.x 0, WidthM 3, arcInSFrameDis 0.8, _mullionWidthM 0.06, HalfMullionWidthM 0.03 and
        /// _frameWidthM 0.07: x from 0.89 to 2.11 goes to the middle, 0.1 to 0.77 to the left and
        /// 2.23 to 2.9 to the right. A click at 0.8, in the band between the left and middle
        /// ranges, matches none of them.
        /// </summary>
        public override CCBaseStruct AddDoubleGlassLeaf(Vector3 mousePosition)
        {
            // The middle range starts one and a half mullion widths inside each inner-arc end, so
            // clicks near either end of the inner arc are not taken as the middle.
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                // The middle part uses the inherited Frame behaviour unchanged.
                return base.AddDoubleGlassLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                // The left range runs from half a mullion inside the left frame profile to half a
                // mullion before the left inner-arc end.
                return AddDoubleGlassLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                // The right range mirrors the left one, measured in from the frame's right edge.
                return AddDoubleGlassLeafRight(mousePosition);
            }
            // A click over the frame profile, in the bands around the arc ends or outside the
            // frame gets null, so callers must handle a missing result.
            return null;
        }

        /// <summary>
        /// Same three-way routing by x as AddDoubleGlassLeaf, ending in the base, left or right
        /// double screen leaf method, or null outside all three ranges.
        /// </summary>
        public override CCBaseStruct AddDoubleScreenLeaf(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddDoubleScreenLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddDoubleScreenLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddDoubleScreenLeafRight(mousePosition);
            }
            return null;
        }

        /// <summary>
        /// Glass sashes use the same x ranges: middle to the base method, then the left and right
        /// variants, and null anywhere else.
        /// </summary>
        public override CCBaseStruct AddGlassSash(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddGlassSash(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddGlassSashLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddGlassSashRight(mousePosition);
            }      
            return null;
        }

        /// <summary>
        /// Fold leaves follow the same routing. A click in the gap bands around the arc ends adds
        /// nothing and returns null.
        /// </summary>
        public override CCBaseStruct AddFoldLeaf(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddFoldLeaf(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddFoldLeafLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddFoldLeafRight(mousePosition);
            }
            return null;
        }

        /// <summary>
        /// Screen sashes use the same x ranges as the other overrides, so all five agree on which
        /// part a given click belongs to.
        /// </summary>
        public override CCBaseStruct AddScreenSash(Vector3 mousePosition)
        {
            if (mousePosition.x >= P1M.x + arcInSFrameDis + _mullionWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - arcInSFrameDis - _mullionWidthM - HalfMullionWidthM)
            {
                return base.AddScreenSash(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + _frameWidthM + HalfMullionWidthM && mousePosition.x <= P1M.x + arcInSFrameDis - HalfMullionWidthM)
            {
                return AddScreenSashLeft(mousePosition);
            }
            else if (mousePosition.x >= P1M.x + WidthM - arcInSFrameDis + HalfMullionWidthM && mousePosition.x <= P1M.x + WidthM - _frameWidthM - HalfMullionWidthM)
            {
                return AddScreenSashRight(mousePosition);
            }
            return null;
        }

        /// <summary>
        /// 添加中心线框
        /// </summary>
        /// <param name="mousePosition">鼠标位置</param>
        /// <returns></returns>
        public BarStruct AddBarCenter(Vector3 mousePosition, BarPosition barType)
        {
            // Adds a horizontal or vertical bar to the middle part under the inner arc. GrowBar
            // supplies the end points and the two bars at the ends: left and right for a
            // horizontal bar, and below and above for a vertical one, which still come back in
            // leftBar and rightBar. For any other barType no bar is built, and the result holds a
            // null bar and two null neighbours.
            Bar currentBar = null;
            Bar leftBar = null;
            Bar rightBar = null;
            if (barType == BarPosition.Horizental)
            {
                // A horizontal bar clicked at or above the inner edge of the top profile is
                // refused, and the method returns null rather than a BarStruct.
                if (mousePosition.y >= P1M.y + HeightM - _frameWidthM)
                {
                    return null;
                }
                Vector2 stPoint = Vector2.zero;
                Vector2 enPoint = Vector2.zero;
                // GrowBar overwrites both zero points and fills in the bars the new one butts
                // against.
                GrowBar(ref stPoint, ref enPoint, out leftBar, out rightBar, LineBarType.Horizental, mousePosition);

                stPoint = VirtualCCHelper.RoundM(stPoint);
                enPoint = VirtualCCHelper.RoundM(enPoint);

                currentBar = new Bar(BarPosition.Horizental, BarCutType.Cut90, stPoint, enPoint, _mullionWidthM);
                // Horizontal bars are stored twice, in the middle part's horizontal list and in
                // its combined list.
                HBarList.Add(currentBar);
                HVBarList.Add(currentBar);

                // Reference test: the frame's own left bar does not get a link to the new bar, but
                // any inner bar is linked both ways.
                if (leftBar != this.leftBar)
                {
                    currentBar.LeftList.Add(leftBar);
                    leftBar.RightList.Add(currentBar);
                }

                // The same rule applies on the right: the frame's right bar stays unlinked, and an
                // inner bar gets a two-way link.
                if (rightBar != this.rightBar)
                {
                    currentBar.RightList.Add(rightBar);

                    rightBar.LeftList.Add(currentBar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                Vector2 stPoint = Vector2.zero;
                Vector2 enPoint = Vector2.zero;
                // For a vertical bar, GrowBar returns the bar below in leftBar and the bar above
                // in rightBar, as the Down and Up links further down show.
                GrowBar(ref stPoint, ref enPoint, out leftBar, out rightBar, LineBarType.Vertical, mousePosition);

                stPoint = VirtualCCHelper.RoundM(stPoint);
                enPoint = VirtualCCHelper.RoundM(enPoint);

                #region 针对呼吸弧边斜截面的处理

                // The test below adds one mullion width to the rounded end and compares it with
                // the inner arc's end height P1M.y + HeightM + inArcOutYOffset. Example: with
                // P1M.y 0, HeightM 2, inArcOutYOffset 0.1 and mullion 0.06, an end at 2.04 gives
                // 2.10 - 2.10 = 0, so the bar gets a top cut to the arc.
                ArcBar tempInArcBar = this.arcInBar;
                if (enPoint.y + _mullionWidthM - (P1M.y + HeightM + inArcOutYOffset) >= -VirtualCCHelper.FloatEpsilon)
                {
                    // Two vertical lines along the bar's left and right edges, running from the
                    // click height up to y 100, are cut against the inner arc's circle. Its centre
                    // is ArcCenterPt offset by CenterPtM, and LineInterCircle is given the squared
                    // InRadius.
                    Vector2 start2 = new Vector2(mousePosition.x - _mullionWidthM * 0.5f, mousePosition.y);
                    Vector2 end2 = new Vector2(mousePosition.x - _mullionWidthM * 0.5f, 100);
                    Vector2 ArcInCenterS = tempInArcBar.ArcCenterPt + tempInArcBar.CenterPtM;

                    Vector2 pt1 = Vector2.zero;
                    Vector2 pt2 = Vector2.zero;
                    bool b2 = VirtualCCHelper.LineInterCircle(start2, end2, ArcInCenterS, tempInArcBar.InRadius * tempInArcBar.InRadius, ref pt1, ref pt2);

                    Vector2 ptLeft = Vector2.zero;
                    Vector2 ptRight = Vector2.zero;

                    Vector2 start1 = new Vector2(mousePosition.x + _mullionWidthM * 0.5f, mousePosition.y);
                    Vector2 end1 = new Vector2(mousePosition.x + _mullionWidthM * 0.5f, 100);
                    bool b1 = VirtualCCHelper.LineInterCircle(start1, end1, ArcInCenterS, tempInArcBar.InRadius * tempInArcBar.InRadius, ref ptLeft, ref ptRight);

                    // The direction from the left edge's circle point to the right edge's circle
                    // point is the slope of the bar's top. AngleBetween measures it against the x
                    // axis.
                    Vector2 tempSubVector2 = ptRight - pt2;
                    Vector2 tempVector2X = new Vector2(1, 0);
                    float xAtlineAngle = VirtualCCHelper.AngleBetween(tempVector2X, tempSubVector2);
                    // The bar now ends at the right edge's point on the circle instead of
                    // GrowBar's end, and that point is rounded like the others.
                    enPoint = ptRight;
                    enPoint = VirtualCCHelper.RoundM(enPoint);
                    // A bar cut to the arc carries the slope angle and TopslopeArea.FrameNormal.
                    // Bars that stay below the arc use the plain constructor and keep a flat top.
                    currentBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, stPoint, enPoint, _mullionWidthM, xAtlineAngle, TopslopeArea.FrameNormal);
                }
                else
                {
                    currentBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, stPoint, enPoint, _mullionWidthM);
                }
                #endregion

                VBarList.Add(currentBar);
                HVBarList.Add(currentBar);

                // Links to the bar below and the bar above are made both ways, except with the
                // frame's bottomBar and topBar.
                if (leftBar != this.bottomBar)
                {
                    currentBar.DownList.Add(leftBar);

                    leftBar.UpList.Add(currentBar);
                }

                if (rightBar != this.topBar)
                {
                    currentBar.UpList.Add(rightBar);

                    rightBar.DownList.Add(currentBar);
                }
            }
            // Ownership is set only when a bar was built; OwnElement refers to the bar itself.
            if (currentBar != null)
            {
                currentBar.OwnFrame = this;
                currentBar.OwnElement = currentBar;
            }

            // Both neighbours are added without checks, including frame boundary bars that were
            // left unlinked above.
            List<Interface.CCBase> neibourCCBaseList = new List<Interface.CCBase>();
            neibourCCBaseList.Add(leftBar);
            neibourCCBaseList.Add(rightBar);
            return new BarStruct(currentBar, neibourCCBaseList);

        }
        /// <summary>
        /// 加入玻璃
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddGlassCenter(Vector3 mousePosition)
        {
            // Adds a glass pane to the middle part. GrowGlass finds the free rectangle around the
            // click and the bar on each of its four sides. A pane that reaches near the top
            // becomes a polygon whose top follows a circle one mullion width inside the inner arc;
            // lower panes stay rectangles. Neighbours other than the frame's own bars get the pane
            // in the side list facing it, and this method gives the pane no list of them.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject = null;
            Bar rightObject = null;
            Bar topObject = null;
            Bar bottomObject = null;
            Glass glass = null;
            this.GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            #region 针对呼吸弧边斜截面的处理

            // The pane counts as reaching the arc when its top is within two frame widths of P1M.y
            // + HeightM. Example: P1M.y 0, HeightM 2 and _frameWidthM 0.07 give a threshold of
            // 1.86, so a top at 1.9 takes the polygon branch and a top at 1.5 does not.
            if (enPoint.y - P1M.y + _frameWidthM * 2 - HeightM >= -VirtualCCHelper.FloatEpsilon)
            {
                List<Vector2> pointList = new List<Vector2>();
                // p1 and p2 are the inner arc's ends on the line P2M.y + inArcOutYOffset, and p3
                // is its apex at mid width. GetArcCenterPt returns the centre of the circle
                // through all three.
                Vector2 p1 = new Vector2(P1M.x + arcInSFrameDis, P2M.y + inArcOutYOffset);
                Vector2 p2 = new Vector2(P2M.x - arcInSFrameDis, P2M.y + inArcOutYOffset);
                Vector2 p3 = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - arcInSDisM);
                // The polygon's outer corners come from the inner arc bar's own inner end points,
                // not from p1 and p2.
                Vector2 arcPointOne = arcInBar.LeftInPt;
                Vector2 arcPointTwo = arcInBar.RightInPt;
                Vector2 arcPointThree = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y + _arcHeightM - arcInSDisM - _mullionWidthM);//加半个压线宽度，向上增加的高度
                Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(p1, p3, p2);
                // Shrinking the radius by one mullion width keeps the pane's curved top that far
                // inside the arc, level with the lowered apex arcPointThree.
                float arcRadius = Vector2.Distance(arcCenterPt, p3) - _mullionWidthM;
                List<float> xList = new List<float>();
                xList.Add(arcPointOne.x);
                // Candidate x values are the arc's two inner end points plus both edges' x of
                // every vertical bar in the middle part.
                VBarList.ForEach(x => { xList.Add(x.P1M.x); xList.Add(x.P2M.x); });
                xList.Add(arcPointTwo.x);
                // After sorting, leftX is the last value at or left of the glass's left edge and
                // rightX is the first at or right of its right edge, within the float tolerance.
                // With no bar beside the glass, they are the arc points themselves.
                xList = xList.OrderBy(x => { return x; }).ToList();
                // Example: xList 0.8, 1.4, 1.46, 2.2 has arc ends 0.8 and 2.2 and one bar from 1.4
                // to 1.46. A pane from x 1.46 to 2.1 gets leftX 1.46, equal within tolerance, and
                // rightX 2.2.
                float leftX = xList.FindLast(delegate(float x)
                {
                    return VirtualCCHelper.FloatEqual(x, stPoint.x) || x < stPoint.x;
                });
                float rightX = xList.Find(delegate(float x)
                {
                    return VirtualCCHelper.FloatEqual(x, enPoint.x) || x > enPoint.x;
                });

                VBarList.ForEach(x => { xList.Add(x.P1M.x); });

                // Vertical lines from y -100 to 100 at leftX and rightX are cut against the shrunk
                // circle. This gives the heights of the curved top at those two x positions.
                Vector2 p11 = new Vector2(leftX, -100);
                Vector2 p12 = new Vector2(leftX, 100);
                Vector2 p21 = new Vector2(rightX, -100);
                Vector2 p22 = new Vector2(rightX, 100);

                // ptLeft and ptRight start as the arc's inner end points. They are then passed by
                // ref as the second intersection result, which LineInterCircle may overwrite.
                Vector2 ptLeft = arcPointOne;
                Vector2 ptRight = arcPointTwo;

                Vector2 tempLeftPt = Vector2.zero;
                Vector2 tempRightPt = Vector2.zero;
                bool b1 = VirtualCCHelper.LineInterCircle(p11, p12, arcCenterPt, arcRadius * arcRadius, ref tempLeftPt, ref ptLeft);
                bool b2 = VirtualCCHelper.LineInterCircle(p21, p22, arcCenterPt, arcRadius * arcRadius, ref tempRightPt, ref ptRight);
                
                // GetGlassPartList fills pointList from the arc ends, the lowered apex, the two
                // cut points and the pane's bottom y. The polygon glass is built from that list.
                GetGlassPartList(ref pointList, arcPointOne, arcPointThree, arcPointTwo, ptLeft, ptRight,
                    stPoint.y);
                glass = new Glass(pointList);
            }
            else
            {
                // Below the threshold, the pane is the plain rounded rectangle from GrowGlass.
                glass = new Glass(stPoint, enPoint);
            }
            #endregion

            // The left and right neighbours are null-checked before linking, and the frame's left
            // and right bars are skipped.
            if (leftObject != null && leftObject != this.leftBar)
            {
                leftObject.RightList.Add(glass);
            }

            if (rightObject != null && rightObject != this.rightBar)
            {
                rightObject.LeftList.Add(glass);
            }

            // Top and bottom neighbours get the pane unless they are the frame's topBar or
            // bottomBar.
            if (topObject != this.topBar)
            {
                topObject.DownList.Add(glass);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(glass);
            }

            // The pane joins the middle part's CCBaseList, and both ownership fields are set to
            // this frame and to the pane.
            if (glass != null)
            {
                this.CCBaseList.Add(glass);
            }
            if (glass != null)
            {
                glass.OwnFrame = this;
                glass.OwnElement = glass;
            }

            // Only non-null neighbours are returned, including frame bars that were not linked.
            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(glass, retNeibourObjectList);
        }

        /// <summary>
        /// 添加竖直组角
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public BarStruct AddBarLeft(Vector3 mousePosition, BarPosition barType)
        {
            // Adds a horizontal or vertical bar to the left part, bounded by the frame's leftBar
            // and bottomBar and by inLeftBar on the right and inLeftTopBar on top. It follows
            // AddBarCenter, but it stores bars in the CASLeft lists and treats those inner bars as
            // boundaries. A tall vertical bar is cut against a straight slope rather than the arc.
            Bar currentBar = null;
            Bar leftBar = null;
            Bar rightBar = null;
            if (barType == BarPosition.Horizental)
            {
                // Same refusal as in the middle part: a horizontal bar at or above the inner edge
                // of the top profile returns null.
                if (mousePosition.y >= P1M.y + HeightM - _frameWidthM)
                {
                    return null;
                }
                Vector2 stPoint = Vector2.zero;
                Vector2 enPoint = Vector2.zero;
                GrowBar(ref stPoint, ref enPoint, out leftBar, out rightBar, LineBarType.Horizental, mousePosition);

                stPoint = VirtualCCHelper.RoundM(stPoint);
                enPoint = VirtualCCHelper.RoundM(enPoint);

                currentBar = new Bar(BarPosition.Horizental, BarCutType.Cut90, stPoint, enPoint, _mullionWidthM);
                // Left-part bars go into the CASLeft lists and are kept apart from the middle
                // part's lists.
                HBarListCASLeft.Add(currentBar);
                HVBarListCASLeft.Add(currentBar);

                if (leftBar != this.leftBar)
                {
                    currentBar.LeftList.Add(leftBar);
                    leftBar.RightList.Add(currentBar);
                }

                // inLeftBar is the left part's right boundary, so it gets no link to the new bar.
                if (rightBar != this.inLeftBar)
                {
                    currentBar.RightList.Add(rightBar);

                    rightBar.LeftList.Add(currentBar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                Vector2 stPoint = Vector2.zero;
                Vector2 enPoint = Vector2.zero;
                GrowBar(ref stPoint, ref enPoint, out leftBar, out rightBar, LineBarType.Vertical, mousePosition);

                stPoint = VirtualCCHelper.RoundM(stPoint);
                enPoint = VirtualCCHelper.RoundM(enPoint);

                #region 针对呼吸弧边左侧斜截面的处理

                // Mathf.Min picks the lower of the frame top and the inner arc's end height.
                // Example: with P1M.y 0, HeightM 2 and inArcOutYOffset -0.1, the threshold is 1.9,
                // so an end at 1.9 or above gets a sloped top; with a positive offset the
                // threshold stays at 2.
                if (enPoint.y - P1M.y - Mathf.Min(HeightM + inArcOutYOffset, HeightM) >= -VirtualCCHelper.FloatEpsilon)
                {
                    float xAtlineAngle = 0;
                    // The slope runs from the frame's inner left edge at height top +
                    // outLeftOffset to the inner arc's left end at top + inArcOutYOffset. Its
                    // angle to the x axis comes back in degrees and is converted to radians for
                    // Math.Sin and Math.Cos.
                    Vector2 tempSubVector2 = new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset) - new Vector2(P1M.x + _frameWidthM, P1M.y + HeightM + outLeftOffset);
                    Vector2 tempVector2X = new Vector2(1, 0);
                    xAtlineAngle = VirtualCCHelper.AngleBetween(tempVector2X, tempSubVector2);
                    float angleInRadians = VirtualCCHelper.ConvertDegreesToRadians(xAtlineAngle);
                    // Moving the slope's start right by _mullionWidthM / sin(angle) gives a
                    // parallel line one mullion width away, measured at right angles to the slope,
                    // because a horizontal shift d moves a line at angle a by d times sin a.
                    // Example: at 30 degrees sin is 0.5, so a 0.06 mullion shifts the start by
                    // 0.12.
                    Vector2 start2 = new Vector2((float)(P1M.x + _frameWidthM + _mullionWidthM / (Math.Sin(angleInRadians))), P1M.y + HeightM + outLeftOffset);
                    // end2 lies one unit along the slope from start2, so the two points set the
                    // offset line's direction.
                    Vector2 end2 = new Vector2((float)(start2.x + Math.Cos(angleInRadians)), (float)(start2.y + Math.Sin(angleInRadians)));

                    // A vertical line at the bar's right edge, stPoint.x plus one mullion width,
                    // is given by two points at y 1 and 0. Its intersection with the offset slope
                    // is the bar's sloped end point.
                    Vector2 start3 = new Vector2(stPoint.x + _mullionWidthM, 1f);
                    Vector2 end3 = new Vector2(stPoint.x + _mullionWidthM, 0f);
                    Vector2 point = VirtualCCHelper.GetIntersection(start2, end2, start3, end3);

                    // The intersection replaces enPoint as the bar's end, and the bar keeps the
                    // slope angle and TopslopeArea.FrameNormal.
                    currentBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, stPoint, point, _mullionWidthM, xAtlineAngle, TopslopeArea.FrameNormal);
                }
                else
                {
                    currentBar = new Bar(BarPosition.Vertical, BarCutType.Cut90, stPoint, enPoint, _mullionWidthM);
                }

                #endregion

                // Vertical left-part bars go into both the vertical and the combined CASLeft
                // lists.
                VBarListCASLeft.Add(currentBar);
                HVBarListCASLeft.Add(currentBar);

                // Below and above links are made both ways, skipping bottomBar and inLeftTopBar,
                // which are the left part's bottom and top boundaries.
                if (leftBar != this.bottomBar)
                {
                    currentBar.DownList.Add(leftBar);

                    leftBar.UpList.Add(currentBar);
                }

                if (rightBar != this.inLeftTopBar)
                {
                    currentBar.UpList.Add(rightBar);

                    rightBar.DownList.Add(currentBar);
                }
            }
            if (currentBar != null)
            {
                currentBar.OwnFrame = this;
                currentBar.OwnElement = currentBar;
            }

            // Both neighbours are returned without a null check, as in AddBarCenter.
            List<Interface.CCBase> neibourCCBaseList = new List<Interface.CCBase>();
            neibourCCBaseList.Add(leftBar);
            neibourCCBaseList.Add(rightBar);
            return new BarStruct(currentBar, neibourCCBaseList);
        }
        /// <summary>
        /// 添加玻璃
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddGlassLeft(Vector3 mousePosition)
        {
            // Adds a glass pane to the left part. The GrowGlass rectangle is kept unless its top
            // passes the same height test as AddBarLeft. In that case the top is cut against the
            // same offset slope at the pane's right x, and the pane records the slope angle.
            // Linking and the returned list follow AddGlassCenter, with inLeftBar and inLeftTopBar
            // as the right and top boundaries.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject = null;
            Bar rightObject = null;
            Bar topObject = null;
            Bar bottomObject = null;
            Glass glass = null;
            this.GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            // This uses the same threshold formula as vertical bars in AddBarLeft, so panes and
            // bars switch to a sloped top at the same height.
            if (enPoint.y - P1M.y - Mathf.Min(HeightM + inArcOutYOffset, HeightM) >= -VirtualCCHelper.FloatEpsilon)
            {
                float xAtlineAngle = 0;
                Vector2 tempSubVector2 = new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset) - new Vector2(P1M.x + _frameWidthM, P1M.y + HeightM + outLeftOffset);
                Vector2 tempVector2X = new Vector2(1, 0);
                xAtlineAngle = VirtualCCHelper.AngleBetween(tempVector2X, tempSubVector2);
                float angleInRadians = VirtualCCHelper.ConvertDegreesToRadians(xAtlineAngle);
                // The pane's top uses the same offset line as a sloped bar, one mullion width from
                // the slope line.
                Vector2 start2 = new Vector2((float)(P1M.x + _frameWidthM + _mullionWidthM / (Math.Sin(angleInRadians))), P1M.y + HeightM + outLeftOffset);
                Vector2 end2 = new Vector2((float)(start2.x + Math.Cos(angleInRadians)), (float)(start2.y + Math.Sin(angleInRadians)));

                // The cut is taken at enPoint.x, the pane's right edge, which becomes the x of its
                // new end point.
                Vector2 start3 = new Vector2(enPoint.x, 1f);
                Vector2 end3 = new Vector2(enPoint.x, 0f);
                Vector2 point = VirtualCCHelper.GetIntersection(start2, end2, start3, end3);

                glass = new Glass(stPoint, point, xAtlineAngle);
            }
            else
            {
                glass = new Glass(stPoint, enPoint);
            }

            // Side neighbours are null-checked first; inLeftBar, the right boundary, is skipped in
            // the same way as the frame's left bar.
            if (leftObject != null && leftObject != this.leftBar)
            {
                leftObject.RightList.Add(glass);
            }

            if (rightObject != null && rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(glass);
            }

            // Top and bottom links skip inLeftTopBar and bottomBar.
            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(glass);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(glass);
            }

            // The pane is stored in CCBaseListCASLeft and owned by this frame.
            if (glass != null)
            {
                this.CCBaseListCASLeft.Add(glass);
            }
            if (glass != null)
            {
                glass.OwnFrame = this;
                glass.OwnElement = glass;
            }

            // Only non-null neighbours are returned, boundary bars included.
            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(glass, retNeibourObjectList);
        }

        /// <summary>
        /// 加入铝、玻璃翻扇
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddGlassLeafLeft(Vector3 mousePosition)
        {
            // Adds a glass opening leaf to the left part. Unlike AddGlassLeft, the leaf keeps the
            // full rounded GrowGlass rectangle with no slope trimming, and it is built with
            // _leafWidthM. It is stored in CCBaseListCASLeft before any linking. The returned list
            // holds only the non-null neighbours.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject;
            Bar rightObject;
            Bar topObject;
            Bar bottomObject;
            GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            GlassLeaf glassLeaf = new GlassLeaf(stPoint, enPoint, _leafWidthM);
            this.CCBaseListCASLeft.Add(glassLeaf);

            // Each link is one-way: the neighbour gets the leaf in its facing side list, but the
            // leaf is not given the neighbour here.
            if (leftObject != this.leftBar)
            {
                leftObject.RightList.Add(glassLeaf);
            }

            if (rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(glassLeaf);
            }

            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(glassLeaf);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(glassLeaf);
            }

            // The leaf's OwnFrame is this frame, and its OwnElement is the leaf itself.
            if (glassLeaf != null)
            {
                glassLeaf.OwnFrame = this;
                glassLeaf.OwnElement = glassLeaf;
            }

            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(glassLeaf, retNeibourObjectList);
        }

        /// <summary>
        /// 加入铝、窗纱翻扇
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddScreenLeafLeft(Vector3 mousePosition)
        {
            // Same steps as AddGlassLeafLeft, but with a ScreenLeaf: the full GrowGlass rectangle
            // and _leafWidthM, stored in CCBaseListCASLeft, linked to non-boundary neighbours and
            // returned with the non-null ones.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject;
            Bar rightObject;
            Bar topObject;
            Bar bottomObject;
            GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            ScreenLeaf screenLeaf = new ScreenLeaf(stPoint, enPoint, _leafWidthM);
            this.CCBaseListCASLeft.Add(screenLeaf);
            
            // The left part's boundary bars stay unlinked: leftBar, bottomBar, inLeftBar and
            // inLeftTopBar.
            if (leftObject != this.leftBar)
            {
                leftObject.RightList.Add(screenLeaf);
            }

            if (rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(screenLeaf);
            }

            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(screenLeaf);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(screenLeaf);
            }

            if (screenLeaf != null)
            {
                screenLeaf.OwnFrame = this;
                screenLeaf.OwnElement = screenLeaf;
            }

            // Neighbours go into the returned list whether or not they were linked above, as long
            // as they are not null.
            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(screenLeaf, retNeibourObjectList);
        }

        /// <summary>
        /// 加入铝包铝内开翻扇
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddLeafInLeafLeft(Vector3 mousePosition)
        {
            // Adds an inner-opening leaf to the left part using the same rectangle, width, storage
            // and linking rules as the other left-part leaves, with no slope trimming of its top.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject;
            Bar rightObject;
            Bar topObject;
            Bar bottomObject;
            GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            LeafInLeaf leafInLeaf = new LeafInLeaf(stPoint, enPoint, _leafWidthM);
            this.CCBaseListCASLeft.Add(leafInLeaf);

            // A neighbour is linked only if it is an inner bar, not the left part's boundary on
            // that side.
            if (leftObject != this.leftBar)
            {
                leftObject.RightList.Add(leafInLeaf);
            }

            if (rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(leafInLeaf);
            }

            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(leafInLeaf);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(leafInLeaf);
            }

            if (leafInLeaf != null)
            {
                leafInLeaf.OwnFrame = this;
                leafInLeaf.OwnElement = leafInLeaf;
            }

            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(leafInLeaf, retNeibourObjectList);
        }

        /// <summary>
        /// 添加平开纱扇
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddFlyScreenLeft(Vector3 mousePosition)
        {
            // Adds a FlyScreen to the left part over the GrowGlass rectangle. Unlike the leaf
            // methods, its constructor is given no width.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject;
            Bar rightObject;
            Bar topObject;
            Bar bottomObject;
            GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject, out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            FlyScreen flyScreen = new FlyScreen(stPoint, enPoint);
            this.CCBaseListCASLeft.Add(flyScreen);
            
            // Linking skips the same four boundary bars as the left-part leaves.
            if (leftObject != this.leftBar)
            {
                leftObject.RightList.Add(flyScreen);
            }

            if (rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(flyScreen);
            }

            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(flyScreen);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(flyScreen);
            }

            if (flyScreen != null)
            {
                flyScreen.OwnFrame = this;
                flyScreen.OwnElement = flyScreen;
            }


            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            return new CCBaseStruct(flyScreen, retNeibourObjectList);
        }

        /// <summary>
        /// 加入铝、窗纱与玻璃翻扇组合
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public CCBaseStruct AddDoubleGlassLeafLeft(Vector3 mousePosition)
        {
            // Handles AddDoubleGlassLeaf clicks in the left range. It builds a DoubleGlassLeaf
            // over the full GrowGlass rectangle with _leafWidthM and no slope trimming. The leaf
            // is stored in CCBaseListCASLeft and linked like the other left-part leaves.
            Vector2 stPoint = Vector2.zero;
            Vector2 enPoint = Vector2.zero;
            Bar leftObject;
            Bar rightObject;
            Bar topObject;
            Bar bottomObject;
            GrowGlass(ref stPoint, ref enPoint, mousePosition, out leftObject, out rightObject,
                out topObject, out bottomObject);

            stPoint = VirtualCCHelper.RoundM(stPoint);
            enPoint = VirtualCCHelper.RoundM(enPoint);

            DoubleGlassLeaf doubleGlassLeaf = new DoubleGlassLeaf(stPoint, enPoint, _leafWidthM);
            this.CCBaseListCASLeft.Add(doubleGlassLeaf);

            // Inner neighbours get the leaf in their facing side list, and the four boundary bars
            // of the left part are skipped.
            if (leftObject != this.leftBar)
            {
                leftObject.RightList.Add(doubleGlassLeaf);
            }

            if (rightObject != this.inLeftBar)
            {
                rightObject.LeftList.Add(doubleGlassLeaf);
            }

            if (topObject != this.inLeftTopBar)
            {
                topObject.DownList.Add(doubleGlassLeaf);
            }

            if (bottomObject != this.bottomBar)
            {
                bottomObject.UpList.Add(doubleGlassLeaf);
            }

            if (doubleGlassLeaf != null)
            {
                doubleGlassLeaf.OwnFrame = this;
                doubleGlassLeaf.OwnElement = doubleGlassLeaf;
            }

            List<Interface.CCBase> retNeibourObjectList = new List<Interface.CCBase>();
            if (leftObject != null)
            {
                retNeibourObjectList.Add(leftObject);
            }
            if (rightObject != null)
            {
                retNeibourObjectList.Add(rightObject);
            }
            if (topObject != null)
            {
                retNeibourObjectList.Add(topObject);
            }
            if (bottomObject != null)
            {
                retNeibourObjectList.Add(bottomObject);
            }
            // Non-null neighbours, frame bars included, are returned with the leaf.
            return new CCBaseStruct(doubleGlassLeaf, retNeibourObjectList);
        }
    }

    
}
