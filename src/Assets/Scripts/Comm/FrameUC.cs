/*
 * Builds and maintains a rectangular frame whose four corners can each be cut out as a rectangle,
 * cut off by a bevel, or closed by an outward arc, and lets mullions and glass panes be placed
 * inside it. CalFrame builds each corner's own bars first and then the four frame bars, whose
 * inner ends are read back from those corner bars. ReCal repeats this after P1M and P2M change,
 * then moves or rescales the mullions and child elements using the previous-size values the base
 * class keeps. CheckIn, AddBar and AddGlass handle placement: a touch is tested against an outline
 * traced through the four corners, and a new mullion is stretched from the mouse until it meets
 * the nearest frame bar, corner bar or crossing mullion.
 */
using System.Collections.Generic;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Frame that owns four UnfilledCorner objects and sends every frame-bar computation through
    /// them. Base-class state it uses includes P1M (lower-left), P2M (upper-right), their Pre
    /// copies, WidthM and HeightM with their Pre copies, _frameWidthM, _mullionWidthM, the frame
    /// bars leftBar, topBar, rightBar and bottomBar, FrameBarList, and the child lists VBarList,
    /// HBarList, HVBarList and CCBaseList.
    /// </summary>
    public class FrameUC : Frame
    {
        /// <summary>
        /// One corner per frame corner: uCorner0 is LeftDown at P1M, uCorner1 LeftUp, uCorner2
        /// RightDown and uCorner3 RightUp at P2M. The index order is not the order around the
        /// frame; CalFrameBar, ReCalFrameBar and CheckIn walk them as 0, 1, 3, 2, which goes up the
        /// left side, across the top, down the right side and back along the bottom.
        /// </summary>
        public UnfilledCorner uCorner0, uCorner1, uCorner2, uCorner3;

        /// <summary>
        /// Holds the same four corner objects in index order 0 to 3. It is filled once in the
        /// constructor, so if a uCorner field were later pointed at a different object, this list
        /// would still hold the earlier one.
        /// </summary>
        public List<UnfilledCorner> uCornerList;

        /// <summary>
        /// The base constructor runs first, so P1M and P2M are already set when GetAttachPt reads
        /// them for the corner positions below.
        /// </summary>
        public FrameUC(FrameParameter frameParameter, BarJoinType _barJoinType) : base(frameParameter, _barJoinType)
        {
            TypeName = "FrameUC";

            // The first three corners use the two-argument constructor, so their shape type and
            // sizes come from UnfilledCorner's defaults; among the four, only uCorner3 is given a
            // type (Rectangle) and size values explicitly.
            uCorner0 = new UnfilledCorner(UnfilledCornerAttachPos.LeftDown, GetAttachPt(UnfilledCornerAttachPos.LeftDown));
            uCorner1 = new UnfilledCorner(UnfilledCornerAttachPos.LeftUp, GetAttachPt(UnfilledCornerAttachPos.LeftUp));
            uCorner2 = new UnfilledCorner(UnfilledCornerAttachPos.RightDown, GetAttachPt(UnfilledCornerAttachPos.RightDown));
            uCorner3 = new UnfilledCorner(UnfilledCornerAttachPos.RightUp, GetAttachPt(UnfilledCornerAttachPos.RightUp), UnfilledCornerType.Rectangle, 0.4f, 0.4f, 0f);
            // Writes each corner's Pos again from P1M and P2M; this is the same step ReCal uses to
            // keep the corners in step with the frame after a resize.
            RefreshCorner();
            uCornerList = new List<UnfilledCorner>
            {
                uCorner0, uCorner1, uCorner2, uCorner3
            };
        }

        /// <summary>
        /// Builds the frame geometry from scratch. Corner bars are built before the frame bars
        /// because CalFrameBar reads the bevel bar vertices and arc inner points that CalFrameUC
        /// creates; for a BevelEdge or OutArc corner those objects would not exist yet if the order
        /// were reversed. Each call creates four new frame bars and appends them to FrameBarList,
        /// while ReCal later updates those same frame-bar objects in place and never creates them,
        /// so ReCal depends on this method having run.
        /// </summary>
        public override void CalFrame()
        {
            // Maps the join style to a cut type: Straight45 gives Cut45, StraightH and None both
            // give Cut90, and any other join value keeps the Cut45 default set here. The result is
            // handed to CalFrameUC and CalFrameBar.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.None)
            {
                barCutType = BarCutType.Cut90;
            }

            // Each corner's bars are built from that corner's own Pos, shape and sizes plus
            // _frameWidthM, so the order among these four calls does not change the result.
            CalFrameUC(uCorner0, barCutType);
            CalFrameUC(uCorner1, barCutType);
            CalFrameUC(uCorner2, barCutType);
            CalFrameUC(uCorner3, barCutType);

            // The frame bars follow the walk LeftDown to LeftUp (left bar), LeftUp to RightUp (top
            // bar), RightUp to RightDown (right bar), RightDown to LeftDown (bottom bar). In every
            // pair the first corner supplies its right-side end (RightPtOffsetM) and the second
            // its left-side end (LeftPtOffsetM), so each corner's LeftPt side faces the bar before
            // it in the walk and its RightPt side the bar after it.
            CalFrameBar(uCorner0, uCorner1, barCutType);
            CalFrameBar(uCorner1, uCorner3, barCutType);
            CalFrameBar(uCorner3, uCorner2, barCutType);
            CalFrameBar(uCorner2, uCorner0, barCutType);
            // The horizontal label spans the bottom edge, from P1M to the lower-right point, and
            // the vertical label spans the right edge, from the lower-right point up to P2M; ReCal
            // later passes the same pairs to UpdateLabel.
            hDownInfoLabel = new InfoLabel(P1M, new Vector2(P2M.x, P1M.y), InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            vRightInfoLabel = new InfoLabel(new Vector2(P2M.x, P1M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);
            // The wall exists only when wallShow is set at this point; ReCal touches it under the
            // same flag.
            if (wallShow)
            {
                // The wall spans from the world origin, not from P1M, to the frame's lower-right
                // point; ReCal passes the same two points to UpdateWall.
                brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }
        }

        /// <summary>
        /// Builds one straight frame bar between two adjacent corners and stores it in leftBar,
        /// topBar, rightBar or bottomBar. The ordered pair of AttachPos values picks the branch,
        /// and a pair other than the four CalFrame passes matches none and builds nothing. The
        /// bar's outer edge runs between the two corners' offset join points; its inner ends come
        /// from each corner's shape: a 45-degree step of one frame width for Rectangle and any
        /// plain corner, the bevel bar's stored inner vertex for BevelEdge, or the arc's inner end
        /// point for OutArc.
        /// </summary>
        private void CalFrameBar(UnfilledCorner _unfilledCorner0, UnfilledCorner _unfilledCorner1, BarCutType _barCutType = BarCutType.Cut45)
        {
            // Pos is the corner's frame point as last set by RefreshCorner, so RefreshCorner must
            // have run since P1M or P2M last changed.
            Vector2 pointM0 = _unfilledCorner0.Pos;
            Vector2 pointM1 = _unfilledCorner1.Pos;

            // Left bar, from uCorner0 (LeftDown) up to uCorner1 (LeftUp). In this branch
            // leftOldCornerPointM is the lower inner point and rightOldCornerPointM the upper
            // inner point.
            if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.LeftDown && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.LeftUp)
            {
                // Outer ends on the frame's left edge: the bottom end is LeftDown's Pos moved by
                // its RightPtOffsetM, the top end is LeftUp's Pos moved by its LeftPtOffsetM, so
                // the bar starts and stops where those corners' offsets put its ends.
                Vector2 leftVerJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 leftVerJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                Vector2 leftOldCornerPointM = Vector2.zero;
                Vector2 rightOldCornerPointM = Vector2.zero;
                // Rectangle: the lower inner point is one frame width right and one up from the
                // outer bottom end, a 45-degree mitre. Example: outer end (0, 0.46) with
                // _frameWidthM 0.06 gives (0.06, 0.52).
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = leftVerJoinOffsetPointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else
                {
                    leftOldCornerPointM = leftVerJoinOffsetPointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }

                // Upper inner point for a Rectangle corner: one frame width right and one down
                // from the outer top end, mirroring the bottom mitre. Example: outer top end (0,
                // 1.04) with _frameWidthM 0.06 gives (0.06, 0.98).
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // Upper inner point for a BevelEdge corner: the bevel bar's vertex at index 0
                    // placed at its CenterPtM, the counterpart of index 2 used for the first
                    // corner.
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    // OutArc second corner: its LeftInPtLocal placed at the arc centre.
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }

                // Vertex order for the left bar: outer bottom, outer top, inner bottom, inner top.
                // Each branch uses its own order, and the list is passed to the Bar constructor as
                // built.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(leftVerJoinOffsetPointM0);
                vertices.Add(leftVerJoinOffsetPointM1);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(rightOldCornerPointM);

                // The two points passed are the lower-left corner (outer bottom end) and the
                // upper-right corner (inner top point) of the bar's box; the other three branches
                // follow the same lower-left, upper-right convention.
                leftBar = new Bar(BarPosition.AnyVertical, leftVerJoinOffsetPointM0, rightOldCornerPointM, vertices, _frameWidthM, BarAlign.Left);
                FrameBarList.Add(leftBar);
                // Sets OwnElement to this frame on every bar currently in FrameBarList, not only
                // on the one just added.
                FrameBarList.ForEach(x => x.OwnElement = this);
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.LeftUp && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.RightUp)
            {
                Vector2 leftOldCornerPointM = Vector2.zero;
                // Outer ends on the frame's top edge: LeftUp's Pos plus its RightPtOffsetM, and
                // RightUp's Pos plus its LeftPtOffsetM.
                Vector2 leftHorJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 rightOldCornerPointM = Vector2.zero;
                Vector2 rightHorJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                // Rectangle or plain corner: the left inner point is one frame width right and one
                // down from the outer left end.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else
                {
                    leftOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }

                // Right inner point: one frame width left and one down from the outer right end.
                // Example: outer end (1.6, 1.5) with _frameWidthM 0.06 gives (1.54, 1.44).
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else
                {
                    rightOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }

                // Vertex order for the top bar: inner left, outer left, inner right, outer right.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftHorJoinOffsetPointM0);
                vertices.Add(rightOldCornerPointM);
                vertices.Add(rightHorJoinOffsetPointM1);

                // The lower-left point is the inner left end and the upper-right point the outer
                // right end.
                topBar = new Bar(BarPosition.AnyHorizental, leftOldCornerPointM, rightHorJoinOffsetPointM1, vertices, _frameWidthM, BarAlign.Top);
                FrameBarList.Add(topBar);
                FrameBarList.ForEach(x => x.OwnElement = this);
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.RightUp && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.RightDown)
            {
                Vector2 rightOldCornerPointM = Vector2.zero;
                Vector2 leftOldCornerPointM = Vector2.zero;
                // Outer ends on the frame's right edge: RightUp's Pos plus its RightPtOffsetM at
                // the top, RightDown's Pos plus its LeftPtOffsetM at the bottom.
                Vector2 rightVerJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 leftVerJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                // Rectangle or plain corner: the upper inner point is one frame width left and one
                // down from the outer top end.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = rightVerJoinOffsetPointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else
                {
                    leftOldCornerPointM = rightVerJoinOffsetPointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }

                // Lower inner point: one frame width left and one up from the outer bottom end.
                // Example: outer end (2, 0.46) with _frameWidthM 0.06 gives (1.94, 0.52).
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }

                // Vertex order for the right bar: inner bottom, inner top, outer bottom, outer
                // top.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(rightOldCornerPointM);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftVerJoinOffsetPointM1);
                vertices.Add(rightVerJoinOffsetPointM0);

                // The lower-left point is the inner bottom point and the upper-right point the
                // outer top end.
                rightBar = new Bar(BarPosition.AnyVertical, rightOldCornerPointM, rightVerJoinOffsetPointM0, vertices, _frameWidthM, BarAlign.Right);
                FrameBarList.Add(rightBar);
                FrameBarList.ForEach(x => x.OwnElement = this);
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.RightDown && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.LeftDown)
            {
                Vector2 rightHorJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;
                Vector2 leftOldCornerPointM = Vector2.zero;
                Vector2 leftHorJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 rightOldCornerPointM = Vector2.zero;

                // Rectangle or plain corner: the right inner point is one frame width left and one
                // up from the outer right end.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else
                {
                    rightOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }

                // Left inner point: one frame width right and one up from the outer left end.
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else
                {
                    leftOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }

                // Vertex order for the bottom bar: outer left, inner left, outer right, inner
                // right.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(rightHorJoinOffsetPointM1);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftHorJoinOffsetPointM0);
                vertices.Add(rightOldCornerPointM);

                // The lower-left point is the outer left end and the upper-right point the inner
                // right point.
                bottomBar = new Bar(BarPosition.AnyHorizental, rightHorJoinOffsetPointM1, rightOldCornerPointM, vertices, _frameWidthM, BarAlign.Bottom);
                FrameBarList.Add(bottomBar);
                FrameBarList.ForEach(x => x.OwnElement = this);
            }
        }

        /// <summary>
        /// Builds the bars that close off one corner and stores them on the UnfilledCorner, as new
        /// objects on every call: two straight bars for Rectangle, one slanted bar for BevelEdge,
        /// one ArcBar for OutArc. Each AttachPos branch is the same construction mirrored toward
        /// the inside of the frame. The frame bars next to a BevelEdge or OutArc corner read these
        /// objects, so this must run for a corner before CalFrameBar or ReCalFrameBar handles
        /// either bar touching it.
        /// </summary>
        private void CalFrameUC(UnfilledCorner _unfilledCorner, BarCutType _barCutType = BarCutType.Cut45)
        {
            Vector2 pointM0 = _unfilledCorner.Pos;

            // Rectangle: the cut-out is WidthM by HeightM measured from Pos, and two bars of
            // thickness _frameWidthM border its inner sides, one horizontal and one vertical,
            // meeting in a 45-degree mitre at the cut-out's inner corner.
            if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                // RightUp worked example with Pos (2, 1.5), WidthM 0.4, HeightM 0.4, _frameWidthM
                // 0.06: leftMullion (1.54, 1.04), middle (1.6, 1.1), rightMullion (1.94, 1.04),
                // rightMiddle (2, 1.1), downMullion (1.54, 1.44), downMiddle (1.6, 1.5). The
                // horizontal bar fills y 1.04 to 1.1 and the vertical bar x 1.54 to 1.6, bordering
                // the cut-out square from (1.6, 1.1) to (2, 1.5).
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 middlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 rightMullionPointM = new Vector2(pointM0.x - _frameWidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightMiddlePointM = new Vector2(pointM0.x, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 downMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _frameWidthM);
                    Vector2 downMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y);

                    // In the example the horizontal bar's lower edge runs from x 1.54 to 1.94 and
                    // its upper edge from 1.6 to 2, so both ends are 45-degree mitres: the left
                    // one meets the vertical bar, the right one meets the right frame bar's inner
                    // edge.
                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftMullionPointM);
                    hVertices.Add(middlePointM);
                    hVertices.Add(rightMullionPointM);
                    hVertices.Add(rightMiddlePointM);
                    // The two points passed are the box's lower-left (leftMullion) and upper-right
                    // (rightMiddle) corners.
                    _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, leftMullionPointM, rightMiddlePointM, hVertices, _frameWidthM, BarAlign.Center);

                    // Vertical bar: left edge from leftMullion up to downMullion, right edge from
                    // middle up to downMiddle; the diagonal steps between them mitre its bottom
                    // into the horizontal bar and its top into the top frame bar.
                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(leftMullionPointM);
                    vVertices.Add(downMullionPointM);
                    vVertices.Add(middlePointM);
                    vVertices.Add(downMiddlePointM);

                    // The box runs from leftMullion (lower-left) to downMiddle (upper-right).
                    _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, leftMullionPointM, downMiddlePointM, vVertices, _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    // RightDown: mirror of RightUp top to bottom, with the cut-out above Pos and
                    // to its left; the horizontal bar lies above the cut-out and the vertical bar
                    // to its left, sharing the mitre at leftUpMullionPointM.
                    Vector2 leftUpMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftDownMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x - _frameWidthM, pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 leftDownMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMiddlePointM);
                    hVertices.Add(leftUpMullionPointM);
                    hVertices.Add(rightDownMiddlePointM);
                    hVertices.Add(rightUpMullionPointM);
                    // Box corners are built inline: lower-left (x - WidthM - _frameWidthM, y +
                    // HeightM) and upper-right (x, y + HeightM + _frameWidthM), where x and y are
                    // Pos.
                    _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices,
                        _frameWidthM, BarAlign.Center);

                    // Vertical bar: left edge from leftDownMullion up to leftUpMullion, right edge
                    // from leftMiddle up to leftDownMiddle; the bottom mitres into the bottom
                    // frame bar.
                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(leftDownMullionPointM);
                    vVertices.Add(leftUpMullionPointM);
                    vVertices.Add(leftMiddlePointM);
                    vVertices.Add(leftDownMiddlePointM);

                    // Box corners: lower-left (x - WidthM - _frameWidthM, y), upper-right (x -
                    // WidthM, y + HeightM + _frameWidthM).
                    _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y),
                        new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices,
                        _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {

                    // LeftDown: the cut-out lies right of and above Pos. Example with Pos (0, 0),
                    // WidthM and HeightM 0.4, _frameWidthM 0.06: the horizontal bar fills y 0.4 to
                    // 0.46 with its lower edge from x 0 to 0.4 and upper edge from 0.06 to 0.46,
                    // and the vertical bar fills x 0.4 to 0.46, leaving the cut-out square from
                    // (0, 0) to (0.4, 0.4).
                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 leftUpMullionPointM = new Vector2(pointM0.x + _frameWidthM, pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftDownMiddlePointM = new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 rightDownMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMiddlePointM);
                    hVertices.Add(leftUpMullionPointM);
                    hVertices.Add(rightDownMiddlePointM);
                    hVertices.Add(rightUpMullionPointM);
                    // Box corners: lower-left (x, y + HeightM), upper-right (x + WidthM +
                    // _frameWidthM, y + HeightM + _frameWidthM).
                    _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x + _unfilledCorner.WidthM + _frameWidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices,
                        _frameWidthM, BarAlign.Center);

                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(rightMiddlePointM);
                    vVertices.Add(rightDownMiddlePointM);
                    vVertices.Add(rightDownMullionPointM);
                    vVertices.Add(rightUpMullionPointM);

                    // Box corners: lower-left (x + WidthM, y), upper-right (x + WidthM +
                    // _frameWidthM, y + HeightM + _frameWidthM).
                    _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y),
                        new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices,
                        _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    // LeftUp: the cut-out lies right of and below Pos; the horizontal bar sits
                    // under it and the vertical bar to its right, with mitres at their shared
                    // outer corner and where each meets the left or top frame bar.
                    Vector2 rightDownMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightUpMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 leftDownMullionPointM = new Vector2(pointM0.x + _frameWidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftUpMiddlePointM = new Vector2(pointM0.x, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _frameWidthM);
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMullionPointM);
                    hVertices.Add(leftUpMiddlePointM);
                    hVertices.Add(rightDownMullionPointM);
                    hVertices.Add(rightUpMiddlePointM);
                    // Box corners: lower-left (x, y - HeightM - _frameWidthM), upper-right (x +
                    // WidthM + _frameWidthM, y - HeightM).
                    _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                        new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _unfilledCorner.HeightM), hVertices, _frameWidthM, BarAlign.Center);

                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(rightUpMiddlePointM);
                    vVertices.Add(rightDownMiddlePointM);
                    vVertices.Add(rightDownMullionPointM);
                    vVertices.Add(rightUpMullionPointM);

                    // Box corners: lower-left (x + WidthM, y - HeightM - _frameWidthM),
                    // upper-right (x + WidthM + _frameWidthM, y).
                    _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                        new Vector2((pointM0.x + (_unfilledCorner.WidthM + _frameWidthM)), pointM0.y), vVertices, _frameWidthM, BarAlign.Center);
                }

                // Both corner bars are owned by this frame, like the frame bars built in
                // CalFrameBar.
                _unfilledCorner.rectangleHBar.OwnElement = this;
                _unfilledCorner.rectangleVBar.OwnElement = this;
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
            {
                // BevelEdge: one slanted bar runs from Pos plus LeftPtOffsetM to Pos plus
                // RightPtOffsetM. Its inner edge is the line through goal0AM and goal0BM, and its
                // two inner corners are where that line crosses the inner edges of the two frame
                // bars it meets.
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    // GetLineDownPt is given the bevel segment, one of its ends and _frameWidthM;
                    // the two results define the bevel's inner edge line.
                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    // RightUp: sourceAM to sourceBM is the line from the left end to Pos lowered
                    // by _frameWidthM, and source1AM to source1BM the line from the right end to
                    // Pos moved left by _frameWidthM, so each is parallel to that segment and one
                    // frame width inside it.
                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x, leftOffsetPointM.y - _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM0.x, pointM0.y - _frameWidthM);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x - _frameWidthM, rightOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM0.x - _frameWidthM, pointM0.y);

                    // intersection0 is the inner corner on the LeftPt side and intersection1 on
                    // the RightPt side.
                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    // Order: inner left, outer left, inner right, outer right. CalFrameBar and
                    // ReCalFrameBar read indexes 0 and 2, the slots intersection0 and
                    // intersection1 take here.
                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    // BarPosition.Any marks the slanted bar; the two points passed are its outer
                    // ends rather than the lower-left and upper-right box corners used for
                    // straight bars.
                    _unfilledCorner.bevelEdgeBar = new Bar(BarPosition.Any, leftOffsetPointM, rightOffsetPointM, vertices, _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    // RightDown: the helper line at the left end is the segment from that end to
                    // Pos moved left by _frameWidthM, and at the right end the segment to Pos
                    // raised by _frameWidthM.
                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x - _frameWidthM, leftOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM0.x - _frameWidthM, pointM0.y);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x, rightOffsetPointM.y + _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM0.x, pointM0.y + _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    _unfilledCorner.bevelEdgeBar = new Bar(BarPosition.Any, leftOffsetPointM, rightOffsetPointM, vertices, _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    // LeftDown: helper lines are raised by _frameWidthM at the left end and moved
                    // right at the right end.
                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x, leftOffsetPointM.y + _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM0.x, pointM0.y + _frameWidthM);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x + _frameWidthM, rightOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM0.x + _frameWidthM, pointM0.y);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    _unfilledCorner.bevelEdgeBar = new Bar(BarPosition.Any, leftOffsetPointM, rightOffsetPointM, vertices, _frameWidthM, BarAlign.Center);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    // LeftUp: helper lines are moved right by _frameWidthM at the left end and
                    // lowered at the right end.
                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x + _frameWidthM, leftOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM0.x + _frameWidthM, pointM0.y);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x, rightOffsetPointM.y - _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM0.x, pointM0.y - _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    _unfilledCorner.bevelEdgeBar = new Bar(BarPosition.Any, leftOffsetPointM, rightOffsetPointM, vertices, _frameWidthM, BarAlign.Center);
                }


                // The slanted bar is owned by this frame.
                _unfilledCorner.bevelEdgeBar.OwnElement = this;
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
            {
                // OutArc: the ArcBar spans the two offset ends and is given ArcHeightM; the last
                // two vectors are inward steps of _frameWidthM, the first for the LeftPt end and
                // the second for the RightPt end. For RightUp they point down and left, the inward
                // directions across the top and right frame bars that those ends join in
                // CalFrameBar.
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(0, -_frameWidthM), new Vector2(-_frameWidthM, 0));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    // RightDown: inward steps point left (LeftPt end, right frame bar) and up
                    // (RightPt end, bottom frame bar).
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(-_frameWidthM, 0), new Vector2(0, _frameWidthM));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    // LeftDown: inward steps point up (LeftPt end, bottom frame bar) and right
                    // (RightPt end, left frame bar).
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(0, _frameWidthM), new Vector2(_frameWidthM, 0));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    // LeftUp: inward steps point right (LeftPt end, left frame bar) and down
                    // (RightPt end, top frame bar).
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(_frameWidthM, 0), new Vector2(0, -_frameWidthM));
                }

                // The arc bar is owned by this frame.
                _unfilledCorner.arcBar.OwnElement = this;
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.InArc)
            {

            }
        }

        /// <summary>
        /// Same corner geometry as CalFrameUC, but Rectangle and BevelEdge bars are moved in place
        /// with UpdateBar and then recalculated, so bar objects that mullions link to stay the same
        /// objects. A Rectangle bar is created here only if it does not exist yet; the BevelEdge
        /// branch calls UpdateBar directly and so expects the bevel bar to exist already. OutArc
        /// builds a new ArcBar on every call.
        /// </summary>
        private void ReCalFrameUC(UnfilledCorner _unfilledCorner, BarCutType _barCutType = BarCutType.Cut45)
        {
            Vector2 pointM0 = _unfilledCorner.Pos;

            // Rectangle points are computed exactly as in CalFrameUC for each AttachPos; see the
            // worked examples there.
            if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
            {
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 middlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 rightMullionPointM = new Vector2(pointM0.x - _frameWidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightMiddlePointM = new Vector2(pointM0.x, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 downMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _frameWidthM);
                    Vector2 downMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftMullionPointM);
                    hVertices.Add(middlePointM);
                    hVertices.Add(rightMullionPointM);
                    hVertices.Add(rightMiddlePointM);
                    // Null when the corner has never been built as Rectangle; otherwise the
                    // existing bar is moved, so any mullion whose side lists hold it keeps
                    // pointing at the live bar.
                    if (_unfilledCorner.rectangleHBar == null)
                    {
                        _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, leftMullionPointM, rightMiddlePointM, hVertices, _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleHBar.UpdateBar(leftMullionPointM, rightMiddlePointM, hVertices);
                    }

                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(leftMullionPointM);
                    vVertices.Add(downMullionPointM);
                    vVertices.Add(middlePointM);
                    vVertices.Add(downMiddlePointM);

                    // Same create-or-update rule for the vertical bar.
                    if (_unfilledCorner.rectangleVBar == null)
                    {
                        _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, leftMullionPointM, downMiddlePointM, vVertices, _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleVBar.UpdateBar(leftMullionPointM, downMiddlePointM, vVertices);
                    }
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    Vector2 leftUpMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftDownMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x - _frameWidthM, pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 leftDownMullionPointM = new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMiddlePointM);
                    hVertices.Add(leftUpMullionPointM);
                    hVertices.Add(rightDownMiddlePointM);
                    hVertices.Add(rightUpMullionPointM);
                    // RightDown horizontal bar: create on first use, otherwise move with the same
                    // box corners CalFrameUC uses.
                    if (_unfilledCorner.rectangleHBar == null)
                    {
                        _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices,
                        _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleHBar.UpdateBar(new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices);
                    }

                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(leftDownMullionPointM);
                    vVertices.Add(leftUpMullionPointM);
                    vVertices.Add(leftMiddlePointM);
                    vVertices.Add(leftDownMiddlePointM);

                    // RightDown vertical bar, same rule.
                    if (_unfilledCorner.rectangleVBar == null)
                    {
                        _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y),
                        new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices,
                        _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleVBar.UpdateBar(new Vector2(pointM0.x - (_unfilledCorner.WidthM + _frameWidthM), pointM0.y),
                        new Vector2(pointM0.x - _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices);
                    }
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {

                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 leftUpMullionPointM = new Vector2(pointM0.x + _frameWidthM, pointM0.y + (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftDownMiddlePointM = new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM);
                    Vector2 rightDownMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMiddlePointM);
                    hVertices.Add(leftUpMullionPointM);
                    hVertices.Add(rightDownMiddlePointM);
                    hVertices.Add(rightUpMullionPointM);
                    // LeftDown horizontal bar, same rule.
                    if (_unfilledCorner.rectangleHBar == null)
                    {
                        _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x + _unfilledCorner.WidthM + _frameWidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices,
                        _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleHBar.UpdateBar(new Vector2(pointM0.x, pointM0.y + _unfilledCorner.HeightM),
                        new Vector2(pointM0.x + _unfilledCorner.WidthM + _frameWidthM, pointM0.y + _unfilledCorner.HeightM + _frameWidthM), hVertices);
                    }

                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(rightMiddlePointM);
                    vVertices.Add(rightDownMiddlePointM);
                    vVertices.Add(rightDownMullionPointM);
                    vVertices.Add(rightUpMullionPointM);

                    // LeftDown vertical bar, same rule.
                    if (_unfilledCorner.rectangleVBar == null)
                    {
                        _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y),
                        new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices,
                        _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleVBar.UpdateBar(new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y),
                        new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y + _unfilledCorner.HeightM + _frameWidthM), vVertices);
                    }
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    Vector2 rightDownMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 rightUpMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 leftDownMullionPointM = new Vector2(pointM0.x + _frameWidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM));
                    Vector2 leftUpMiddlePointM = new Vector2(pointM0.x, pointM0.y - _unfilledCorner.HeightM);
                    Vector2 rightUpMullionPointM = new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _frameWidthM);
                    Vector2 rightDownMiddlePointM = new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y);

                    List<Vector3> hVertices = new List<Vector3>();
                    hVertices.Add(leftDownMullionPointM);
                    hVertices.Add(leftUpMiddlePointM);
                    hVertices.Add(rightDownMullionPointM);
                    hVertices.Add(rightUpMiddlePointM);

                    // LeftUp horizontal bar, same rule.
                    if (_unfilledCorner.rectangleHBar == null)
                    {
                        _unfilledCorner.rectangleHBar = new Bar(BarPosition.AnyHorizental, new Vector2(pointM0.x, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                            new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _unfilledCorner.HeightM), hVertices, _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleHBar.UpdateBar(new Vector2(pointM0.x, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                            new Vector2(pointM0.x + (_unfilledCorner.WidthM + _frameWidthM), pointM0.y - _unfilledCorner.HeightM), hVertices);
                    }


                    List<Vector3> vVertices = new List<Vector3>();
                    vVertices.Add(rightUpMiddlePointM);
                    vVertices.Add(rightDownMiddlePointM);
                    vVertices.Add(rightDownMullionPointM);
                    vVertices.Add(rightUpMullionPointM);

                    // LeftUp vertical bar, same rule.
                    if (_unfilledCorner.rectangleVBar == null)
                    {
                        _unfilledCorner.rectangleVBar = new Bar(BarPosition.AnyVertical, new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                            new Vector2((pointM0.x + (_unfilledCorner.WidthM + _frameWidthM)), pointM0.y), vVertices, _frameWidthM, BarAlign.Center);
                    }
                    else
                    {
                        _unfilledCorner.rectangleVBar.UpdateBar(new Vector2(pointM0.x + _unfilledCorner.WidthM, pointM0.y - (_unfilledCorner.HeightM + _frameWidthM)),
                            new Vector2((pointM0.x + (_unfilledCorner.WidthM + _frameWidthM)), pointM0.y), vVertices);
                    }
                }

                // Each bar is recalculated once, after its new box corners and vertices are set.
                _unfilledCorner.rectangleHBar.ReCal();
                _unfilledCorner.rectangleVBar.ReCal();
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
            {
                // BevelEdge points are computed exactly as in CalFrameUC: inner edge line from
                // GetLineDownPt, inner corners from the two shifted helper lines.
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x, leftOffsetPointM.y - _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM0.x, pointM0.y - _frameWidthM);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x - _frameWidthM, rightOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM0.x - _frameWidthM, pointM0.y);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);


                    // Moves the existing bevel bar to the new outer ends and vertex list.
                    _unfilledCorner.bevelEdgeBar.UpdateBar(leftOffsetPointM, rightOffsetPointM, vertices);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x - _frameWidthM, leftOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM0.x - _frameWidthM, pointM0.y);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x, rightOffsetPointM.y + _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM0.x, pointM0.y + _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    // RightDown: same in-place update.
                    _unfilledCorner.bevelEdgeBar.UpdateBar(leftOffsetPointM, rightOffsetPointM, vertices);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x, leftOffsetPointM.y + _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM0.x, pointM0.y + _frameWidthM);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x + _frameWidthM, rightOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM0.x + _frameWidthM, pointM0.y);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    // LeftDown: same in-place update.
                    _unfilledCorner.bevelEdgeBar.UpdateBar(leftOffsetPointM, rightOffsetPointM, vertices);
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, leftOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftOffsetPointM, rightOffsetPointM, rightOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftOffsetPointM.x + _frameWidthM, leftOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM0.x + _frameWidthM, pointM0.y);

                    Vector2 source1AM = new Vector2(rightOffsetPointM.x, rightOffsetPointM.y - _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM0.x, pointM0.y - _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    List<Vector3> vertices = new List<Vector3>();
                    vertices.Add(intersection0);
                    vertices.Add(leftOffsetPointM);
                    vertices.Add(intersection1);
                    vertices.Add(rightOffsetPointM);

                    // LeftUp: same in-place update.
                    _unfilledCorner.bevelEdgeBar.UpdateBar(leftOffsetPointM, rightOffsetPointM, vertices);
                }

                // Recalculated after the new ends and vertices are set.
                _unfilledCorner.bevelEdgeBar.ReCal();
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
            {
                // OutArc: the arc is rebuilt rather than updated, with the same inward steps as
                // CalFrameUC for each AttachPos.
                if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    // A new ArcBar replaces the old one, so a reference to the previous ArcBar no
                    // longer follows this corner.
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(0, -_frameWidthM), new Vector2(-_frameWidthM, 0));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(-_frameWidthM, 0), new Vector2(0, _frameWidthM));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(0, _frameWidthM), new Vector2(_frameWidthM, 0));
                }
                else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
                {
                    Vector2 leftOffsetPointM = pointM0 + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightOffsetPointM = pointM0 + _unfilledCorner.RightPtOffsetM;
                    _unfilledCorner.arcBar = new ArcBar(BarPosition.FrameUC, ArcBarType.FrameUC, leftOffsetPointM, rightOffsetPointM, _frameWidthM,
                        _unfilledCorner.ArcHeightM, new Vector2(_frameWidthM, 0), new Vector2(0, -_frameWidthM));
                }

                // Only the newly created ArcBar is recalculated here.
                _unfilledCorner.arcBar.ReCal();
            }
            else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.InArc)
            {

            }
        }

        /// <summary>
        /// Moves an existing frame bar to the current corner positions. Corner shape decides each
        /// inner end first, as in CalFrameBar; only a corner that is none of Rectangle, BevelEdge
        /// or OutArc lets _barJoinType choose the join. Straight45 keeps the 45-degree mitre;
        /// StraightH lets the top and bottom bars run the full width and shortens the left and
        /// right bars by one frame width at each end; None does the reverse, with full-height side
        /// bars and top and bottom bars fitted between them. leftBar, topBar, rightBar and
        /// bottomBar must already exist, as CalFrameBar creates them.
        /// </summary>
        private void ReCalFrameBar(UnfilledCorner _unfilledCorner0, UnfilledCorner _unfilledCorner1, BarJoinType _barJoinType = BarJoinType.Straight45)
        {
            // Pos values come from RefreshCorner, which ReCal runs first.
            Vector2 pointM0 = _unfilledCorner0.Pos;
            Vector2 pointM1 = _unfilledCorner1.Pos;

            // Left bar, LeftDown to LeftUp, with the same outer ends and corner-shape rules as
            // CalFrameBar.
            if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.LeftDown && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.LeftUp)
            {
                Vector2 leftVerJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 leftVerJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                Vector2 leftOldCornerPointM = Vector2.zero;
                Vector2 rightOldCornerPointM = Vector2.zero;
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = leftVerJoinOffsetPointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // BevelEdge corner: inner end read from the bevel bar's vertex at index 2,
                    // which ReCal has just rebuilt through CalFrameUC.
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    // OutArc corner: inner end from the arc's RightInPtLocal at its centre.
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner with Straight45: same 45-degree mitre as a Rectangle corner.
                    leftOldCornerPointM = leftVerJoinOffsetPointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the side bar starts one frame width above the corner so it fits
                    // on top of the full-width bottom bar, and both points are taken from Pos
                    // instead of the corner's offset. Example: Pos (0, 0), _frameWidthM 0.06 give
                    // outer (0, 0.06) and inner (0.06, 0.06).
                    leftVerJoinOffsetPointM0 = pointM0 + new Vector2(0, _frameWidthM);
                    leftOldCornerPointM = pointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the side bar reaches the corner itself and the inner point sits at the
                    // same height, a square end. Example: Pos (0, 0) gives outer (0, 0) and inner
                    // (0.06, 0).
                    leftVerJoinOffsetPointM0 = pointM0 + new Vector2(0, 0);
                    leftOldCornerPointM = pointM0 + new Vector2(_frameWidthM, 0);
                }
                else
                {
                    // Any other join value falls back to the 45-degree mitre.
                    leftOldCornerPointM = leftVerJoinOffsetPointM0 + new Vector2(_frameWidthM, _frameWidthM);
                }

                // Top end of the left bar: Rectangle, BevelEdge and OutArc corners are handled as
                // in CalFrameBar before the join type is considered.
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width right and one down from the
                    // outer top end.
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the side bar stops one frame width below the LeftUp corner, under
                    // the full-width top bar.
                    leftVerJoinOffsetPointM1 = pointM1 + new Vector2(0, -_frameWidthM);
                    rightOldCornerPointM = pointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the side bar runs up to the LeftUp corner with a square end.
                    leftVerJoinOffsetPointM1 = pointM1 + new Vector2(0, 0);
                    rightOldCornerPointM = pointM1 + new Vector2(_frameWidthM, 0);
                }
                else
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(_frameWidthM, -_frameWidthM);
                }

                // Same vertex order as CalFrameBar's left bar: outer bottom, outer top, inner
                // bottom, inner top.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(leftVerJoinOffsetPointM0);
                vertices.Add(leftVerJoinOffsetPointM1);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(rightOldCornerPointM);

                // Updates the leftBar object CalFrameBar created; AddBar and AddGlass compare
                // attach bars to leftBar by reference, so it must stay the same object.
                leftBar.UpdateBar(leftVerJoinOffsetPointM0, rightOldCornerPointM, vertices);
                leftBar.ReCal();
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.LeftUp && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.RightUp)
            {
                Vector2 rightOldCornerPointM = Vector2.zero;
                Vector2 leftOldCornerPointM = Vector2.zero;
                // Top bar, LeftUp to RightUp; outer ends on the top edge from the two corners'
                // offsets.
                Vector2 leftHorJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 rightHorJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                // Left end: corner shapes first, then the join type for a plain corner.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width right and one down.
                    leftOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the top bar reaches the LeftUp corner itself with a square end
                    // one frame width deep.
                    leftHorJoinOffsetPointM0 = pointM0;
                    leftOldCornerPointM = pointM0 + new Vector2(0, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the top bar starts one frame width in from the left, leaving the
                    // corner to the full-height left bar.
                    leftHorJoinOffsetPointM0 = pointM0 + new Vector2(_frameWidthM, 0);
                    leftOldCornerPointM = pointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }
                else
                {
                    leftOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(_frameWidthM, -_frameWidthM);
                }

                // Right end of the top bar, same rules from the RightUp corner.
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width left and one down.
                    rightOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the top bar reaches the RightUp corner with a square end.
                    rightHorJoinOffsetPointM1 = pointM1;
                    rightOldCornerPointM = pointM1 + new Vector2(0, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the top bar stops one frame width short of the RightUp corner.
                    // Example: Pos (2, 1.5), _frameWidthM 0.06 give outer end (1.94, 1.5) and
                    // inner (1.94, 1.44).
                    rightHorJoinOffsetPointM1 = pointM1 + new Vector2(-_frameWidthM, 0);
                    rightOldCornerPointM = pointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else
                {
                    rightOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(-_frameWidthM, -_frameWidthM);
                }

                // Same vertex order as CalFrameBar's top bar: inner left, outer left, inner right,
                // outer right.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftHorJoinOffsetPointM0);
                vertices.Add(rightOldCornerPointM);
                vertices.Add(rightHorJoinOffsetPointM1);

                // Same lower-left and upper-right pair as CalFrameBar's top bar, applied to the
                // existing topBar.
                topBar.UpdateBar(leftOldCornerPointM, rightHorJoinOffsetPointM1, vertices);
                topBar.ReCal();
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.RightUp && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.RightDown)
            {
                Vector2 rightOldCornerPointM = Vector2.zero;
                Vector2 leftOldCornerPointM = Vector2.zero;
                // Right bar, RightUp down to RightDown; leftOldCornerPointM is the upper inner
                // point and rightOldCornerPointM the lower one.
                Vector2 rightVerJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 leftVerJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;

                // Top end: corner shapes first, then the join type for a plain corner.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = rightVerJoinOffsetPointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width left and one down from the
                    // outer top end.
                    leftOldCornerPointM = rightVerJoinOffsetPointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // The outer join point and the inner upper point are both taken from the
                    // RightUp corner Pos.
                    rightVerJoinOffsetPointM0 = pointM0 + new Vector2(0, -_frameWidthM);
                    leftOldCornerPointM = pointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the right bar runs up to the RightUp corner, inner point level with
                    // it.
                    rightVerJoinOffsetPointM0 = pointM0 + new Vector2(0, 0);
                    leftOldCornerPointM = pointM0 + new Vector2(-_frameWidthM, 0);
                }
                else
                {
                    leftOldCornerPointM = rightVerJoinOffsetPointM0 + new Vector2(-_frameWidthM, -_frameWidthM);
                }

                // Bottom end of the right bar, from the RightDown corner.
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width left and one up.
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the right bar stops one frame width above the RightDown corner,
                    // over the full-width bottom bar.
                    leftVerJoinOffsetPointM1 = pointM1 + new Vector2(0, _frameWidthM);
                    rightOldCornerPointM = pointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the right bar runs down to the RightDown corner with a square end.
                    leftVerJoinOffsetPointM1 = pointM1 + new Vector2(0, 0);
                    rightOldCornerPointM = pointM1 + new Vector2(-_frameWidthM, 0);
                }
                else
                {
                    rightOldCornerPointM = leftVerJoinOffsetPointM1 + new Vector2(-_frameWidthM, _frameWidthM);
                }

                // Same vertex order as CalFrameBar's right bar: inner bottom, inner top, outer
                // bottom, outer top.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(rightOldCornerPointM);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftVerJoinOffsetPointM1);
                vertices.Add(rightVerJoinOffsetPointM0);

                // Updates the rightBar object that CalFrameBar created, then recalculates it.
                rightBar.UpdateBar(rightOldCornerPointM, rightVerJoinOffsetPointM0, vertices);
                rightBar.ReCal();
            }
            else if (_unfilledCorner0.AttachPos == UnfilledCornerAttachPos.RightDown && _unfilledCorner1.AttachPos == UnfilledCornerAttachPos.LeftDown)
            {
                // Bottom bar, RightDown to LeftDown; as in CalFrameBar, rightHorJoinOffsetPointM1
                // is the outer left end (from LeftDown) and leftHorJoinOffsetPointM0 the outer
                // right end (from RightDown).
                Vector2 rightHorJoinOffsetPointM1 = pointM1 + _unfilledCorner1.LeftPtOffsetM;
                Vector2 leftOldCornerPointM = Vector2.zero;
                Vector2 leftHorJoinOffsetPointM0 = pointM0 + _unfilledCorner0.RightPtOffsetM;
                Vector2 rightOldCornerPointM = Vector2.zero;

                // Right end: corner shapes first, then the join type for a plain corner.
                if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    rightOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    rightOldCornerPointM = _unfilledCorner0.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner0.bevelEdgeBar.Vertices[2].x, _unfilledCorner0.bevelEdgeBar.Vertices[2].y);
                }
                else if (_unfilledCorner0.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    rightOldCornerPointM = _unfilledCorner0.arcBar.CenterPtM + _unfilledCorner0.arcBar.RightInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width left and one up.
                    rightOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the bottom bar reaches the RightDown corner with a square end.
                    leftHorJoinOffsetPointM0 = pointM0 + new Vector2(0, 0);
                    rightOldCornerPointM = pointM0 + new Vector2(0, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the bottom bar stops one frame width left of the RightDown corner,
                    // under the full-height right bar.
                    leftHorJoinOffsetPointM0 = pointM0 + new Vector2(-_frameWidthM, 0);
                    rightOldCornerPointM = pointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }
                else
                {
                    rightOldCornerPointM = leftHorJoinOffsetPointM0 + new Vector2(-_frameWidthM, _frameWidthM);
                }

                // Left end of the bottom bar, from the LeftDown corner.
                if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    leftOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    leftOldCornerPointM = _unfilledCorner1.bevelEdgeBar.CenterPtM + new Vector2(_unfilledCorner1.bevelEdgeBar.Vertices[0].x, _unfilledCorner1.bevelEdgeBar.Vertices[0].y);
                }
                else if (_unfilledCorner1.unfilledCornerType == UnfilledCornerType.OutArc)
                {
                    leftOldCornerPointM = _unfilledCorner1.arcBar.CenterPtM + _unfilledCorner1.arcBar.LeftInPtLocal;
                }
                else if (_barJoinType == BarJoinType.Straight45)
                {
                    // Plain corner, Straight45: mitre one frame width right and one up.
                    leftOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the bottom bar reaches the LeftDown corner.
                    rightHorJoinOffsetPointM1 = pointM1 + new Vector2(0, 0);
                    leftOldCornerPointM = pointM1 + new Vector2(0, _frameWidthM);
                }
                else if (_barJoinType == BarJoinType.None)
                {
                    // None: the bottom bar starts one frame width right of the LeftDown corner.
                    // Example: Pos (0, 0), _frameWidthM 0.06 give outer (0.06, 0) and inner (0.06,
                    // 0.06).
                    rightHorJoinOffsetPointM1 = pointM1 + new Vector2(_frameWidthM, 0);
                    leftOldCornerPointM = pointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }
                else
                {
                    leftOldCornerPointM = rightHorJoinOffsetPointM1 + new Vector2(_frameWidthM, _frameWidthM);
                }

                // Same vertex order as CalFrameBar's bottom bar: outer left, inner left, outer
                // right, inner right.
                List<Vector3> vertices = new List<Vector3>();
                vertices.Add(rightHorJoinOffsetPointM1);
                vertices.Add(leftOldCornerPointM);
                vertices.Add(leftHorJoinOffsetPointM0);
                vertices.Add(rightOldCornerPointM);

                // Lower-left is the outer left end, upper-right the inner right point.
                bottomBar.UpdateBar(rightHorJoinOffsetPointM1, rightOldCornerPointM, vertices);
                bottomBar.ReCal();
            }
        }

        /// <summary>
        /// Brings the whole frame in line with the current P1M, P2M and join style after a resize.
        /// Order matters: corner positions, then corner bars, then the frame bars that read them,
        /// then mullions and child elements, then labels and wall. Corner bars of Rectangle,
        /// BevelEdge and OutArc corners are replaced by new objects here, while frame bars, labels
        /// and the wall are only updated, so CalFrame must have run first.
        /// </summary>
        public override void ReCal()
        {
            // Same join-to-cut mapping as CalFrame; the result goes only to CalFrameUC.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.None)
            {
                barCutType = BarCutType.Cut90;
            }

            // Must come before CalFrameUC, which builds each corner's bars from its Pos.
            RefreshCorner();
            // All four corners are rebuilt before any frame bar is moved, because ReCalFrameBar
            // reads bevel vertices and arc points from the new corner bars.
            CalFrameUC(uCorner0, barCutType);
            CalFrameUC(uCorner1, barCutType);
            CalFrameUC(uCorner2, barCutType);
            CalFrameUC(uCorner3, barCutType);

            // Passes the join type rather than the cut type, because plain corners must tell
            // StraightH from None, which share Cut90. Same walk as CalFrame: left, top, right,
            // bottom.
            ReCalFrameBar(uCorner0, uCorner1, BarJoinType);
            ReCalFrameBar(uCorner1, uCorner3, BarJoinType);
            ReCalFrameBar(uCorner3, uCorner2, BarJoinType);
            ReCalFrameBar(uCorner2, uCorner0, BarJoinType);

            // Child elements are first shifted by WallHeightOffset, then stretched across and up;
            // ReCalHeight subtracts that same offset when it reads positions, so it relies on
            // ReCalWallHeight having run first.
            ReCalWallHeight();
            ReCalWidth();
            ReCalHeight();

            // The labels are moved back to the bottom edge and the right edge, the same spans
            // CalFrame gives them.
            hDownInfoLabel.UpdateLabel(P1M, new Vector2(P2M.x, P1M.y));
            vRightInfoLabel.UpdateLabel(new Vector2(P2M.x, P1M.y), P2M);

            hDownInfoLabel.ReCal();
            vRightInfoLabel.ReCal();

            // The wall is updated only under wallShow, the flag CalFrame created it under, using
            // the same two points as CalFrame.
            if (wallShow)
            {
                brickWall.UpdateWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
                brickWall.ReCal();
            }
        }

        /// <summary>
        /// Recalculates the existing rectangle bars of all four corners without changing their
        /// positions; bevel and arc bars are not touched. Each bar is null-checked because a corner
        /// that has never been built as Rectangle has none.
        /// </summary>
        public void ReUC()
        {

            if (uCorner0.rectangleHBar != null)
            {
                uCorner0.rectangleHBar.ReCal();
            }
            if (uCorner0.rectangleVBar != null)
            {
                uCorner0.rectangleVBar.ReCal();
            }
            if (uCorner1.rectangleHBar != null)
            {
                uCorner1.rectangleHBar.ReCal();
            }
            if (uCorner1.rectangleVBar != null)
            {
                uCorner1.rectangleVBar.ReCal();
            }

            if (uCorner2.rectangleHBar != null)
            {
                uCorner2.rectangleHBar.ReCal();
            }
            if (uCorner2.rectangleVBar != null)
            {
                uCorner2.rectangleVBar.ReCal();
            }

            if (uCorner3.rectangleHBar != null)
            {
                uCorner3.rectangleHBar.ReCal();
            }
            if (uCorner3.rectangleVBar != null)
            {
                uCorner3.rectangleVBar.ReCal();
            }
        }

        /// <summary>
        /// Shifts every vertical mullion, horizontal mullion and child element by WallHeightOffset,
        /// then recalculates them. The offset is added to their current positions on each call.
        /// Example: offset (0, 0.1) moves a bar from (0.5, 0.2)–(0.56, 1.2) to (0.5, 0.3)–(0.56,
        /// 1.3). All positions change before any ReCal, so each recalculation sees the final
        /// layout.
        /// </summary>
        private void ReCalWallHeight()
        {
            Vector2 wallHeighOffset = WallHeightOffset;
            VBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + wallHeighOffset, b.P2M + wallHeighOffset);
            });
            HBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + wallHeighOffset, b.P2M + wallHeighOffset);
            });
            // Child elements are resized through UpdateSize, the counterpart of UpdateBar for
            // bars.
            CCBaseList.ForEach(b =>
            {
                b.UpdateSize(b.P1M + wallHeighOffset, b.P2M + wallHeighOffset);
            });

            // Recalculation runs only after every element has been shifted.
            VBarList.ForEach(b =>
            {
                b.ReCal();
            });
            HBarList.ForEach(b =>
            {
                b.ReCal();
            });
            CCBaseList.ForEach(b =>
            {
                b.ReCal();
            });
        }

        /// <summary>
        /// Adjusts mullions and child elements to a new width. A vertical mullion keeps its
        /// relative position: diffRate is its old centre's fraction of WidthMPre measured from
        /// P1MPre.x, reapplied to WidthM from P1M.x, and the bar is rebuilt _mullionWidthM wide
        /// around that centre. Example: P1MPre.x 0, WidthMPre 2 and centre 0.5 give 0.25; with
        /// P1M.x 0 and WidthM 3 the centre is 0.75, so a 0.06 mullion spans x 0.72 to 0.78. With
        /// WidthMPre zero the float division yields infinity or NaN instead of throwing.
        /// </summary>
        private void ReCalWidth()
        {
            VBarList.ForEach(b =>
            {
                // Only x changes; each end keeps its own y.
                float diffRate = ((b.P1M.x + b.P2M.x) * 0.5f - P1MPre.x) / WidthMPre;
                b.UpdateBar(new Vector2(P1M.x + diffRate * WidthM - 0.5f * _mullionWidthM, b.P1M.y), new Vector2(P1M.x + diffRate * WidthM + 0.5f * _mullionWidthM, b.P2M.y));
            });
            HBarList.ForEach(b =>
            {
                // Horizontal mullions are stretched only at ends that sat on the old inner left
                // edge, P1MPre.x + _frameWidthM + LeftXOffsetMPre, within FloatEpsilon; any other
                // left end keeps its x. Example: P1MPre.x 0, _frameWidthM 0.06, LeftXOffsetMPre 0:
                // a left end at 0.06 matches and moves to P1M.x + 0.06 + LeftXOffsetM.
                if (System.Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                // Right end test: the end sat on the old inner right edge, P2MPre.x - _frameWidthM
                // - RightXOffsetMPre.
                if (System.Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    // The new right end is computed as P1M.x + WidthM minus the frame width and
                    // RightXOffsetM.
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });
            // Child elements follow the same edge rule as horizontal mullions, with UpdateSize.
            CCBaseList.ForEach(b =>
            {
                if (System.Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                if (System.Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });

            // All three lists are recalculated only after every end has been moved.
            VBarList.ForEach(b => { b.ReCal(); });
            HBarList.ForEach(b => { b.ReCal(); });
            CCBaseList.ForEach(b => { b.ReCal(); });
        }

        /// <summary>
        /// Vertical counterpart of ReCalWidth. Horizontal mullions keep their fraction of the
        /// height, measured after removing the wall offset ReCalWallHeight added: diffRate =
        /// (centre y - offset - P1MPre.y) / HeightMPre and the new centre is P1M.y + diffRate *
        /// HeightM. Example: offset 0, P1MPre.y 0, HeightMPre 1.5 and centre 0.75 give 0.5; with
        /// P1M.y 0 and HeightM 2 a 0.06 mullion spans y 0.97 to 1.03.
        /// </summary>
        private void ReCalHeight()
        {
            float wallHeighOffset = WallHeightOffset.y;

            HBarList.ForEach(b =>
            {
                float diffRate = ((b.P1M.y + b.P2M.y) * 0.5f - wallHeighOffset - P1MPre.y) / HeightMPre;
                b.UpdateBar(new Vector2(b.P1M.x, P1M.y + diffRate * HeightM - 0.5f * _mullionWidthM), new Vector2(b.P2M.x, P1M.y + diffRate * HeightM + 0.5f * _mullionWidthM));
            });
            // Vertical mullions have their lower end moved to P1M.y + _frameWidthM when, after
            // removing the wall offset, it is at or below the old inner bottom edge P1MPre.y +
            // _frameWidthM plus FloatEpsilon.
            VBarList.ForEach(b =>
            {
                if (b.P1M.y - wallHeighOffset - _frameWidthM - P1MPre.y <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateBar(new Vector2(b.P1M.x, P1M.y + _frameWidthM), b.P2M);
                }

                // Upper ends that sat on the old inner top edge, P2MPre.y - _frameWidthM after
                // removing the wall offset, move to P1M.y + HeightM - _frameWidthM.
                if (System.Math.Abs(b.P2M.y - wallHeighOffset + _frameWidthM - P2MPre.y) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateBar(b.P1M, new Vector2(b.P2M.x, P1M.y + HeightM - _frameWidthM));
                }
            });
            // Child elements follow the same two edge tests, with UpdateSize.
            CCBaseList.ForEach(b =>
            {
                if (b.P1M.y - wallHeighOffset - _frameWidthM - P1MPre.y <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(b.P1M.x, P1M.y + _frameWidthM), b.P2M);
                }
                if (System.Math.Abs(b.P2M.y - wallHeighOffset + _frameWidthM - P2MPre.y) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(b.P2M.x, P1M.y + HeightM - _frameWidthM));
                }
            });

            // Recalculation runs only after every end has been moved.
            VBarList.ForEach(b => { b.ReCal(); });
            HBarList.ForEach(b => { b.ReCal(); });
            CCBaseList.ForEach(b => { b.ReCal(); });
        }

        /// <summary>
        /// Moves the frame after P1M and P2M change. The four frame bars are reset to plain
        /// rectangles from P1M and P2M according to the join style, without consulting the corners;
        /// only their box corners are passed, not new vertex lists. Labels and wall are updated,
        /// then every mullion and child element is translated by P1M - P1MPre.
        /// </summary>
        public override void ReCalHorizontalOffset()
        {
            // Same join-to-cut mapping as CalFrame.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.None)
            {
                barCutType = BarCutType.Cut90;
            }

            // Every frame bar is one frame width thick.
            float newWidthM = _frameWidthM;

            // Cut45: all four bars span their full side and overlap at the corners.
            if (barCutType == BarCutType.Cut45)
            {
                leftBar.UpdateBar(P1M, new Vector2(P1M.x + newWidthM, P2M.y));
                rightBar.UpdateBar(new Vector2(P2M.x - newWidthM, P1M.y), P2M);
                topBar.UpdateBar(new Vector2(P1M.x, P2M.y - newWidthM), P2M);
                bottomBar.UpdateBar(P1M, new Vector2(P2M.x, P1M.y + newWidthM));
            }
            else if (barCutType == BarCutType.Cut90)
            {
                // StraightH: left and right bars are shortened by one frame width at each end so
                // the top and bottom bars run the full width. Example: P1M (0, 0), P2M (2, 1.5),
                // width 0.06 give a left bar box from (0, 0.06) to (0.06, 1.44).
                if (BarJoinType == BarJoinType.StraightH)
                {
                    leftBar.UpdateBar(new Vector2(P1M.x, P1M.y + newWidthM), new Vector2(P1M.x + newWidthM, P2M.y - newWidthM));
                    rightBar.UpdateBar(new Vector2(P2M.x - newWidthM, P1M.y + newWidthM), new Vector2(P2M.x, P2M.y - newWidthM));
                    topBar.UpdateBar(new Vector2(P1M.x, P2M.y - newWidthM), P2M);
                    bottomBar.UpdateBar(P1M, new Vector2(P2M.x, P1M.y + newWidthM));
                }
                else if (BarJoinType == BarJoinType.None)
                {
                    // None: side bars run the full height; top and bottom bars fit between them,
                    // from P1M.x + width to P2M.x - width. Example: with the same frame the bottom
                    // bar spans (0.06, 0) to (1.94, 0.06).
                    leftBar.UpdateBar(P1M, new Vector2(P1M.x + newWidthM, P2M.y));
                    rightBar.UpdateBar(new Vector2(P2M.x - newWidthM, P1M.y), P2M);
                    topBar.UpdateBar(new Vector2(P1M.x + newWidthM, P2M.y - newWidthM),
                        new Vector2(P2M.x - newWidthM, P2M.y));
                    bottomBar.UpdateBar(new Vector2(P1M.x + newWidthM, P1M.y), new Vector2(P2M.x - newWidthM, P1M.y + newWidthM));
                }
                else
                {
                    // Any other Cut90 join gets full-length bars, as Cut45 does.
                    leftBar.UpdateBar(P1M, new Vector2(P1M.x + newWidthM, P2M.y));
                    rightBar.UpdateBar(new Vector2(P2M.x - newWidthM, P1M.y), P2M);
                    topBar.UpdateBar(new Vector2(P1M.x, P2M.y - newWidthM), P2M);
                    bottomBar.UpdateBar(P1M, new Vector2(P2M.x, P1M.y + newWidthM));
                }
            }

            // Recalculates every bar in FrameBarList after all four boxes are set.
            FrameBarList.ForEach(x => x.ReCal());
            // Here both labels get the full P1M to P2M span, while CalFrame and ReCal give them
            // the bottom edge and the right edge.
            hDownInfoLabel.UpdateLabel(P1M, P2M);
            vRightInfoLabel.UpdateLabel(P1M, P2M);

            if (wallShow)
            {
                // The wall box runs from (P1M.x, 0) to the frame's lower-right point, with z 0.01
                // on both points.
                brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P2M.x, P1M.y, 0.01f));
                brickWall.ReCal();
            }

            hDownInfoLabel.ReCal();
            vRightInfoLabel.ReCal();
            // The shift is P1M - P1MPre. Example: P1MPre (0, 0) and P1M (0.3, 0) move every
            // mullion and child element 0.3 to the right. It is added to current positions, so
            // P1MPre must still hold the previous corner when this runs.
            VBarList.ForEach(b => { b.UpdateBar(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)); });
            HBarList.ForEach(b => { b.UpdateBar(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)); });
            CCBaseList.ForEach(b => { b.UpdateSize(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)); });

            // Recalculation runs only after every element has been moved.
            VBarList.ForEach(b => { b.ReCal(); });
            HBarList.ForEach(b => { b.ReCal(); });
            CCBaseList.ForEach(b => { b.ReCal(); });
        }

        /// <summary>
        /// Reports whether a touch lands on open space inside this frame. The outline comes from
        /// the four corners in the order LeftDown, LeftUp, RightUp, RightDown, each point projected
        /// with Camera.main.WorldToScreenPoint, so touchPt must already be in screen coordinates. A
        /// touch inside the outline is rejected if it hits a mullion or a child element, except
        /// that during the three create commands a hit on a leaf or security frame of a different
        /// kind is let through.
        /// </summary>
        public override bool CheckIn(Vector3 touchPt)
        {
            List<Vector2> framePtList = new List<Vector2>();
            // Each corner's offset is 1.5 frame widths on both axes toward the frame's interior;
            // for _frameWidthM 0.06 that is 0.09. The signs are (+,+) for uCorner0, (+,-) for
            // uCorner1, (-,-) for uCorner3 and (-,+) for uCorner2.
            List<Vector2> list0 = GetUCPtList(uCorner0, 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));
            list0.ForEach(x => { framePtList.Add(Camera.main.WorldToScreenPoint(x)); });
            List<Vector2> list1 = GetUCPtList(uCorner1, 1.5f * new Vector3(_frameWidthM, -_frameWidthM, 0));
            list1.ForEach(x => { framePtList.Add(Camera.main.WorldToScreenPoint(x)); });
            List<Vector2> list2 = GetUCPtList(uCorner3, 1.5f * new Vector3(-_frameWidthM, -_frameWidthM, 0));
            list2.ForEach(x => { framePtList.Add(Camera.main.WorldToScreenPoint(x)); });
            List<Vector2> list3 = GetUCPtList(uCorner2, 1.5f * new Vector3(-_frameWidthM, _frameWidthM, 0));
            list3.ForEach(x => { framePtList.Add(Camera.main.WorldToScreenPoint(x)); });

            // IsInPolygon receives the screen points in the order they were appended, which is the
            // walk around the frame.
            bool _result = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), framePtList);
            if (_result)
            {
                // Horizontal mullions are enlarged by HalfMullionWidthM below and above before the
                // hit test, so a touch just off a mullion still counts as on it.
                foreach (Bar bar in HBarList)
                {
                    Vector3 barPtsM1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                    Vector3 barPtsM2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                    if (VirtualCCHelper.CheckPtIn(barPtsM1, barPtsM2, touchPt))
                    {
                        return false;
                    }
                }
                // Vertical mullions are enlarged by the same margin on the left and right.
                foreach (Bar bar in VBarList)
                {
                    Vector3 barPtsM1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                    Vector3 barPtsM2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                    if (VirtualCCHelper.CheckPtIn(barPtsM1, barPtsM2, touchPt))
                    {
                        return false;
                    }
                }
                // Child elements are hit-tested on their own P1M3 to P2M3 box with no margin.
                foreach (CCBase cc in CCBaseList)
                {
                    Vector3 ccBarPtsM1 = Camera.main.WorldToScreenPoint(cc.P1M3);
                    Vector3 ccBarPtsM2 = Camera.main.WorldToScreenPoint(cc.P2M3);
                    if (VirtualCCHelper.CheckPtIn(ccBarPtsM1, ccBarPtsM2, touchPt))
                    {
                        // While creating a glass leaf, a hit on a screen leaf or security frame is
                        // allowed; any other child element blocks the touch.
                        if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                        {
                            ScreenLeaf screenLeaf = cc as ScreenLeaf;
                            SecurityFrame securityFrame = cc as SecurityFrame;
                            if (screenLeaf == null && securityFrame == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                        {

                            // While creating a screen leaf, a hit on a glass leaf or security
                            // frame is allowed.
                            GlassLeaf glassLeaf = cc as GlassLeaf;
                            SecurityFrame securityFrame = cc as SecurityFrame;
                            if (glassLeaf == null && securityFrame == null)
                            {
                                return false;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                        {
                            // While creating a security frame, a hit on a glass leaf or screen
                            // leaf is allowed.
                            GlassLeaf glassLeaf = cc as GlassLeaf;
                            ScreenLeaf screenLeaf = cc as ScreenLeaf;
                            if (glassLeaf == null && screenLeaf == null)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Under any other command, a hit on any child element blocks the
                            // touch.
                            return false;
                        }

                    }
                }
                // Reached only when the touch is inside the outline, touches no mullion, and every
                // child element it hits was allowed.
                return true;
            }
            return false;

        }

        /// <summary>
        /// Creates a straight mullion through the mouse position, stretched between the nearest
        /// obstacle on each side. It starts from the inner faces of the two frame bars it would run
        /// between and lets GrowAnyBar replace either end with a closer corner bar or crossing
        /// mullion. The new bar goes into HBarList or VBarList and into HVBarList, and is
        /// cross-linked with each end it touches unless that end is a frame bar. The returned
        /// struct carries the bar and both end bars.
        /// </summary>
        public override BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            Bar _bar = null;
            AnyBarPtGroup minBarGroup = new AnyBarPtGroup();
            AnyBarPtGroup maxBarGroup = new AnyBarPtGroup();

            // Horizontal: each group holds (lower edge, centre, upper edge) on the inner face of
            // the left or right frame bar. Example: P1M.x 0, _frameWidthM 0.06, _mullionWidthM
            // 0.06, mouse y 0.8 give a start group at x 0.06 with y 0.77, 0.8 and 0.83.
            if (barType == BarPosition.Horizental)
            {
                minBarGroup = new AnyBarPtGroup(true,
                        new Vector2(P1M.x + _frameWidthM, mousePosition.y - 0.5f * _mullionWidthM),
                        new Vector2(P1M.x + _frameWidthM, mousePosition.y),
                        new Vector2(P1M.x + _frameWidthM, mousePosition.y + 0.5f * _mullionWidthM),
                        leftBar);
                maxBarGroup = new AnyBarPtGroup(true,
                    new Vector2(P2M.x - _frameWidthM, mousePosition.y - 0.5f * _mullionWidthM),
                    new Vector2(P2M.x - _frameWidthM, mousePosition.y),
                    new Vector2(P2M.x - _frameWidthM, mousePosition.y + 0.5f * _mullionWidthM),
                    rightBar);
                // Both groups are passed by ref so GrowAnyBar can swap either one for a closer
                // obstacle.
                GrowAnyBar(ref minBarGroup, ref maxBarGroup, LineBarType.Horizental, mousePosition);

                // leftPt of the start group and rightPt of the end group are the lower-left and
                // upper-right corners of the mullion's box.
                _bar = new Bar(BarPosition.Horizental,
                    BarCutType.Cut90,
                    minBarGroup.leftPt,
                    maxBarGroup.rightPt,
                    _mullionWidthM);

                HBarList.Add(_bar);
                HVBarList.Add(_bar);

                // Frame bars are recognised by reference; any other end, a corner bar or another
                // mullion, is linked both ways through the side lists.
                if (minBarGroup.attachBar != leftBar)
                {
                    _bar.LeftList.Add(minBarGroup.attachBar);
                    minBarGroup.attachBar.RightList.Add(_bar);
                }

                if (maxBarGroup.attachBar != rightBar)
                {
                    _bar.RightList.Add(maxBarGroup.attachBar);
                    maxBarGroup.attachBar.LeftList.Add(_bar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                // Vertical: each group holds (right edge, centre, left edge) on the inner face of
                // the bottom or top frame bar, so rightPt of the bottom group and leftPt of the
                // top group are the box's lower-left and upper-right corners.
                minBarGroup = new AnyBarPtGroup(true,
                    new Vector2(mousePosition.x + 0.5f * _mullionWidthM, P1M.y + _frameWidthM),
                    new Vector2(mousePosition.x, P1M.y + _frameWidthM),
                    new Vector2(mousePosition.x - 0.5f * _mullionWidthM, P1M.y + _frameWidthM),
                    bottomBar);
                maxBarGroup = new AnyBarPtGroup(true,
                    new Vector2(mousePosition.x + 0.5f * _mullionWidthM, P2M.y - _frameWidthM),
                    new Vector2(mousePosition.x, P2M.y - _frameWidthM),
                    new Vector2(mousePosition.x - 0.5f * _mullionWidthM, P2M.y - _frameWidthM),
                    topBar);
                GrowAnyBar(ref minBarGroup, ref maxBarGroup, LineBarType.Vertical, mousePosition);

                _bar = new Bar(BarPosition.Vertical,
                    BarCutType.Cut90,
                    minBarGroup.rightPt,
                    maxBarGroup.leftPt,
                    _mullionWidthM);
                VBarList.Add(_bar);
                HVBarList.Add(_bar);
                // Vertical mullions are linked through DownList and UpList.
                if (minBarGroup.attachBar != bottomBar)
                {
                    _bar.DownList.Add(minBarGroup.attachBar);
                    minBarGroup.attachBar.UpList.Add(_bar);
                }
                if (maxBarGroup.attachBar != topBar)
                {
                    _bar.UpList.Add(maxBarGroup.attachBar);
                    maxBarGroup.attachBar.DownList.Add(_bar);
                }
            }
            else
            {

            }

            // Only a horizontal or vertical request makes a bar; for any other barType _bar stays
            // null and the returned list holds the attachBar values of the two groups built with
            // the parameterless constructor.
            if (_bar != null)
            {
                _bar.OwnFrame = this;
                // The mullion is its own OwnElement and records this frame as OwnFrame.
                _bar.OwnElement = _bar;
            }
            // The list holds both end bars, frame bars included.
            List<CCBase> ccList = new List<CCBase>();
            ccList.Add(minBarGroup.attachBar);
            ccList.Add(maxBarGroup.attachBar);
            return new BarStruct(_bar, ccList);
        }

        /// <summary>
        /// Adds a glass pane filling the cell around the mouse position. GrowGlass fills in the
        /// cell's two corner points and the bars on its four sides; the corners are rounded with
        /// RoundM before the Glass is made. The pane is added to CCBaseList and linked into the
        /// side list of each bounding bar that is not a frame bar, and the returned struct carries
        /// the pane and every non-null bounding bar.
        /// </summary>
        public override CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            Vector2 p1M = Vector2.zero;
            Vector2 p2M = Vector2.zero;
            // These locals hide the frame's leftBar and rightBar fields, so the frame bars are
            // reached through this. in the comparisons below.
            Bar leftBar;
            Bar rightBar;
            Bar upBar;
            Bar downBar;
            GrowGlass(ref p1M, ref p2M, mousePosition, out leftBar, out rightBar, out upBar, out downBar);
            p1M = VirtualCCHelper.RoundM(p1M);
            p2M = VirtualCCHelper.RoundM(p2M);
            Glass _glass = null;
            _glass = new Glass(p1M, p2M, this);

            CCBaseList.Add(_glass);
            // A bounding bar that is the frame's own bar gets no link; any other records the glass
            // on the side facing it, e.g. a mullion on the left lists it in RightList.
            if (leftBar != this.leftBar)
            {
                leftBar.RightList.Add(_glass);
            }

            if (rightBar != this.rightBar)
            {
                rightBar.LeftList.Add(_glass);
            }
            if (upBar != this.topBar)
            {
                upBar.DownList.Add(_glass);
            }
            if (downBar != this.bottomBar)
            {
                downBar.UpList.Add(_glass);
            }

            if (_glass != null)
            {
                // The pane records this frame as OwnFrame and is its own OwnElement.
                _glass.OwnFrame = this;
                _glass.OwnElement = _glass;
            }
            // Frame bars are included here even though they were not linked.
            List<CCBase> ccList = new List<CCBase>();
            if (leftBar != null)
            {
                ccList.Add(leftBar);
            }

            if (rightBar != null)
            {
                ccList.Add(rightBar);
            }
            if (upBar != null)
            {
                ccList.Add(upBar);
            }
            if (downBar != null)
            {
                ccList.Add(downBar);
            }
            return new CCBaseStruct(_glass, ccList);
        }

        /// <summary>
        /// Recomputes each corner's Pos from the current P1M and P2M. Everything that builds corner
        /// or frame bars reads Pos, so this must run after P1M or P2M change and before CalFrameUC.
        /// </summary>
        protected void RefreshCorner()
        {
            uCorner0.Pos = GetAttachPt(UnfilledCornerAttachPos.LeftDown);
            uCorner1.Pos = GetAttachPt(UnfilledCornerAttachPos.LeftUp);
            uCorner2.Pos = GetAttachPt(UnfilledCornerAttachPos.RightDown);
            uCorner3.Pos = GetAttachPt(UnfilledCornerAttachPos.RightUp);
        }

        /// <summary>
        /// Maps a corner position to its frame point: LeftDown is P1M, RightUp is P2M, and the
        /// other two combine their coordinates. Example: P1M (0, 0) and P2M (2, 1.5) give LeftUp
        /// (0, 1.5) and RightDown (2, 0). Any other value falls back to P1M.
        /// </summary>
        Vector2 GetAttachPt(UnfilledCornerAttachPos _value)
        {
            if (_value == UnfilledCornerAttachPos.LeftDown)
            {
                return P1M;
            }
            else if (_value == UnfilledCornerAttachPos.LeftUp)
            {
                return new Vector2(P1M.x, P2M.y);
            }
            else if (_value == UnfilledCornerAttachPos.RightDown)
            {
                return new Vector2(P2M.x, P1M.y);
            }
            else if (_value == UnfilledCornerAttachPos.RightUp)
            {
                return P2M;
            }
            else
            {
                return P1M;
            }
        }

        /// <summary>
        /// Returns the points one corner contributes to CheckIn's outline. A Rectangle corner gives
        /// three points around the inner side of its cut-out, running from the frame side before
        /// the corner in the walk to the side after it, so the four lists join into one loop in the
        /// order LeftDown, LeftUp, RightUp, RightDown. A BevelEdge corner gives its two outer ends,
        /// a plain corner its Pos, and an OutArc corner no points. The offset is added in the
        /// LeftDown and LeftUp branches and to a plain corner's Pos.
        /// </summary>
        private List<Vector2> GetUCPtList(UnfilledCorner _unfilledCorner, Vector2 offset)
        {
            List<Vector2> svList = new List<Vector2>();
            Vector2 pointM = _unfilledCorner.Pos;
            if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    // LeftDown example: Pos (0, 0), WidthM and HeightM 0.4, _frameWidthM 0.06 give
                    // (0.46, 0.06), (0.46, 0.46) and (0.06, 0.46): where the vertical corner bar
                    // meets the bottom bar's inner edge, the corner bars' shared outer corner, and
                    // where the horizontal corner bar meets the left bar's inner edge.
                    Vector2 rightUpPointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 leftUpPointM = new Vector2(pointM.x + _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y + _frameWidthM);

                    // Order runs from the bottom side (rightMiddle) round to the left side
                    // (leftUp).
                    svList.Add(rightMiddlePointM + offset);
                    svList.Add(rightUpPointM + offset);
                    svList.Add(leftUpPointM + offset);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    // BevelEdge: left end then right end, following the walk direction.
                    svList.Add(leftVerJoinOffsetPointM + offset);
                    svList.Add(rightVerJoinOffsetPointM + offset);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
                else
                {
                    // Plain corner: the single frame point, moved by offset.
                    svList.Add(pointM + offset);
                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    Vector2 rightDownPointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 leftDownPointM = new Vector2(pointM.x + _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y - _frameWidthM);

                    // LeftUp order runs from the left side (leftDown) round to the top side
                    // (rightMiddle).
                    svList.Add(leftDownPointM + offset);
                    svList.Add(rightDownPointM + offset);
                    svList.Add(rightMiddlePointM + offset);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    svList.Add(leftVerJoinOffsetPointM + offset);
                    svList.Add(rightVerJoinOffsetPointM + offset);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
                else
                {
                    svList.Add(pointM + offset);
                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    Vector2 leftUpPointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 rightUpPointM = new Vector2(pointM.x - _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y + _frameWidthM);

                    // RightDown order runs from the right side (rightUp) round to the bottom side
                    // (leftMiddle).
                    svList.Add(rightUpPointM);
                    svList.Add(leftUpPointM);
                    svList.Add(leftMiddlePointM);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    svList.Add(leftVerJoinOffsetPointM);
                    svList.Add(rightVerJoinOffsetPointM);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
                else
                {
                    svList.Add(pointM + offset);
                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    Vector2 leftDownPointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 rightDownPointM = new Vector2(pointM.x - _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y - _frameWidthM);

                    // RightUp order runs from the top side (leftMiddle) round to the right side
                    // (rightDown).
                    svList.Add(leftMiddlePointM);
                    svList.Add(leftDownPointM);
                    svList.Add(rightDownPointM);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    svList.Add(leftVerJoinOffsetPointM);
                    svList.Add(rightVerJoinOffsetPointM);
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
                else
                {
                    svList.Add(pointM + offset);
                }
            }
            return svList;
        }

        /// <summary>
        /// Finds where a new mullion through the mouse would meet one corner's bar and returns that
        /// contact as an AnyBarPtGroup, or a group from the parameterless constructor when the
        /// mouse is outside the span that bar covers. Horizontal requests meet the corner's
        /// vertical side (rectangleVBar or the bevel) and vertical requests its horizontal side
        /// (rectangleHBar or the bevel). Within half a mullion of either end of the span the group
        /// is clamped so the mullion stays on the bar; otherwise it is centred on the mouse. OutArc
        /// corners produce no contact.
        /// </summary>
        private AnyBarPtGroup GetUCIntersectionPtList(UnfilledCorner _unfilledCorner, LineBarType _barType, Vector3 mousePosition)
        {
            Vector2 pointM = _unfilledCorner.Pos;
            if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftDown)
            {

                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    // LeftDown Rectangle: rightUpPointM is the corner bars' shared outer corner,
                    // rightMiddlePointM the foot of the vertical corner bar at the bottom bar's
                    // inner edge, and leftUpPointM the end of the horizontal corner bar at the
                    // left bar's inner edge.
                    Vector2 rightUpPointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 leftUpPointM = new Vector2(pointM.x + _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y + _frameWidthM);

                    if (_barType == LineBarType.Horizental)
                    {
                        // A horizontal mullion reaches the vertical corner bar's right face, x =
                        // rightUpPointM.x, only for mouse y strictly between its foot and top.
                        if (mousePosition.y > rightMiddlePointM.y && mousePosition.y < rightUpPointM.y)
                        {
                            // Near the top the mullion's upper edge is made flush with
                            // rightUpPointM. Example: Pos (0, 0), WidthM and HeightM 0.4,
                            // _frameWidthM and _mullionWidthM 0.06: the span is y 0.06 to 0.46,
                            // and mouse y 0.44, above 0.43, gives (0.46, 0.40), (0.46, 0.43),
                            // (0.46, 0.46).
                            if (mousePosition.y > rightUpPointM.y - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(rightUpPointM.x, rightUpPointM.y - _mullionWidthM),
                                    new Vector2(rightUpPointM.x, rightUpPointM.y - _mullionWidthM * 0.5f),
                                    rightUpPointM, _unfilledCorner.rectangleVBar));
                            }
                            else if (mousePosition.y < rightMiddlePointM.y + 0.5f * _mullionWidthM)
                            {
                                // Near the foot the mullion's lower edge sits on
                                // rightMiddlePointM.
                                return (new AnyBarPtGroup(true,
                                    rightMiddlePointM,
                                    new Vector2(rightMiddlePointM.x, rightMiddlePointM.y + _mullionWidthM * 0.5f),
                                    new Vector2(rightMiddlePointM.x, rightMiddlePointM.y + _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }
                            else
                            {
                                // Otherwise the group is centred on the mouse y.
                                return (new AnyBarPtGroup(true,
                                    new Vector2(rightUpPointM.x, mousePosition.y - 0.5f * _mullionWidthM),
                                    new Vector2(rightUpPointM.x, mousePosition.y),
                                    new Vector2(rightUpPointM.x, mousePosition.y + 0.5f * _mullionWidthM),
                                        _unfilledCorner.rectangleVBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        // A vertical mullion meets the horizontal corner bar's top face, y =
                        // rightUpPointM.y, for mouse x strictly between leftUpPointM.x and
                        // rightUpPointM.x; points run right edge, centre, left edge.
                        if (mousePosition.x > leftUpPointM.x && mousePosition.x < rightUpPointM.x)
                        {
                            if (mousePosition.x > rightUpPointM.x - 0.5f * _mullionWidthM)
                            {
                                // Near the outer corner the mullion's right edge is flush with
                                // rightUpPointM.x.
                                return (new AnyBarPtGroup(true,
                                    new Vector2(rightUpPointM.x, rightUpPointM.y),
                                    new Vector2(rightUpPointM.x - _mullionWidthM * 0.5f, rightUpPointM.y),
                                    new Vector2(rightUpPointM.x - _mullionWidthM, rightUpPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else if (mousePosition.x < leftUpPointM.x + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftUpPointM.x + _mullionWidthM, rightMiddlePointM.y),
                                    new Vector2(leftUpPointM.x + 0.5f * _mullionWidthM, leftUpPointM.y),
                                    new Vector2(leftUpPointM.x + _mullionWidthM, leftUpPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else
                            {
                                // Otherwise the group is centred on the mouse x.
                                return (new AnyBarPtGroup(true,
                                        new Vector2(mousePosition.x + 0.5f * _mullionWidthM, rightUpPointM.y),
                                        new Vector2(mousePosition.x, rightUpPointM.y),
                                        new Vector2(mousePosition.x - 0.5f * _mullionWidthM, rightUpPointM.y),
                                        _unfilledCorner.rectangleHBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // LeftDown BevelEdge: the inner edge line and the inner corners are rebuilt as
                    // in CalFrameUC. intersection0 lies on the line from the LeftPt end to Pos
                    // raised by _frameWidthM, intersection1 on the line from the RightPt end to
                    // Pos moved right by _frameWidthM.
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, leftVerJoinOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, rightVerJoinOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftVerJoinOffsetPointM.x, leftVerJoinOffsetPointM.y + _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM.x, pointM.y + _frameWidthM);

                    Vector2 source1AM = new Vector2(rightVerJoinOffsetPointM.x + _frameWidthM, rightVerJoinOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM.x + _frameWidthM, pointM.y);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    if (_barType == LineBarType.Horizental)
                    {
                        // A horizontal mullion can meet the bevel only for mouse y strictly
                        // between intersection0.y and intersection1.y.
                        if (mousePosition.y > intersection0.y && mousePosition.y < intersection1.y)
                        {

                            if (mousePosition.y > intersection1.y - 0.5f * _mullionWidthM)
                            {
                                // Each of the three heights becomes a horizontal line through x =
                                // 100 and x = -100, which is intersected with the bevel's inner
                                // line to give the mullion's lower edge, centre and upper edge on
                                // the slant. In this case the upper edge is clamped to
                                // intersection1.y.
                                Vector2 minPoint = new Vector2(100, intersection1.y - _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, intersection1.y - _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, intersection1.y);
                                Vector2 maxPoint1 = new Vector2(-100, intersection1.y);

                                Vector2 ptPoint = new Vector2(100, intersection1.y - 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection1.y - 0.5f * _mullionWidthM);
                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.y < intersection0.y + 0.5f * _mullionWidthM)
                            {
                                // Near intersection0 the lower edge is clamped to intersection0.y.
                                Vector2 minPoint = new Vector2(100, intersection0.y);
                                Vector2 minPoint1 = new Vector2(-100, intersection0.y);
                                Vector2 maxPoint = new Vector2(100, intersection0.y + _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, intersection0.y + _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, intersection0.y + 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection0.y + 0.5f * _mullionWidthM);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                // Otherwise centred on the mouse y.
                                Vector2 minPoint = new Vector2(100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, mousePosition.y + 0.5f * _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, mousePosition.y + 0.5f * _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, mousePosition.y);
                                Vector2 ptPoint1 = new Vector2(-100, mousePosition.y);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        // A vertical mullion can meet the bevel for mouse x strictly between
                        // intersection1.x and intersection0.x; vertical lines through y = 100 and
                        // y = -100 are intersected with the inner line to give right edge, centre
                        // and left edge.
                        if (mousePosition.x > intersection1.x && mousePosition.x < intersection0.x)
                        {
                            if (mousePosition.x > intersection0.x - 0.5f * _mullionWidthM)
                            {
                                // Near intersection0 the right edge is clamped to intersection0.x.
                                Vector2 minPoint = new Vector2(intersection0.x, 100);
                                Vector2 minPoint1 = new Vector2(intersection0.x, -100);
                                Vector2 maxPoint = new Vector2(intersection0.x - _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(intersection0.x - _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(intersection0.x - 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection0.x - 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.x < intersection1.x + 0.5f * _mullionWidthM)
                            {
                                // Near intersection1 the left edge is clamped to intersection1.x.
                                Vector2 minPoint = new Vector2(intersection1.x + _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(intersection1.x + _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(intersection1.x, 100);
                                Vector2 maxPoint1 = new Vector2(intersection1.x, -100);

                                Vector2 ptPoint = new Vector2(intersection1.x + 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection1.x + 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);

                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                // Otherwise centred on the mouse x.
                                Vector2 minPoint = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(mousePosition.x, 100);
                                Vector2 ptPoint1 = new Vector2(mousePosition.x, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.LeftUp)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    // LeftUp Rectangle: rightDownPointM is the corner bars' shared outer corner,
                    // rightMiddlePointM the top of the vertical corner bar at the top bar's inner
                    // edge, and leftDownPointM the end of the horizontal corner bar at the left
                    // bar's inner edge.
                    Vector2 rightDownPointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 leftDownPointM = new Vector2(pointM.x + _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 rightMiddlePointM = new Vector2(pointM.x + _unfilledCorner.WidthM + _frameWidthM, pointM.y - _frameWidthM);

                    if (_barType == LineBarType.Horizental)
                    {
                        // Horizontal mullions meet the vertical corner bar's right face between
                        // rightDownPointM.y and rightMiddlePointM.y, with end clamps mirrored top
                        // to bottom from LeftDown.
                        if (mousePosition.y > rightDownPointM.y && mousePosition.y < rightMiddlePointM.y)
                        {
                            if (mousePosition.y < rightDownPointM.y + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true, new Vector2(rightDownPointM.x, rightDownPointM.y), new Vector2(rightDownPointM.x, rightDownPointM.y + _mullionWidthM * 0.5f),
                                    new Vector2(rightDownPointM.x, rightDownPointM.y + _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }
                            else if (mousePosition.y > rightMiddlePointM.y - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true, new Vector2(rightDownPointM.x, rightMiddlePointM.y - _mullionWidthM), new Vector2(rightMiddlePointM.x, rightMiddlePointM.y - _mullionWidthM * 0.5f),
                                    rightMiddlePointM, _unfilledCorner.rectangleVBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true, new Vector2(rightDownPointM.x, mousePosition.y - 0.5f * _mullionWidthM), new Vector2(rightDownPointM.x, mousePosition.y),
                                    new Vector2(rightDownPointM.x, mousePosition.y + 0.5f * _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        // Vertical mullions meet the horizontal corner bar's lower face, y =
                        // rightDownPointM.y, for mouse x strictly between leftDownPointM.x and
                        // rightDownPointM.x.
                        if (mousePosition.x > leftDownPointM.x && mousePosition.x < rightDownPointM.x)
                        {
                            if (mousePosition.x > rightMiddlePointM.x - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true, new Vector2(rightDownPointM.x, rightDownPointM.y), new Vector2(rightDownPointM.x - _mullionWidthM * 0.5f, rightDownPointM.y),
                                    new Vector2(rightDownPointM.x - _mullionWidthM, rightDownPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else if (mousePosition.x < leftDownPointM.x + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true, new Vector2(leftDownPointM.x + _mullionWidthM, leftDownPointM.y), new Vector2(leftDownPointM.x + 0.5f * _mullionWidthM, leftDownPointM.y),
                                    new Vector2(leftDownPointM.x + _mullionWidthM, leftDownPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true, new Vector2(mousePosition.x + 0.5f * _mullionWidthM, rightDownPointM.y),
                                    new Vector2(mousePosition.x, rightDownPointM.y), new Vector2(mousePosition.x - 0.5f * _mullionWidthM, rightDownPointM.y),
                                    _unfilledCorner.rectangleHBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // LeftUp BevelEdge: intersection0 lies on the line from the LeftPt end to Pos
                    // moved right by _frameWidthM and intersection1 on the line from the RightPt
                    // end to Pos lowered by _frameWidthM; the horizontal range is intersection0.y
                    // to intersection1.y and the vertical range intersection0.x to
                    // intersection1.x.
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, leftVerJoinOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, rightVerJoinOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftVerJoinOffsetPointM.x + _frameWidthM, leftVerJoinOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM.x + _frameWidthM, pointM.y);

                    Vector2 source1AM = new Vector2(rightVerJoinOffsetPointM.x, rightVerJoinOffsetPointM.y - _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM.x, pointM.y - _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    if (_barType == LineBarType.Horizental)
                    {
                        if (mousePosition.y > intersection0.y && mousePosition.y < intersection1.y)
                        {

                            // Near intersection1 the upper edge is clamped to intersection1.y.
                            if (mousePosition.y > intersection1.y - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection1.y - _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, intersection1.y - _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, intersection1.y);
                                Vector2 maxPoint1 = new Vector2(-100, intersection1.y);

                                Vector2 ptPoint = new Vector2(100, intersection1.y - 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection1.y - 0.5f * _mullionWidthM);
                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.y < intersection0.y + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection0.y);
                                Vector2 minPoint1 = new Vector2(-100, intersection0.y);
                                Vector2 maxPoint = new Vector2(100, intersection0.y + _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, intersection0.y + _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, intersection0.y + 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection0.y + 0.5f * _mullionWidthM);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, mousePosition.y + 0.5f * _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, mousePosition.y + 0.5f * _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, mousePosition.y);
                                Vector2 ptPoint1 = new Vector2(-100, mousePosition.y);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        if (mousePosition.x > intersection0.x && mousePosition.x < intersection1.x)
                        {
                            // Near intersection1 the right edge is clamped to intersection1.x.
                            if (mousePosition.x > intersection1.x - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection1.x, 100);
                                Vector2 minPoint1 = new Vector2(intersection1.x, -100);
                                Vector2 maxPoint = new Vector2(intersection1.x - _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(intersection1.x - _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(intersection1.x - 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection1.x - 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.x < intersection0.x + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection0.x + _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(intersection0.x + _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(intersection0.x, 100);
                                Vector2 maxPoint1 = new Vector2(intersection0.x, -100);

                                Vector2 ptPoint = new Vector2(intersection0.x + 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection0.x + 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);

                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(mousePosition.x, 100);
                                Vector2 ptPoint1 = new Vector2(mousePosition.x, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightDown)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    // RightDown Rectangle: leftUpPointM is the corner bars' shared outer corner,
                    // leftMiddlePointM the foot of the vertical corner bar at the bottom bar's
                    // inner edge, and rightUpPointM the end of the horizontal corner bar at the
                    // right bar's inner edge. Mullions meet the vertical corner bar's left face or
                    // the horizontal corner bar's top face.
                    Vector2 leftUpPointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 rightUpPointM = new Vector2(pointM.x - _frameWidthM, pointM.y + _unfilledCorner.HeightM + _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y + _frameWidthM);

                    if (_barType == LineBarType.Horizental)
                    {
                        if (mousePosition.y > leftMiddlePointM.y && mousePosition.y < leftUpPointM.y)
                        {
                            // Near the top the mullion's upper edge is flush with leftUpPointM.y.
                            if (mousePosition.y > leftUpPointM.y - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftUpPointM.x, leftUpPointM.y - _mullionWidthM),
                                    new Vector2(leftUpPointM.x, leftUpPointM.y - _mullionWidthM * 0.5f),
                                    leftUpPointM, _unfilledCorner.rectangleVBar));
                            }
                            else if (mousePosition.y < leftMiddlePointM.y + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    leftMiddlePointM,
                                    new Vector2(leftMiddlePointM.x, leftMiddlePointM.y + _mullionWidthM * 0.5f),
                                    new Vector2(leftMiddlePointM.x, leftMiddlePointM.y + _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftUpPointM.x, mousePosition.y - 0.5f * _mullionWidthM),
                                    new Vector2(leftUpPointM.x, mousePosition.y),
                                    new Vector2(leftUpPointM.x, mousePosition.y + 0.5f * _mullionWidthM),
                                        _unfilledCorner.rectangleVBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        if (mousePosition.x > leftUpPointM.x && mousePosition.x < rightUpPointM.x)
                        {
                            // Near the outer corner the mullion's left edge is flush with
                            // leftUpPointM.x; points still run right edge, centre, left edge.
                            if (mousePosition.x < leftUpPointM.x + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftUpPointM.x + _mullionWidthM, leftUpPointM.y),
                                    new Vector2(leftUpPointM.x + _mullionWidthM * 0.5f, leftUpPointM.y),
                                    new Vector2(leftUpPointM.x, leftUpPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else if (mousePosition.x > rightUpPointM.x - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(rightUpPointM.x, leftMiddlePointM.y),
                                    new Vector2(rightUpPointM.x - 0.5f * _mullionWidthM, rightUpPointM.y),
                                    new Vector2(rightUpPointM.x - _mullionWidthM, rightUpPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true,
                                        new Vector2(mousePosition.x + 0.5f * _mullionWidthM, leftUpPointM.y),
                                        new Vector2(mousePosition.x, leftUpPointM.y),
                                        new Vector2(mousePosition.x - 0.5f * _mullionWidthM, leftUpPointM.y),
                                        _unfilledCorner.rectangleHBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // RightDown BevelEdge: intersection0 lies on the line from the LeftPt end to
                    // Pos moved left by _frameWidthM and intersection1 on the line from the
                    // RightPt end to Pos raised by _frameWidthM; the horizontal range is
                    // intersection1.y to intersection0.y and the vertical range intersection1.x to
                    // intersection0.x.
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, leftVerJoinOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, rightVerJoinOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftVerJoinOffsetPointM.x - _frameWidthM, leftVerJoinOffsetPointM.y);
                    Vector2 sourceBM = new Vector2(pointM.x - _frameWidthM, pointM.y);

                    Vector2 source1AM = new Vector2(rightVerJoinOffsetPointM.x, rightVerJoinOffsetPointM.y + _frameWidthM);
                    Vector2 source1BM = new Vector2(pointM.x, pointM.y + _frameWidthM);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    if (_barType == LineBarType.Horizental)
                    {
                        if (mousePosition.y > intersection1.y && mousePosition.y < intersection0.y)
                        {

                            // Near intersection0 the upper edge is clamped to intersection0.y.
                            if (mousePosition.y > intersection0.y - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection0.y - _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, intersection0.y - _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, intersection0.y);
                                Vector2 maxPoint1 = new Vector2(-100, intersection0.y);

                                Vector2 ptPoint = new Vector2(100, intersection0.y - 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection0.y - 0.5f * _mullionWidthM);
                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.y < intersection1.y + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection1.y);
                                Vector2 minPoint1 = new Vector2(-100, intersection1.y);
                                Vector2 maxPoint = new Vector2(100, intersection1.y + _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, intersection1.y + _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, intersection1.y + 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection1.y + 0.5f * _mullionWidthM);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, mousePosition.y + 0.5f * _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, mousePosition.y + 0.5f * _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, mousePosition.y);
                                Vector2 ptPoint1 = new Vector2(-100, mousePosition.y);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        if (mousePosition.x > intersection1.x && mousePosition.x < intersection0.x)
                        {
                            // Near intersection0 the right edge is clamped to intersection0.x.
                            if (mousePosition.x > intersection0.x - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection0.x, 100);
                                Vector2 minPoint1 = new Vector2(intersection0.x, -100);
                                Vector2 maxPoint = new Vector2(intersection0.x - _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(intersection0.x - _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(intersection0.x - 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection0.x - 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.x < intersection1.x + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection1.x + _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(intersection1.x + _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(intersection1.x, 100);
                                Vector2 maxPoint1 = new Vector2(intersection1.x, -100);

                                Vector2 ptPoint = new Vector2(intersection1.x + 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection1.x + 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);

                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(mousePosition.x, 100);
                                Vector2 ptPoint1 = new Vector2(mousePosition.x, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);

                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
            }
            else if (_unfilledCorner.AttachPos == UnfilledCornerAttachPos.RightUp)
            {
                if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.Rectangle)
                {
                    // RightUp Rectangle: leftDownPointM is the corner bars' shared outer corner,
                    // leftMiddlePointM the top of the vertical corner bar at the top bar's inner
                    // edge, and rightDownPointM the end of the horizontal corner bar at the right
                    // bar's inner edge. Mullions meet the vertical corner bar's left face or the
                    // horizontal corner bar's lower face.
                    Vector2 leftDownPointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 rightDownPointM = new Vector2(pointM.x - _frameWidthM, pointM.y - _unfilledCorner.HeightM - _frameWidthM);
                    Vector2 leftMiddlePointM = new Vector2(pointM.x - _unfilledCorner.WidthM - _frameWidthM, pointM.y - _frameWidthM);

                    if (_barType == LineBarType.Horizental)
                    {
                        if (mousePosition.y > leftDownPointM.y && mousePosition.y < leftMiddlePointM.y)
                        {
                            // Near the bottom of the span the mullion's lower edge sits on
                            // leftDownPointM.y.
                            if (mousePosition.y < leftDownPointM.y + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftDownPointM.x, leftDownPointM.y), new Vector2(leftDownPointM.x, leftDownPointM.y + _mullionWidthM * 0.5f),
                                    new Vector2(leftDownPointM.x, leftDownPointM.y + _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }
                            else if (mousePosition.y > leftMiddlePointM.y - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftDownPointM.x, leftMiddlePointM.y - _mullionWidthM),
                                    new Vector2(leftMiddlePointM.x, leftMiddlePointM.y - _mullionWidthM * 0.5f),
                                    new Vector2(leftMiddlePointM.x, leftMiddlePointM.y), _unfilledCorner.rectangleVBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftDownPointM.x, mousePosition.y - 0.5f * _mullionWidthM),
                                    new Vector2(leftDownPointM.x, mousePosition.y),
                                    new Vector2(leftDownPointM.x, mousePosition.y + 0.5f * _mullionWidthM), _unfilledCorner.rectangleVBar));
                            }

                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        if (mousePosition.x > leftDownPointM.x && mousePosition.x < rightDownPointM.x)
                        {
                            // Near the outer corner the mullion's left edge is flush with
                            // leftDownPointM.x.
                            if (mousePosition.x < leftDownPointM.x + 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(leftDownPointM.x + _mullionWidthM, leftDownPointM.y),
                                    new Vector2(leftDownPointM.x + _mullionWidthM * 0.5f, leftDownPointM.y),
                                    new Vector2(leftDownPointM.x, leftDownPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else if (mousePosition.x > rightDownPointM.x - 0.5f * _mullionWidthM)
                            {
                                return (new AnyBarPtGroup(true,
                                    new Vector2(rightDownPointM.x, rightDownPointM.y),
                                    new Vector2(rightDownPointM.x - 0.5f * _mullionWidthM, rightDownPointM.y),
                                    new Vector2(rightDownPointM.x - _mullionWidthM, rightDownPointM.y), _unfilledCorner.rectangleHBar));
                            }
                            else
                            {
                                return (new AnyBarPtGroup(true,
                                        new Vector2(mousePosition.x + 0.5f * _mullionWidthM, leftDownPointM.y),
                                        new Vector2(mousePosition.x, leftDownPointM.y),
                                        new Vector2(mousePosition.x - 0.5f * _mullionWidthM, leftDownPointM.y),
                                        _unfilledCorner.rectangleHBar));
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.BevelEdge)
                {
                    // RightUp BevelEdge: intersection0 lies on the line from the LeftPt end to Pos
                    // lowered by _frameWidthM and intersection1 on the line from the RightPt end
                    // to Pos moved left by _frameWidthM; the horizontal range is intersection1.y
                    // to intersection0.y and the vertical range intersection0.x to
                    // intersection1.x.
                    Vector2 leftVerJoinOffsetPointM = pointM + _unfilledCorner.LeftPtOffsetM;
                    Vector2 rightVerJoinOffsetPointM = pointM + _unfilledCorner.RightPtOffsetM;

                    Vector2 goal0AM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, leftVerJoinOffsetPointM, _frameWidthM);
                    Vector2 goal0BM = VirtualCCHelper.GetLineDownPt(leftVerJoinOffsetPointM, rightVerJoinOffsetPointM, rightVerJoinOffsetPointM, _frameWidthM);

                    Vector2 sourceAM = new Vector2(leftVerJoinOffsetPointM.x, leftVerJoinOffsetPointM.y - _frameWidthM);
                    Vector2 sourceBM = new Vector2(pointM.x, pointM.y - _frameWidthM);

                    Vector2 source1AM = new Vector2(rightVerJoinOffsetPointM.x - _frameWidthM, rightVerJoinOffsetPointM.y);
                    Vector2 source1BM = new Vector2(pointM.x - _frameWidthM, pointM.y);

                    Vector2 intersection0 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, sourceAM, sourceBM);
                    Vector2 intersection1 = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, source1AM, source1BM);

                    if (_barType == LineBarType.Horizental)
                    {
                        if (mousePosition.y > intersection1.y && mousePosition.y < intersection0.y)
                        {

                            // Near intersection0 the upper edge is clamped to intersection0.y.
                            if (mousePosition.y > intersection0.y - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection0.y - _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, intersection0.y - _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, intersection0.y);
                                Vector2 maxPoint1 = new Vector2(-100, intersection0.y);

                                Vector2 ptPoint = new Vector2(100, intersection0.y - 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection0.y - 0.5f * _mullionWidthM);
                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.y < intersection1.y + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(100, intersection1.y);
                                Vector2 minPoint1 = new Vector2(-100, intersection1.y);
                                Vector2 maxPoint = new Vector2(100, intersection1.y + _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, intersection1.y + _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, intersection1.y + 0.5f * _mullionWidthM);
                                Vector2 ptPoint1 = new Vector2(-100, intersection1.y + 0.5f * _mullionWidthM);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 minPoint1 = new Vector2(-100, mousePosition.y - 0.5f * _mullionWidthM);
                                Vector2 maxPoint = new Vector2(100, mousePosition.y + 0.5f * _mullionWidthM);
                                Vector2 maxPoint1 = new Vector2(-100, mousePosition.y + 0.5f * _mullionWidthM);

                                Vector2 ptPoint = new Vector2(100, mousePosition.y);
                                Vector2 ptPoint1 = new Vector2(-100, mousePosition.y);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                    else if (_barType == LineBarType.Vertical)
                    {
                        if (mousePosition.x > intersection0.x && mousePosition.x < intersection1.x)
                        {
                            // Near intersection1 the right edge is clamped to intersection1.x.
                            if (mousePosition.x > intersection1.x - 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection1.x, 100);
                                Vector2 minPoint1 = new Vector2(intersection1.x, -100);
                                Vector2 maxPoint = new Vector2(intersection1.x - _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(intersection1.x - _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(intersection1.x - 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection1.x - 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else if (mousePosition.x < intersection0.x + 0.5f * _mullionWidthM)
                            {
                                Vector2 minPoint = new Vector2(intersection0.x + _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(intersection0.x + _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(intersection0.x, 100);
                                Vector2 maxPoint1 = new Vector2(intersection0.x, -100);

                                Vector2 ptPoint = new Vector2(intersection0.x + 0.5f * _mullionWidthM, 100);
                                Vector2 ptPoint1 = new Vector2(intersection0.x + 0.5f * _mullionWidthM, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);

                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                            else
                            {
                                Vector2 minPoint = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, 100);
                                Vector2 minPoint1 = new Vector2(mousePosition.x + 0.5f * _mullionWidthM, -100);
                                Vector2 maxPoint = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, 100);
                                Vector2 maxPoint1 = new Vector2(mousePosition.x - 0.5f * _mullionWidthM, -100);

                                Vector2 ptPoint = new Vector2(mousePosition.x, 100);
                                Vector2 ptPoint1 = new Vector2(mousePosition.x, -100);

                                Vector2 minIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, minPoint, minPoint1);
                                Vector2 maxIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, maxPoint, maxPoint1);
                                Vector2 ptIntersect = VirtualCCHelper.GetIntersection(goal0AM, goal0BM, ptPoint, ptPoint1);
                                return new AnyBarPtGroup(true, minIntersect, ptIntersect, maxIntersect, _unfilledCorner.bevelEdgeBar);
                            }
                        }
                        else
                        {
                            return (new AnyBarPtGroup());
                        }
                    }
                }
                else if (_unfilledCorner.unfilledCornerType == UnfilledCornerType.OutArc)
                {

                }
            }

            // Reached for OutArc corners, for other corner types, and for a bar type that is
            // neither horizontal nor vertical: the same no-contact group as the out-of-range
            // cases.
            return new AnyBarPtGroup();
        }

        /// <summary>
        /// Finds where a new mullion through the mouse would meet an existing perpendicular
        /// mullion. A horizontal request needs mouse y strictly between the vertical mullion's
        /// P1M.y and P2M.y, and the group sits on the face toward the mouse: centre x plus half a
        /// mullion width when the mullion is left of the mouse, minus it when right. Example:
        /// centre x 1.0, _mullionWidthM 0.06, mouse (1.4, 0.8) give x 1.03 with y 0.77, 0.8, 0.83.
        /// A mouse exactly on the centre line gets the no-contact group.
        /// </summary>
        private AnyBarPtGroup GetBarIntersectionPtList(Bar _bar, LineBarType _barType, Vector3 mousePosition)
        {
            if (_barType == LineBarType.Horizental)
            {
                if (mousePosition.y > _bar.P1M.y && mousePosition.y < _bar.P2M.y)
                {
                    if (_bar.CenterPtM.x < mousePosition.x)
                    {
                        return (new AnyBarPtGroup(true,
                            new Vector2(_bar.CenterPtM.x + 0.5f * _mullionWidthM, mousePosition.y - 0.5f * _mullionWidthM),
                            new Vector2(_bar.CenterPtM.x + 0.5f * _mullionWidthM, mousePosition.y),
                            new Vector2(_bar.CenterPtM.x + 0.5f * _mullionWidthM, mousePosition.y + 0.5f * _mullionWidthM), _bar));
                    }
                    else if (_bar.CenterPtM.x > mousePosition.x)
                    {
                        return (new AnyBarPtGroup(true,
                            new Vector2(_bar.CenterPtM.x - 0.5f * _mullionWidthM, mousePosition.y - 0.5f * _mullionWidthM),
                            new Vector2(_bar.CenterPtM.x - 0.5f * _mullionWidthM, mousePosition.y),
                            new Vector2(_bar.CenterPtM.x - 0.5f * _mullionWidthM, mousePosition.y + 0.5f * _mullionWidthM), _bar));
                    }
                }
            }
            else if (_barType == LineBarType.Vertical)
            {
                // Vertical request: mouse x strictly inside the horizontal mullion's x range,
                // group on its upper face when the mullion is below the mouse and on its lower
                // face when above; points run right edge, centre, left edge.
                if (mousePosition.x > _bar.P1M.x && mousePosition.x < _bar.P2M.x)
                {
                    if (_bar.CenterPtM.y < mousePosition.y)
                    {
                        return (new AnyBarPtGroup(true,
                            new Vector2(mousePosition.x + 0.5f * _mullionWidthM, _bar.CenterPtM.y + 0.5f * _mullionWidthM),
                            new Vector2(mousePosition.x, _bar.CenterPtM.y + 0.5f * _mullionWidthM),
                            new Vector2(mousePosition.x - 0.5f * _mullionWidthM, _bar.CenterPtM.y + 0.5f * _mullionWidthM), _bar));
                    }
                    else if (_bar.CenterPtM.y > mousePosition.y)
                    {
                        return (new AnyBarPtGroup(true,
                            new Vector2(mousePosition.x + 0.5f * _mullionWidthM, _bar.CenterPtM.y - 0.5f * _mullionWidthM),
                            new Vector2(mousePosition.x, _bar.CenterPtM.y - 0.5f * _mullionWidthM),
                            new Vector2(mousePosition.x - 0.5f * _mullionWidthM, _bar.CenterPtM.y - 0.5f * _mullionWidthM), _bar));
                    }
                }
            }
            return new AnyBarPtGroup();
        }

        /// <summary>
        /// Narrows a new mullion's two end groups to the closest obstacles. For a horizontal
        /// mullion the left-side corners (uCorner0, uCorner1) may move the start group right and
        /// the right-side corners (uCorner2, uCorner3) may move the end group left; then each
        /// vertical mullion is checked and wins if it is closer than the current end and on the
        /// correct side of the mouse. Vertical mullions work the same way along y. Every candidate
        /// is rounded with UpdateAnyBarPtGroup before it is compared and stored.
        /// </summary>
        public virtual void GrowAnyBar(ref AnyBarPtGroup _minBar, ref AnyBarPtGroup _maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            if (_barType == LineBarType.Horizental)
            {
                AnyBarPtGroup tmpAnyBarPtGroup = GetUCIntersectionPtList(uCorner0, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup);

                // Corner candidates are compared on centre x alone, with no check of which side of
                // the mouse they lie on; a larger x than the current start means closer to the
                // mouse from the left.
                if (tmpAnyBarPtGroup.enable
                    && tmpAnyBarPtGroup.centerPt.x > _minBar.centerPt.x)
                {
                    _minBar = tmpAnyBarPtGroup;
                }

                AnyBarPtGroup tmpAnyBarPtGroup1 = GetUCIntersectionPtList(uCorner1, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup1);

                if (tmpAnyBarPtGroup1.enable
                    && tmpAnyBarPtGroup1.centerPt.x > _minBar.centerPt.x)
                {
                    _minBar = tmpAnyBarPtGroup1;
                }

                AnyBarPtGroup tmpAnyBarPtGroup2 = GetUCIntersectionPtList(uCorner2, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup2);

                // Right-side corners compete for the end group: a smaller x than the current end
                // wins.
                if (tmpAnyBarPtGroup2.enable
                    && tmpAnyBarPtGroup2.centerPt.x < _maxBar.centerPt.x)
                {
                    _maxBar = tmpAnyBarPtGroup2;
                }

                AnyBarPtGroup tmpAnyBarPtGroup3 = GetUCIntersectionPtList(uCorner3, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup3);

                if (tmpAnyBarPtGroup3.enable
                    && tmpAnyBarPtGroup3.centerPt.x < _maxBar.centerPt.x)
                {
                    _maxBar = tmpAnyBarPtGroup3;
                }

                // Each vertical mullion whose y range covers the mouse gives a contact on the face
                // toward the mouse. Example: start at x 0.06, mouse x 0.8, mullions centred at 0.5
                // and 1.2 with width 0.06: the face at 0.53 becomes the start and, if the end is
                // still further right, the face at 1.17 becomes the end.
                for (int i = 0; i < VBarList.Count; i++)
                {
                    AnyBarPtGroup tmpAnyBarPtGroup4 = GetBarIntersectionPtList(VBarList[i], _barType, mousePosition);
                    if (tmpAnyBarPtGroup4.enable)
                    {
                        UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup4);

                        if (tmpAnyBarPtGroup4.centerPt.x > _minBar.centerPt.x && tmpAnyBarPtGroup4.centerPt.x < mousePosition.x)
                        {
                            _minBar = tmpAnyBarPtGroup4;
                        }

                        if (tmpAnyBarPtGroup4.centerPt.x < _maxBar.centerPt.x && tmpAnyBarPtGroup4.centerPt.x > mousePosition.x)
                        {
                            _maxBar = tmpAnyBarPtGroup4;
                        }
                    }

                }
            }
            else if (_barType == LineBarType.Vertical)
            {
                // Vertical case: bottom corners uCorner0 and uCorner2 may raise the start group
                // and top corners uCorner1 and uCorner3 may lower the end group, compared on
                // centre y.
                AnyBarPtGroup tmpAnyBarPtGroup = GetUCIntersectionPtList(uCorner0, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup);

                if (tmpAnyBarPtGroup.enable
                    && tmpAnyBarPtGroup.centerPt.y > _minBar.centerPt.y)
                {
                    _minBar = tmpAnyBarPtGroup;
                }

                AnyBarPtGroup tmpAnyBarPtGroup1 = GetUCIntersectionPtList(uCorner2, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup1);

                if (tmpAnyBarPtGroup1.enable
                    && tmpAnyBarPtGroup1.centerPt.y > _minBar.centerPt.y)
                {
                    _minBar = tmpAnyBarPtGroup1;
                }

                AnyBarPtGroup tmpAnyBarPtGroup2 = GetUCIntersectionPtList(uCorner1, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup2);

                if (tmpAnyBarPtGroup2.enable
                    && tmpAnyBarPtGroup2.centerPt.y < _maxBar.centerPt.y)
                {
                    _maxBar = tmpAnyBarPtGroup2;
                }

                AnyBarPtGroup tmpAnyBarPtGroup3 = GetUCIntersectionPtList(uCorner3, _barType, mousePosition);
                UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup3);

                if (tmpAnyBarPtGroup3.enable
                    && tmpAnyBarPtGroup3.centerPt.y < _maxBar.centerPt.y)
                {
                    _maxBar = tmpAnyBarPtGroup3;
                }

                // Horizontal mullions whose x range covers the mouse give contacts on their upper
                // or lower face, accepted by the same nearest-on-each-side rule along y.
                for (int i = 0; i < HBarList.Count; i++)
                {
                    AnyBarPtGroup tmpAnyBarPtGroup4 = GetBarIntersectionPtList(HBarList[i], _barType, mousePosition);
                    if (tmpAnyBarPtGroup4.enable)
                    {
                        UpdateAnyBarPtGroup(ref tmpAnyBarPtGroup4);

                        if (tmpAnyBarPtGroup4.centerPt.y > _minBar.centerPt.y && tmpAnyBarPtGroup4.centerPt.y < mousePosition.y)
                        {
                            _minBar = tmpAnyBarPtGroup4;
                        }

                        if (tmpAnyBarPtGroup4.centerPt.y < _maxBar.centerPt.y && tmpAnyBarPtGroup4.centerPt.y > mousePosition.y)
                        {
                            _maxBar = tmpAnyBarPtGroup4;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rounds the three points of a group in place with RoundM; the group is passed by ref so
        /// the caller's variable changes, and enable and attachBar are left as they are.
        /// </summary>
        public virtual void UpdateAnyBarPtGroup(ref AnyBarPtGroup _targetAnyBarGroup)
        {
            _targetAnyBarGroup.leftPt = VirtualCCHelper.RoundM(_targetAnyBarGroup.leftPt);
            _targetAnyBarGroup.centerPt = VirtualCCHelper.RoundM(_targetAnyBarGroup.centerPt);
            _targetAnyBarGroup.rightPt = VirtualCCHelper.RoundM(_targetAnyBarGroup.rightPt);
        }
    }
}
