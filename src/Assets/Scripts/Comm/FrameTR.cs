/*
 * Models a window frame whose rectangular body carries a triangular gable of height
 * TriagnelHeightM, centred on its top edge, and keeps the four frame bars, the mullions and the
 * infill elements fitted to that shape. CalFrame creates the left, right, top and bottom bars, the
 * dimension labels and the optional wall. ReCal then reshapes those same objects in place and runs
 * UpdateJoinBar, ReCalWallHeight, ReCalWidth and ReCalHeight in that order; each pass edits
 * VBarList, HBarList and CCBaseList and then recalculates them. AddBar and AddGlass use GrowBar
 * and GrowGlass to find the free span around a world point, and clip anything reaching the top
 * onto the inner slope lines. CheckIn decides in screen space whether a touch lands on empty frame
 * area.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class FrameTR : Frame
    {
        /// <summary>
        /// Second triangle height in meters, exposed through TriagnelHeightMPre and, in
        /// millimeters, through TriagnelHeightMMPre; it starts at zero.
        /// </summary>
        protected float _triagnelHeightMPre = 0f;

        /// <summary>
        /// Height in meters of the gable above the rectangle's top edge, 0.4 by default. AddBar,
        /// AddGlass and ReCalHeight only clip to the slopes when its absolute value exceeds
        /// VirtualCCHelper.FloatEpsilon, so zero gives a plain rectangular top there.
        /// </summary>
        protected float _triagnelHeightM = 0.4f;

        /// <summary>
        /// Backing field for the QuaDrangleBarJoinType property. ReCal passes the enum value
        /// StraightInclined straight to UpdateBar rather than reading this field.
        /// </summary>
        private QuaDrangleBarJoinType quaDrangleBarJoinType;

        /// <summary>
        /// Dimension label for the gable height. CalFrame creates it, and ReCal moves and
        /// recalculates it together with the two other labels.
        /// </summary>
        public InfoLabel vTopHeightInfoLabel;

        /// <summary>
        /// Forwards the parameters and join type to Frame. TypeName is a plain string tag, the same
        /// kind of tag the recalculation code compares with "Glass" on infill elements.
        /// </summary>
        public FrameTR(FrameParameter frameParameter, BarJoinType _barJoinType)
            : base(frameParameter, _barJoinType)
        {
            TypeName = "FrameTR";
        }

        public QuaDrangleBarJoinType QuaDrangleBarJoinType
        {
            get
            {
                return quaDrangleBarJoinType;
            }

            set
            {
                quaDrangleBarJoinType = value;
            }
        }

        /// <summary>
        /// Gable height in meters. The setter only stores the value, so the bars, labels and infill
        /// follow it at the next CalFrame or ReCal.
        /// </summary>
        public float TriagnelHeightM
        {
            get
            {
                return _triagnelHeightM;
            }

            set
            {
                _triagnelHeightM = value;
            }
        }

        /// <summary>
        /// Millimeter view of the same field. The getter scales by 1000 and rounds with RoundMM,
        /// and the setter scales by 0.001 and rounds with RoundM. For example, writing 400 stores
        /// roughly 0.4 m, and reading gives 400 again.
        /// </summary>
        public float TriagnelHeightMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(_triagnelHeightM * 1000f);
            }

            set
            {
                _triagnelHeightM = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        /// <summary>
        /// Meter accessor for _triagnelHeightMPre; like TriagnelHeightM, it is a plain store that
        /// triggers no recalculation.
        /// </summary>
        public float TriagnelHeightMPre
        {
            get
            {
                return _triagnelHeightMPre;
            }

            set
            {
                _triagnelHeightMPre = value;
            }
        }

        /// <summary>
        /// Millimeter accessor for _triagnelHeightMPre, with the same scaling and rounding as
        /// TriagnelHeightMM.
        /// </summary>
        public float TriagnelHeightMMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(_triagnelHeightMPre * 1000f);
            }

            set
            {
                _triagnelHeightMPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        /// <summary>
        /// The displayed width is just the frame width, because the gable's apex sits at the middle
        /// of the top edge and adds nothing sideways.
        /// </summary>
        public override float KShowWidth
        {
            get
            {
                return WidthM;
            }
        }

        /// <summary>
        /// The displayed height adds the gable to the rectangle; for example, HeightM 1.0 and
        /// TriagnelHeightM 0.4 give 1.4.
        /// </summary>
        public override float KShowHeight
        {
            get
            {
                return HeightM + TriagnelHeightM;
            }
        }

        /// <summary>
        /// Builds the four frame bars, adds them to FrameBarList, and creates the three dimension
        /// labels and, if enabled, the brick wall. ReCal later reshapes exactly these bar and label
        /// instances through UpdateBar and UpdateLabel, so CalFrame has to run first. Every call
        /// appends four more entries to FrameBarList.
        /// </summary>
        public override void CalFrame()
        {
            // Half the width is the x distance from P1M to the apex, and it is used as the apex x
            // in the slope vectors below.
            float horBarCutHalfWidth = 0.5f * WidthM;//宽
            float verBarCutHalfHeight = 0.5f * HeightM;//高
            // The cut type defaults to 45 degrees; only StraightH and Boltism switch it to 90
            // degrees, and every other join type keeps the default.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.Boltism)
            {
                barCutType = BarCutType.Cut90;
            }
            // Profile width of the frame bars, used to inset every bar from the outer outline.
            float barWidthM = _frameWidthM;
            // delta1 runs from the rectangle's top-left corner up to the apex, and delta2 runs
            // from the apex down to the top-right corner. With WidthM 1.2 and TriagnelHeightM 0.4,
            // delta1 is (0.6, 0.4) and delta2 is (0.6, -0.4), so each slope makes atan(0.4 / 0.6),
            // about 33.7 degrees, with the horizontal.
            Vector2 delta1 = new Vector2(P1M.x + horBarCutHalfWidth, P1M.y + HeightM + TriagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);
            Vector2 delta2 = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + horBarCutHalfWidth, P1M.y + HeightM + TriagnelHeightM);
            Vector2 vSlope = new Vector2(1, 0);
            // The side bars receive these slope angles, and the bottom bar receives 0. The angles
            // are in degrees, since the rest of the class passes AngleBetween results through
            // ConvertDegreesToRadians.
            float leftAngle = VirtualCCHelper.AngleBetween(vSlope, delta1);
            float rightAngle = VirtualCCHelper.AngleBetween(vSlope, delta2);
            if (barCutType == BarCutType.Cut45)//45
            {
                // With 45-degree joins, the side bars and the bottom bar all start at P1M and run
                // the full height or width. The top bar is a FoldingBar built from the rectangle's
                // top strip plus the gable height.
                leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), barWidthM, leftAngle, TopslopeArea.FrameNormal);
                rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), barWidthM, rightAngle, TopslopeArea.FrameNormal);
                topBar = new FoldingBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), barWidthM, _triagnelHeightM);
                bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), barWidthM, 0f, TopslopeArea.FrameNormal);
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.Boltism)
                {
                    // Boltism: the side bars run the full height, and the bottom bar is shortened
                    // by one bar width at each end so it fits between them. The top bar is still
                    // built with a 45-degree cut.
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), barWidthM, leftAngle, TopslopeArea.FrameNormal);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), barWidthM, rightAngle, TopslopeArea.FrameNormal);
                    topBar = new Bar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + barWidthM, P1M.y), new Vector2(P1M.x + WidthM - barWidthM, P1M.y + barWidthM), barWidthM, 0f, TopslopeArea.FrameNormal);
                }
                else if (BarJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the side bars start one bar width up, resting on a full-width
                    // bottom bar. The top bar again uses a 45-degree cut.
                    leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + barWidthM), new Vector2(P1M.x + barWidthM, P1M.y + HeightM), barWidthM, leftAngle, TopslopeArea.FrameNormal);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y + barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), barWidthM, rightAngle, TopslopeArea.FrameNormal);
                    topBar = new Bar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), barWidthM, 0f, TopslopeArea.FrameNormal);
                }
                else
                {
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), barWidthM, leftAngle, TopslopeArea.FrameNormal);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), barWidthM, rightAngle, TopslopeArea.FrameNormal);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), barWidthM, 0f, TopslopeArea.FrameNormal);
                }
            }
            // FrameBarList keeps the order left, right, top, bottom, and each bar's OwnElement is
            // pointed back at this frame.
            FrameBarList.Add(leftBar);
            FrameBarList.Add(rightBar);
            FrameBarList.Add(topBar);
            FrameBarList.Add(bottomBar);
            FrameBarList.ForEach(_bar => { _bar.OwnElement = this; });
            // The bottom label measures the width along y = P1M.y, and the right label measures
            // the rectangle height along x = P2M.x; the gable's height has its own label.
            hDownInfoLabel = new InfoLabel(P1M, new Vector2(P2M.x, P1M.y), InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            vRightInfoLabel = new InfoLabel(new Vector2(P2M.x, P1M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);

            // The gable label runs from (P1M.x, P2M.y) to (P2M.x, P2M.y + _triagnelHeightM), so
            // its vertical extent equals the gable height.
            vTopHeightInfoLabel = new InfoLabel(new Vector2(P1M.x, P2M.y), new Vector2(P2M.x, P2M.y + _triagnelHeightM), InfoLabelType.Level3, InfoLabelDirection.VerticalRight);
            // When shown, the wall is the rectangle from the world origin to (P2M.x, P1M.y),
            // reaching up to the frame's bottom edge.
            if (wallShow)
            {
                brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }
        }

        /// <summary>
        /// Refits the bars made by CalFrame to the current position and size, then brings the
        /// labels, the wall, the mullions and the infill along. The last four calls depend on their
        /// order. ReCalWallHeight shifts everything by WallHeightOffset first. ReCalWidth then
        /// rescales x positions against the old frame values. ReCalHeight removes the offset that
        /// ReCalWallHeight just added before rescaling y, then clips tops to the gable.
        /// </summary>
        public override void ReCal()
        {
            // This choice has to agree with the one in CalFrame, so that each bar is updated into
            // the same layout it was built with.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)//45
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.Boltism)
            {
                barCutType = BarCutType.Cut90;
            }
            float barWidthM = _frameWidthM;

            float convertY = 0.5f * barWidthM;
            float horBarCutHalfLength = 0.5f * WidthM;//宽
            float verBarCutHalfLength = 0.5f * HeightM;//高
            // A flat top makes the slope vectors horizontal, and later sin(angle) divisions would
            // approach zero. In that case ReCalHeight skips its slope clipping.
            Vector2 delta1 = new Vector2(P1M.x + horBarCutHalfLength, P1M.y + HeightM + TriagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);
            Vector2 delta2 = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + horBarCutHalfLength, P1M.y + HeightM + TriagnelHeightM);
            Vector2 vSlope = new Vector2(1, 0);
            float angle1 = VirtualCCHelper.AngleBetween(vSlope, delta1);
            float angle2 = VirtualCCHelper.AngleBetween(vSlope, delta2);
            if (barCutType == BarCutType.Cut45)//45
            {
                // The geometry mirrors CalFrame case for case. Every UpdateBar call here passes
                // QuaDrangleBarJoinType.StraightInclined whatever the join type, and the top bar
                // again gets _triagnelHeightM.
                leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), angle1,QuaDrangleBarJoinType.StraightInclined);
                rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), angle2, QuaDrangleBarJoinType.StraightInclined);
                topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM, QuaDrangleBarJoinType.StraightInclined);
                bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), 0f, QuaDrangleBarJoinType.StraightInclined);
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.Boltism)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), angle1, QuaDrangleBarJoinType.StraightInclined);
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), angle2, QuaDrangleBarJoinType.StraightInclined);
                    topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM, QuaDrangleBarJoinType.StraightInclined);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + barWidthM, P1M.y), new Vector2(P1M.x + WidthM - barWidthM, P1M.y + barWidthM), 0f, QuaDrangleBarJoinType.StraightInclined);
                }
                else if (BarJoinType == BarJoinType.StraightH)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + barWidthM), new Vector2(P1M.x + barWidthM, P1M.y + HeightM), angle1, QuaDrangleBarJoinType.StraightInclined);
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y + barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), angle2, QuaDrangleBarJoinType.StraightInclined);
                    topBar.UpdateBar(BarPosition.Top, BarCutType.Cut45, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM, QuaDrangleBarJoinType.StraightInclined);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), 0f, QuaDrangleBarJoinType.StraightInclined);
                }
                else
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidthM, P1M.y + HeightM), angle1, QuaDrangleBarJoinType.StraightInclined);
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + WidthM - barWidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM), angle2, QuaDrangleBarJoinType.StraightInclined);
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + HeightM - barWidthM), new Vector2(P1M.x + WidthM, P1M.y + HeightM), _triagnelHeightM, QuaDrangleBarJoinType.StraightInclined);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + WidthM, P1M.y + barWidthM), 0f, QuaDrangleBarJoinType.StraightInclined);
                }
            }
            // Each frame bar is recalculated only after all four have received their new corners.
            FrameBarList.ForEach(_bar =>
            {
                _bar.ReCal();
            });
            // Label endpoints are rebuilt from P1M, WidthM and HeightM to the same places CalFrame
            // chose, and each label then recalculates.
            hDownInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x + WidthM, P1M.y));
            vRightInfoLabel.UpdateLabel(new Vector2(P1M.x + WidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM));
            vTopHeightInfoLabel.UpdateLabel(new Vector2(P1M.x, P2M.y), new Vector2(P2M.x, P2M.y + _triagnelHeightM));
            hDownInfoLabel.ReCal();
            vRightInfoLabel.ReCal();
            vTopHeightInfoLabel.ReCal();
            if (wallShow)
            {
                // The cast to Vector2 drops the 0.01 z, so only x and y reach UpdateWall. Here the
                // lower corner is (P1M.x, 0), whereas CalFrame used the origin.
                brickWall.UpdateWall((Vector2)new Vector3(P1M.x, 0, 0.01f), (Vector2)new Vector3(P1M.x + WidthM, P1M.y, 0.01f));
                brickWall.ReCal();
            }
            // UpdateJoinBar comes from Frame and runs before the three passes over the inner
            // parts.
            UpdateJoinBar();
            ReCalWallHeight();
            ReCalWidth();
            ReCalHeight();
        }

        /// <summary>
        /// Moves every mullion and infill element by WallHeightOffset, then recalculates them all.
        /// A glass pane with a VertexArray gets each vertex shifted before its P1M and P2M are
        /// shifted, so its outline and its bounds move together; other elements only move their two
        /// corners. All moves finish before any ReCal, so each recalculation sees the fully shifted
        /// layout.
        /// </summary>
        void ReCalWallHeight()
        {
            Vector2 wallHeightOffset = WallHeightOffset;
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
            }));
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                b.UpdateBar(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                if (b.TypeName == "Glass")
                {
                    if (b.VertexArray != null)
                    {
                        // Shifted copies of the vertices are collected in a new list and handed to
                        // UpdateSize, which replaces the polygon.
                        List<Vector2> listArray = new List<Vector2>();
                        b.VertexArray.ForEach(new Action<Vector2>((x) => { listArray.Add(x + wallHeightOffset); }));
                        b.UpdateSize(listArray);
                        b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
                    }
                    else
                    {
                        b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
                    }
                }
                else
                {
                    b.UpdateSize(b.P1M + wallHeightOffset, b.P2M + wallHeightOffset);
                }
            }));
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                b.ReCal();
            }));
        }

        /// <summary>
        /// Adapts the inner parts to a width change by comparing against the pre-change values
        /// P1MPre, P2MPre, WidthMPre, LeftXOffsetMPre and RightXOffsetMPre. Vertical mullions keep
        /// their proportional x position. Horizontal mullions and infill only move an end that was
        /// flush with the old inner face of a side bar; ends that sit elsewhere are left as they
        /// are.
        /// </summary>
        void ReCalWidth()
        {
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                // newWidthPer is the mullion centre's fraction of the old width. For example, an
                // old frame at x 0 with WidthMPre 1.2 and a mullion centred at 0.6 gives 0.5. A
                // new WidthM of 1.5 with _mullionWidthM 0.05 then makes the bar span 0.725 to
                // 0.775. A WidthMPre of zero makes the float fraction infinite or NaN.
                float newWidthPer = ((b.P1M.x + b.P2M.x) * 0.5f - P1MPre.x) / WidthMPre;
                b.UpdateBar(new Vector2((float)(P1M.x + newWidthPer * WidthM - 0.5f * _mullionWidthM), b.P1M.y), new Vector2((float)(P1M.x + newWidthPer * WidthM + 0.5f * _mullionWidthM), b.P2M.y));
            }));
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                // The left end counts as flush when it equals P1MPre.x + _frameWidthM +
                // LeftXOffsetMPre within FloatEpsilon. It then moves to the same kind of offset
                // from the new P1M, using the current LeftXOffsetM.
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2((float)(P1M.x + _frameWidthM + LeftXOffsetM), b.P1M.y), b.P2M);
                }
                // The right end is flush when P2M.x + _frameWidthM + RightXOffsetMPre equals
                // P2MPre.x within FloatEpsilon. It then moves to the new inner face minus
                // RightXOffsetM. A part spanning the whole frame can have both ends moved.
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2((float)(P1M.x + WidthM - _frameWidthM - RightXOffsetM), b.P2M.y));
                }
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                // Infill uses the same two flush tests as the horizontal mullions.
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2((float)(P1M.x + _frameWidthM + LeftXOffsetM), b.P1M.y), b.P2M);
                }
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    // On the right edge, glass moves to P1M.x + WidthM - _frameWidthM without
                    // subtracting RightXOffsetM, while other elements do subtract it.
                    if (b.TypeName == "Glass")
                    {
                        if (b.VertexArray != null)
                        {
                            List<Vector2> listArray = new List<Vector2>();
                            // maxX is read before UpdateSize changes P2M. Only the vertices on the
                            // old right bound move to the new inner face, so the left vertices and
                            // any sloped top points on the left stay put.
                            float maxX = b.P2M.x;
                            b.VertexArray.ForEach(new Action<Vector2>((pt) =>
                            {
                                if (Math.Abs(pt.x - maxX) <= VirtualCCHelper.FloatEpsilon)
                                {
                                    listArray.Add(new Vector2(P1M.x + WidthM - _frameWidthM, pt.y));
                                }
                                else
                                {
                                    listArray.Add(pt);
                                }
                            }));
                            b.UpdateSize(listArray);
                            b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
                        }
                        else
                        {
                            b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM, b.P2M.y));
                        }
                    }
                    else
                    {
                        b.UpdateSize(b.P1M, new Vector2((float)(P1M.x + WidthM - _frameWidthM - RightXOffsetM), b.P2M.y));
                    }
                }
            }));
            // Recalculation follows once all three lists have their new ends.
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                b.ReCal();
            }));
        }

        /// <summary>
        /// Adapts the inner parts to a height change and to the gable. Horizontal mullions keep
        /// their proportional y. Vertical mullions and infill whose top reached the old rectangle
        /// top are then clipped to the inner slope line of the half they stand in, and polygon
        /// glass gets new vertices along that line.
        /// </summary>
        void ReCalHeight()
        {
            // convertY is the wall offset that ReCalWallHeight has already added to every bar.
            // Subtracting it first means the ratio below is taken from the bar's unshifted
            // position relative to P1MPre.
            float convertY = WallHeightOffset.y;
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                // For example, P1MPre.y 0, HeightMPre 1.0, no wall offset and a bar centred at 0.5
                // give newHeightPer 0.5. A new HeightM of 1.2 then centres the bar at P1M.y + 0.6,
                // half a mullion width either side.
                float newHeightPer = ((b.P1M.y + b.P2M.y) * 0.5f - convertY - P1MPre.y) / HeightMPre;
                b.UpdateBar(new Vector2(b.P1M.x, (float)(P1M.y + newHeightPer * HeightM - 0.5f * _mullionWidthM)), new Vector2(b.P2M.x, (float)(P1M.y + newHeightPer * HeightM + 0.5f * _mullionWidthM)));
            }));
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                // Only vertical mullions whose top reached P1MPre.y + HeightMPre are re-clipped;
                // shorter ones keep their top. The side is chosen by the bar's right edge: at or
                // left of the centre it follows the left slope, otherwise the right slope.
                if (Math.Abs(_triagnelHeightM) > VirtualCCHelper.FloatEpsilon && b.P2M.y >= HeightMPre + P1MPre.y)
                {
                    if (b.P2M.x <= P1M.x + WidthM * 0.5f)
                    {
                        // The inner slope line is the outer slope moved along the top edge by
                        // _frameWidthM / sin(angle), which puts it one frame width away measured
                        // at right angles. ptOuterA and a unit step ptOuterB define it, and two
                        // points at y 1 and 0 define the vertical x = b.P2M.x; their intersection
                        // is the new top. Example: WidthM 1.2, HeightM 1.0, gable 0.4, frame width
                        // 0.06, origin P1M: sin ≈ 0.555, ptOuterA ≈ (0.108, 1.0), and x = 0.35
                        // meets it near y 1.161.
                        Vector2 delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        float angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(b.P2M.x, 1);
                        Vector2 ptCenterB = new Vector2(b.P2M.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        b.UpdateBar(b.P1M, ptJoint, angle);
                        #endregion
                    }
                    else
                    {
                        // The right half uses the falling slope from the apex to the top-right
                        // corner, with ptOuterA measured from that corner by _frameWidthM /
                        // sin(angle). The sign of the sine, taken from the angle AngleBetween
                        // returns for this downward vector, decides which way the shift goes.
                        Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        float angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(b.P2M.x, 1);
                        Vector2 ptCenterB = new Vector2(b.P2M.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        b.UpdateBar(b.P1M, ptJoint, angle);
                        #endregion
                    }
                }
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                // Infill is clipped when its top is within one frame width of the old rectangle
                // top, so an element ending at the top bar's inner face qualifies. Three
                // independent tests follow: wholly in the left half, wholly in the right half, or
                // spanning the centre line.
                if (Math.Abs(_triagnelHeightM) > VirtualCCHelper.FloatEpsilon && b.P2M.y + _frameWidthM >= P1MPre.y + HeightMPre)
                {
                    if (b.P2M.x <= P1M.x + WidthM * 0.5f)
                    {
                        Vector2 delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        float angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(b.P2M.x, 1);
                        Vector2 ptCenterB = new Vector2(b.P2M.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        // ptDown is where the element's left edge meets the same slope line,
                        // giving the polygon's upper-left corner.
                        Vector2 ptDownCenterA = new Vector2(b.P1M.x, 1);
                        Vector2 ptDownCenterB = new Vector2(b.P1M.x, 0);
                        Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptDownCenterA, ptDownCenterB);
                        if (b.TypeName == "Glass")
                        {
                            if (b.VertexArray != null)
                            {
                                // The vertices are listed as bottom and top of the left edge, then
                                // bottom and top of the right edge. The list call sets the shape,
                                // and the second UpdateSize sets the bounds, with ptJoint as the
                                // upper corner and the slope angle.
                                List<Vector2> listArray = new List<Vector2>();
                                listArray.Add(new Vector2(b.P1M.x, b.P1M.y));
                                listArray.Add(ptDown);
                                listArray.Add(new Vector2(b.P2M.x, b.P1M.y));
                                listArray.Add(ptJoint);
                                b.UpdateSize(listArray);
                                b.UpdateSize(b.P1M, ptJoint, angle);
                            }
                            else
                            {
                                b.UpdateSize(b.P1M, ptJoint, angle);
                            }
                        }
                        else
                        {
                            b.UpdateSize(b.P1M, ptJoint, angle);
                        }
                        #endregion
                    }
                    // Right-half infill follows the falling slope, with the same corner
                    // construction and vertex order as the left half.
                    if (b.P1M.x >= P1M.x + WidthM * 0.5f)
                    {
                        Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        float angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(b.P2M.x, 1);
                        Vector2 ptCenterB = new Vector2(b.P2M.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        Vector2 ptDownCenterA = new Vector2(b.P1M.x, 1);
                        Vector2 ptDownCenterB = new Vector2(b.P1M.x, 0);
                        Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptDownCenterA, ptDownCenterB);
                        if (b.TypeName == "Glass")
                        {
                            if (b.VertexArray != null)
                            {
                                List<Vector2> listArray = new List<Vector2>();
                                listArray.Add(new Vector2(b.P1M.x, b.P1M.y));
                                listArray.Add(ptDown);
                                listArray.Add(new Vector2(b.P2M.x, b.P1M.y));
                                listArray.Add(ptJoint);
                                b.UpdateSize(listArray);
                                b.UpdateSize(b.P1M, ptJoint, angle);
                            }
                            else
                            {
                                b.UpdateSize(b.P1M, ptJoint, angle);
                            }
                        }
                        else
                        {
                            b.UpdateSize(b.P1M, ptJoint, angle);
                        }
                        #endregion
                    }
                    // Spanning element: ptJoint comes from the right slope at the right edge,
                    // ptDown from the left slope at the left edge, and ptDownCenter from the right
                    // slope at the centre line, which gives the vertex below the apex.
                    if (b.P1M.x < P1M.x + WidthM * 0.5f)
                    {
                        if (b.P2M.x > P1M.x + WidthM * 0.5f)
                        {
                            Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                            #region 第一个凹角
                            #region 求角度
                            Vector2 vSlope = new Vector2(1, 0);
                            float angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                            Vector2 ptCenterA = new Vector2(b.P2M.x, 1);
                            Vector2 ptCenterB = new Vector2(b.P2M.x, 0);
                            Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                            #endregion

                            #region 求角度
                            // delta and angle are reused for the left slope, so after this block
                            // angle holds the left slope's value, and that value reaches the final
                            // UpdateSize calls.
                            delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterAA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterBB = new Vector2((float)(ptOuterAA.x + Math.Cos(rad)), (float)(ptOuterAA.y + Math.Sin(rad)));
                            Vector2 ptCenterAA = new Vector2(b.P1M.x, 1);
                            Vector2 ptCenterBB = new Vector2(b.P1M.x, 0);
                            Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterAA, ptOuterBB, ptCenterAA, ptCenterBB);
                            #endregion
                            #endregion

                            #region 第二个凹角
                            // These two points describe the vertical centre line x = P1M.x +
                            // WidthM / 2, which is crossed with the right-slope line from the
                            // first block.
                            Vector2 ptCenterDown = new Vector2(P1M.x + WidthM * 0.5f, 1);
                            Vector2 ptCenterUp = new Vector2(P1M.x + WidthM * 0.5f, 0);
                            Vector2 ptDownCenter = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterDown, ptCenterUp);
                            if (b.TypeName == "Glass")
                            {
                                #region 环切
                                if (b.VertexArray != null)
                                {
                                    // Eight vertices as bottom/top pairs: the left edge, the
                                    // centre line, the centre line again, and the right edge; the
                                    // centre pair appears twice.
                                    List<Vector2> listArray = new List<Vector2>();
                                    listArray.Add(new Vector2(b.P1M.x, b.P1M.y));
                                    listArray.Add(ptDown);
                                    listArray.Add(new Vector2(P1M.x + WidthM * 0.5f, b.P1M.y));
                                    listArray.Add(ptDownCenter);
                                    listArray.Add(new Vector2(P1M.x + WidthM * 0.5f, b.P1M.y));
                                    listArray.Add(ptDownCenter);
                                    listArray.Add(new Vector2(b.P2M.x, b.P1M.y));
                                    listArray.Add(ptJoint);
                                    b.UpdateSize(listArray);
                                    b.UpdateSize(b.P1M, ptJoint, angle);
                                }
                                else
                                {
                                    b.UpdateSize(b.P1M, ptJoint, angle);
                                }
                                #endregion
                            }
                            else
                            {
                                b.UpdateSize(b.P1M, ptJoint, angle);
                            }
                            #endregion
                        }
                    }
                }
            }));
            VBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            HBarList.ForEach(new Action<Bar>((b) =>
            {
                b.ReCal();
            }));
            CCBaseList.ForEach(new Action<CCBase>((b) =>
            {
                b.ReCal();
            }));
        }

        /// <summary>
        /// Screen-space hit test. Inset outline points are projected with Camera.main; the touch
        /// must fall inside the resulting polygon and must not land on any mullion or infill
        /// element. Creating glass or mullions uses a five-point outline that reaches into the
        /// gable, and other commands use the four-point rectangle. Returns true only when the touch
        /// is inside and clear of everything.
        /// </summary>
        public override bool CheckIn(Vector3 touchPt)
        {
            // With fw as _frameWidthM and h as HalfMullionWidthM, the points are P1M3 plus (fw,
            // fw+h), (W-fw-h, fw+h), (W-fw-h, H-fw-h) and (fw+h, H-fw-h). The gable point is
            // (W/2-fw-h, H+gable-fw-h).
            Vector3 vSecurityLeftTop = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM, _frameWidthM + HalfMullionWidthM, 0));
            Vector3 vSecurityRightTop = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM, _frameWidthM + HalfMullionWidthM, 0) - new Vector3(_frameWidthM + HalfMullionWidthM, 0, 0));
            Vector3 vSecurityLeftBottom = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM + HalfMullionWidthM, HeightM - (_frameWidthM + HalfMullionWidthM), 0));
            Vector3 vSecurityRightBottom = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM, HeightM - (_frameWidthM + HalfMullionWidthM), 0) - new Vector3(_frameWidthM + HalfMullionWidthM, 0, 0));
            Vector3 vSecurityTopTriagnelMiddle = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(WidthM * 0.5f, HeightM + _triagnelHeightM - (_frameWidthM + HalfMullionWidthM), 0) - new Vector3(_frameWidthM + HalfMullionWidthM, 0, 0));
            Vector2 vSecurityLeftTopVector2 = new Vector2(vSecurityLeftTop.x, vSecurityLeftTop.y);
            Vector2 vSecurityRightTopVector2 = new Vector2(vSecurityRightTop.x, vSecurityRightTop.y);
            Vector2 vSecurityRightBottomVector2 = new Vector2(vSecurityRightBottom.x, vSecurityRightBottom.y);
            Vector2 vSecurityLeftBottomVector2 = new Vector2(vSecurityLeftBottom.x, vSecurityLeftBottom.y);
            Vector2 vSecurityTopTriagnelMiddleVector2 = new Vector2(vSecurityTopTriagnelMiddle.x, vSecurityTopTriagnelMiddle.y);
            // In world terms the outline runs lower-left, lower-right, upper-right, gable point,
            // upper-left, so it goes round the gable without crossing itself.
            List<Vector2> ptListSecurity = new List<Vector2>();
            ptListSecurity.Add(vSecurityLeftTopVector2);
            ptListSecurity.Add(vSecurityRightTopVector2);
            ptListSecurity.Add(vSecurityRightBottomVector2);
            ptListSecurity.Add(vSecurityTopTriagnelMiddleVector2);
            ptListSecurity.Add(vSecurityLeftBottomVector2);
            // useCheckSecurity tests the five-point outline and useCheck the four-point one; the
            // current command decides which of them applies.
            bool useCheckSecurity = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), ptListSecurity);
            List<Vector2> ptList = new List<Vector2>();
            ptList.Add(vSecurityLeftTopVector2);
            ptList.Add(vSecurityRightTopVector2);
            ptList.Add(vSecurityRightBottomVector2);
            ptList.Add(vSecurityLeftBottomVector2);
            bool useCheck = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), ptList);
            // Creating glass or mullions may target the gable area, so these commands test against
            // the five-point outline.
            if (VirtualCCHelper.CmdType == CommandType.Create_Glass || VirtualCCHelper.CmdType == CommandType.Create_VBar || VirtualCCHelper.CmdType == CommandType.Create_HBar)
            {
                if (useCheckSecurity)
                {
                    // Horizontal mullions are widened by half a mullion width above and below
                    // before the CheckPtIn test, and vertical ones by the same amount left and
                    // right; a hit on either rejects the touch.
                    foreach (Bar bar in HBarList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            return false;
                        }
                    }
                    foreach (Bar bar in VBarList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            return false;
                        }
                    }
                    // A hit on an infill element rejects the touch unless the command is a
                    // glass-leaf, screen-leaf or security-frame creation and the element is one of
                    // the other two of those types.
                    foreach (CCBase ccBase in CCBaseList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf screenLeaf = ccBase as ScreenLeaf;
                                SecurityFrame securityFrame = ccBase as SecurityFrame;
                                if (screenLeaf == null && securityFrame == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf glassLeaf = ccBase as GlassLeaf;
                                SecurityFrame securityFrame = ccBase as SecurityFrame;
                                if (glassLeaf == null && securityFrame == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf glassLeaf = ccBase as GlassLeaf;
                                ScreenLeaf screenLeaf = ccBase as ScreenLeaf;
                                if (glassLeaf == null && screenLeaf == null)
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
                    // The touch is inside the outline and clear of every mullion and element.
                    return true;
                }
            }
            else
            {
                // Other commands run the same mullion and element tests against the rectangle
                // only.
                if (useCheck)
                {
                    foreach (Bar bar in HBarList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, HalfMullionWidthM, 0));
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, HalfMullionWidthM, 0));
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            return false;
                        }
                    }
                    foreach (Bar bar in VBarList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(HalfMullionWidthM, 0, 0));
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(HalfMullionWidthM, 0, 0));
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            return false;
                        }
                    }
                    foreach (CCBase ccBase in CCBaseList)
                    {
                        Vector3 barP1 = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        Vector3 barP2 = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                        bool isIn = VirtualCCHelper.CheckPtIn(barP1, barP2, touchPt);
                        if (isIn)
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                            {
                                ScreenLeaf screenLeaf = ccBase as ScreenLeaf;
                                SecurityFrame securityFrame = ccBase as SecurityFrame;
                                if (screenLeaf == null && securityFrame == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                            {
                                GlassLeaf glassLeaf = ccBase as GlassLeaf;
                                SecurityFrame securityFrame = ccBase as SecurityFrame;
                                if (glassLeaf == null && securityFrame == null)
                                {
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                            {
                                GlassLeaf glassLeaf = ccBase as GlassLeaf;
                                ScreenLeaf screenLeaf = ccBase as ScreenLeaf;
                                if (glassLeaf == null && screenLeaf == null)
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
            }
            // Reached when the touch is outside the outline the command uses.
            return false;
        }

        /// <summary>
        /// Creates a horizontal or vertical mullion at a world point, sized by GrowBar to the free
        /// span between its neighbours. It links the new bar to neighbouring mullions and returns
        /// it with the two bars GrowBar found. For any other BarPosition, barNew, left and right
        /// all stay null and go into the struct as such.
        /// </summary>
        public override BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            Bar barNew = null;
            Bar left = null;
            Bar right = null;
            if (barType == BarPosition.Horizental)
            {
                // A horizontal mullion is refused, returning null instead of a BarStruct, once the
                // point is at or above the inner face of the rectangle's top bar.
                if (mousePosition.y >= P1M.y + HeightM - _frameWidthM)
                {
                    return null;
                }
                Vector2 barP1 = Vector2.zero;
                Vector2 barP2 = Vector2.zero;
                GrowBar(ref barP1, ref barP2, out left, out right, LineBarType.Horizental, mousePosition);
                barP1 = VirtualCCHelper.RoundM(barP1);
                barP2 = VirtualCCHelper.RoundM(barP2);
                barNew = new Bar(BarPosition.Horizental, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                HBarList.Add(barNew);
                HVBarList.Add(barNew);
                // Links are only made with mullions; when a neighbour is the frame's own left or
                // right bar, neither side records the other. Otherwise the new bar's LeftList gets
                // the left neighbour and that neighbour's RightList gets the new bar, so the
                // relation is two-way.
                if (left != leftBar)
                {
                    barNew.LeftList.Add(left);
                    left.RightList.Add(barNew);
                }
                if (right != rightBar)
                {
                    barNew.RightList.Add(right);
                    right.LeftList.Add(barNew);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                Vector2 barP1 = Vector2.zero;
                Vector2 barP2 = Vector2.zero;
                GrowBar(ref barP1, ref barP2, out left, out right, LineBarType.Vertical, mousePosition);
                barP1 = VirtualCCHelper.RoundM(barP1);
                barP2 = VirtualCCHelper.RoundM(barP2);
                // A vertical mullion reaching the rectangle's inner top, meaning barP2.y +
                // _frameWidthM is at or above P1M.y + HeightM within FloatEpsilon, is extended up
                // to the inner slope line; otherwise it keeps GrowBar's ends.
                if (Math.Abs(_triagnelHeightM) > VirtualCCHelper.FloatEpsilon)
                {
                    if (barP2.y + _frameWidthM - (P1M.y + HeightM) >= -VirtualCCHelper.FloatEpsilon)
                    {
                        float angle = 0f;
                        // The side is chosen from barP1.x. More than one mullion width left of the
                        // centre uses the left slope, right of the centre uses the right slope,
                        // and the band in between also uses the right slope. The slope is crossed
                        // with x = barP1.x + _mullionWidthM, the bar's right edge. With the
                        // example frame from ReCalHeight and barP1.x 0.1, that is x 0.15 and a top
                        // near y 1.028.
                        if (barP1.x < P1M.x + WidthM * 0.5f - _mullionWidthM)
                        {
                            Vector2 delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                            #region 求角度
                            Vector2 vSlope = new Vector2(1, 0);
                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                            Vector2 ptCenterA = new Vector2(barP1.x + _mullionWidthM, 1);
                            Vector2 ptCenterB = new Vector2(barP1.x + _mullionWidthM, 0);
                            Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                            #endregion
                            barNew = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, ptJoint, _mullionWidthM, angle, TopslopeArea.FrameNormal);
                        }
                        else if (barP1.x > P1M.x + WidthM * 0.5f)
                        {
                            Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                            #region 求角度
                            Vector2 vSlope = new Vector2(1, 0);
                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                            Vector2 ptCenterA = new Vector2(barP1.x + _mullionWidthM, 1);
                            Vector2 ptCenterB = new Vector2(barP1.x + _mullionWidthM, 0);
                            Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                            #endregion
                            barNew = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, ptJoint, _mullionWidthM, angle, TopslopeArea.FrameNormal);
                        }
                        else
                        {
                            Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                            #region 求角度
                            Vector2 vSlope = new Vector2(1, 0);
                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                            Vector2 ptCenterA = new Vector2(barP1.x + _mullionWidthM, 1);
                            Vector2 ptCenterB = new Vector2(barP1.x + _mullionWidthM, 0);
                            Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                            #endregion
                            barNew = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, ptJoint, _mullionWidthM, angle, TopslopeArea.FrameNormal);
                        }
                    }
                    else
                    {
                        barNew = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                    }
                }
                else
                {
                    barNew = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                }
                VBarList.Add(barNew);
                HVBarList.Add(barNew);

                // For vertical bars, GrowBar's min and max are the lower and upper neighbours, so
                // left goes into DownList and right into UpList. The frame's bottom and top bars
                // are again not linked.
                if (left != bottomBar)
                {
                    barNew.DownList.Add(left);
                    left.UpList.Add(barNew);
                }
                if (right != topBar)
                {
                    barNew.UpList.Add(right);
                    right.DownList.Add(barNew);
                }
            }

            // The new bar records this frame as its owner and itself as its own element.
            if (barNew != null)
            {
                barNew.OwnFrame = this;
                barNew.OwnElement = barNew;
            }
            // The struct carries the new bar with the two neighbours GrowBar reported, which may
            // be the frame's own bars.
            List<CCBase> _relatedObj = new List<CCBase>();
            _relatedObj.Add(left);
            _relatedObj.Add(right);
            return new BarStruct(barNew, _relatedObj);
        }

        /// <summary>
        /// Creates a glass pane filling the free cell around a world point. GrowGlass finds the
        /// cell and its four bounding bars. If the gable is non-zero and the cell reaches near the
        /// rectangle top, the pane becomes a polygon whose upper corners lie on the inner slope
        /// lines; otherwise it is a rectangle between the two corners. The pane is linked to
        /// bounding mullions, not to frame bars, and returned with every non-null neighbour.
        /// </summary>
        public override CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            Vector2 glassP1 = Vector2.zero;
            Vector2 glassP2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref glassP1, ref glassP2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            glassP1 = VirtualCCHelper.RoundM(glassP1);
            glassP2 = VirtualCCHelper.RoundM(glassP2);
            Glass glass = null;
            if (Math.Abs(_triagnelHeightM) > VirtualCCHelper.FloatEpsilon)
            {
                // The test is glassP2.y above P1M.y + HeightM - 2 * _frameWidthM by at least
                // FloatEpsilon. With HeightM 1.0, a frame width of 0.06 and P1M.y 0, a cell
                // topping out above 0.88 gets the sloped shape.
                if (glassP2.y - P1M.y + _frameWidthM * 2 - HeightM >= VirtualCCHelper.FloatEpsilon)
                {
                    // Left-half pane: the vertices are glassP1, ptDown on the slope above its left
                    // edge, its bottom-right corner, and ptJoint on the slope above its right
                    // edge, in the same order ReCalHeight produces.
                    if (glassP2.x <= P1M.x + WidthM * 0.5f)
                    {
                        float angle = 0f;
                        Vector2 delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(glassP2.x, 1);
                        Vector2 ptCenterB = new Vector2(glassP2.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        #endregion
                        Vector2 ptDownCenterA = new Vector2(glassP1.x, 1);
                        Vector2 ptDownCenterB = new Vector2(glassP1.x, 0);
                        Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptDownCenterA, ptDownCenterB);
                        glass = new Glass(new List<Vector2>() { glassP1, ptDown, new Vector2(glassP2.x, glassP1.y), ptJoint });
                    }
                    // Right-half pane, built the same way from the falling slope measured from the
                    // right corner.
                    if (glassP1.x >= P1M.x + WidthM * 0.5f)
                    {
                        float angle = 0f;
                        Vector2 delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                        #region 求角度
                        Vector2 vSlope = new Vector2(1, 0);
                        angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                        float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        Vector2 ptOuterA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                        Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                        Vector2 ptCenterA = new Vector2(glassP2.x, 1);
                        Vector2 ptCenterB = new Vector2(glassP2.x, 0);
                        Vector2 ptJoint = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                        #endregion
                        Vector2 ptDownCenterA = new Vector2(glassP1.x, 1);
                        Vector2 ptDownCenterB = new Vector2(glassP1.x, 0);
                        Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptDownCenterA, ptDownCenterB);
                        glass = new Glass(new List<Vector2>() { glassP1, ptDown, new Vector2(glassP2.x, glassP1.y), ptJoint });
                    }
                    // Pane spanning the centre line: ptDown and ptDownCenter come from the left
                    // slope at the left edge and at the centre line, and ptUp comes from the right
                    // slope at the right edge. The eight vertices are bottom/top pairs for the
                    // left edge, the centre line twice, and the right edge, laid out like the list
                    // ReCalHeight builds.
                    if (glassP1.x < P1M.x + WidthM * 0.5f)
                    {
                        if (glassP2.x > P1M.x + WidthM * 0.5f)
                        {
                            float angle = 0f;
                            Vector2 delta = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM) - new Vector2(P1M.x, P1M.y + HeightM);

                            #region 求角度
                            Vector2 vSlope = new Vector2(1, 0);
                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            float rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterA = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterB = new Vector2((float)(ptOuterA.x + Math.Cos(rad)), (float)(ptOuterA.y + Math.Sin(rad)));
                            Vector2 ptCenterA = new Vector2(glassP1.x, 1);
                            Vector2 ptCenterB = new Vector2(glassP1.x, 0);
                            Vector2 ptDown = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptCenterA, ptCenterB);
                            Vector2 ptDownCenterA = new Vector2(P1M.x + WidthM * 0.5f, 1);
                            Vector2 ptDownCenterB = new Vector2(P1M.x + WidthM * 0.5f, 0);
                            Vector2 ptDownCenter = VirtualCCHelper.GetIntersection(ptOuterA, ptOuterB, ptDownCenterA, ptDownCenterB);
                            #endregion

                            #region 求角度
                            delta = new Vector2(P1M.x + WidthM, P1M.y + HeightM) - new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _triagnelHeightM);

                            angle = VirtualCCHelper.AngleBetween(vSlope, delta);

                            rad = VirtualCCHelper.ConvertDegreesToRadians(angle);
                            Vector2 ptOuterAA = new Vector2((float)(P1M.x + WidthM + _frameWidthM / Math.Sin(rad)), P1M.y + HeightM);
                            Vector2 ptOuterBB = new Vector2((float)(ptOuterAA.x + Math.Cos(rad)), (float)(ptOuterAA.y + Math.Sin(rad)));
                            Vector2 ptCenterAA = new Vector2(glassP2.x, 1);
                            Vector2 ptCenterBB = new Vector2(glassP2.x, 0);
                            Vector2 ptUp = VirtualCCHelper.GetIntersection(ptOuterAA, ptOuterBB, ptCenterAA, ptCenterBB);
                            #endregion
                            glass = new Glass(new List<Vector2>() { glassP1, ptDown, new Vector2(ptDownCenter.x, glassP1.y), ptDownCenter, new Vector2(ptDownCenter.x, glassP1.y), ptDownCenter, new Vector2(glassP2.x, glassP1.y), ptUp });
                        }
                    }
                }
                else
                {
                    glass = new Glass(glassP1, glassP2);
                }
            }
            else
            {
                glass = new Glass(glassP1, glassP2);
            }
            CCBaseList.Add(glass);
            // Each neighbour that is a mullion records the pane on its facing side: the left one
            // in RightList, the right one in LeftList, the upper one in DownList and the lower one
            // in UpList. Unlike AddBar, the pane keeps no neighbour lists of its own here.
            if (leftObj != leftBar)
            {
                leftObj.RightList.Add(glass);
            }
            if (rightObj != rightBar)
            {
                rightObj.LeftList.Add(glass);
            }
            if (upObj != topBar)
            {
                upObj.DownList.Add(glass);
            }
            if (downObj != bottomBar)
            {
                downObj.UpList.Add(glass);
            }
            if (glass != null)
            {
                glass.OwnFrame = this;
                glass.OwnElement = glass;
            }
            // Only non-null neighbours go into the returned list, in the order left, right, up,
            // down.
            List<CCBase> _relatedObj = new List<CCBase>();
            if (leftObj != null)
            {
                _relatedObj.Add(leftObj);
            }
            if (rightObj != null)
            {
                _relatedObj.Add(rightObj);
            }
            if (upObj != null)
            {
                _relatedObj.Add(upObj);
            }
            if (downObj != null)
            {
                _relatedObj.Add(downObj);
            }
            return new CCBaseStruct(glass, _relatedObj);
        }

        /// <summary>
        /// Finds the free span for a new mullion through a world point and the bars that bound it.
        /// Each search starts at the inner faces of the frame bars and narrows to the nearest
        /// mullion on each side. minBar and maxBar come back as the left/right or bottom/top
        /// bounding bars, depending on the direction.
        /// </summary>
        public override void GrowBar(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            Vector3 worldPos = mousePosition;
            if (_barType == LineBarType.Horizental)
            {
                // The starting bounds are the side bars' inner faces plus the side offsets, with
                // the frame's side bars as the default neighbours.
                float x1Max = P1M.x + _frameWidthM + LeftXOffsetM;
                float x2Min = P1M.x + WidthM - _frameWidthM - RightXOffsetM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;
                VBarList.ForEach(new Action<Bar>((x) =>
                {
                    // Only vertical mullions crossing the point's y count. One whose right edge
                    // lies left of the point raises the left bound to that edge; one whose right
                    // edge lies right of the point lowers the right bound to its left edge.
                    // Example: mullions at x 0.40 to 0.45 and 0.80 to 0.85, with the point at x
                    // 0.6, give a span of 0.45 to 0.80.
                    if (x.P1M.y < worldPos.y)
                    {
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P2M.x < worldPos.x)
                            {
                                if (x.P2M.x > x1Max)
                                {
                                    x1Max = x.P2M.x;
                                    _attachLeftBar = x;
                                }
                            }
                            if (x.P2M.x > worldPos.x)
                            {
                                if (x.P1M.x < x2Min)
                                {
                                    x2Min = x.P1M.x;
                                    _attachRightBar = x;
                                }
                            }
                        }
                    }
                }));
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                // The bar is one mullion width thick, centred on the point's y.
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;
                // With auto snapping on, the horizontal mullion whose AttachObject transform y is
                // closest to the point, and within ParaConfig.BarAdsorptiveValue of it, recentres
                // the new bar on that y. The x span found above is kept, and with no mullion close
                // enough the bar stays on the point.
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    Bar hAdjustBar = HBarList.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y)).ToList().FirstOrDefault();
                    if (hAdjustBar != null)
                    {
                        _barP1.y = hAdjustBar.AttachObject.transform.position.y - _mullionWidthM * 0.5f;
                        _barP2.y = hAdjustBar.AttachObject.transform.position.y + _mullionWidthM * 0.5f;
                    }
                }
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                // The vertical span runs from the bottom bar's inner face to one frame width below
                // the rectangle top, so the gable is left out here; AddBar extends the bar to the
                // slope afterwards.
                float y1Max = P1M.y + _frameWidthM;
                float y2Min = P1M.y + HeightM - _frameWidthM;
                Bar _attachBottomBar = bottomBar;
                Bar _attachTopBar = topBar;
                HBarList.ForEach(new Action<Bar>((x) =>
                {
                    // Mirror of the horizontal search: only horizontal mullions crossing the
                    // point's x count, and the nearest below and above set the bounds.
                    if (x.P1M.x < worldPos.x)
                    {
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P2M.y < worldPos.y)
                            {
                                if (x.P2M.y > y1Max)
                                {
                                    y1Max = x.P2M.y;
                                    _attachBottomBar = x;
                                }
                            }
                            if (x.P2M.y > worldPos.y)
                            {
                                if (x.P1M.y < y2Min)
                                {
                                    y2Min = x.P1M.y;
                                    _attachTopBar = x;
                                }
                            }
                        }
                    }
                }));
                _barP1.y = y1Max;
                _barP2.y = y2Min;
                _barP1.x = worldPos.x - HalfMullionWidthM;
                _barP2.x = worldPos.x + HalfMullionWidthM;

                // Snapping works as for horizontal bars, but on the vertical mullions'
                // AttachObject x.
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    Bar vAdjustBar = VBarList.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x)).ToList().FirstOrDefault();
                    if (vAdjustBar != null)
                    {
                        _barP1.x = vAdjustBar.AttachObject.transform.position.x - _mullionWidthM * 0.5f;
                        _barP2.x = vAdjustBar.AttachObject.transform.position.x + _mullionWidthM * 0.5f;
                    }
                }
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
                // For any other LineBarType, the left and right bounds come from all vertical
                // mullions whatever their y extent, with no side offsets, and P2M.x replaces P1M.x
                // + WidthM.
                float x1Max = P1M.x + _frameWidthM;
                float x2Min = P2M.x - _frameWidthM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;
                VBarList.ForEach(new Action<Bar>((x) =>
                {
                    if (x.P2M.x < worldPos.x)
                    {
                        _attachLeftBar = x.P2M.x > x1Max ? x : _attachLeftBar;
                        x1Max = x.P2M.x > x1Max ? x.P2M.x : x1Max;
                    }
                    if (x.P2M.x > worldPos.x)
                    {
                        _attachRightBar = x.P1M.x < x2Min ? x : _attachRightBar;
                        x2Min = x.P1M.x < x2Min ? x.P1M.x : x2Min;
                    }
                }));
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - HalfMullionWidthM;
                _barP2.y = worldPos.y + HalfMullionWidthM;
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
        }

        /// <summary>
        /// Finds the free cell around a world point for a new pane, together with its four bounding
        /// bars. The search starts from the side bars' inner faces plus their offsets, the bottom
        /// bar's inner face and GetTopLowY, and mullions around the point narrow each bound.
        /// </summary>
        public override void GrowGlass(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj, out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            Vector3 worldPos = mousePosition;
            float x1Max = P1M.x + _frameWidthM + LeftXOffsetM;
            float x2Min = P2M.x - _frameWidthM - RightXOffsetM;
            Bar left = leftBar;
            Bar right = rightBar;
            Bar up = topBar;
            Bar down = bottomBar;
            VBarList.ForEach(new Action<Bar>((x) =>
            {
                // A point above the rectangle top lies in the gable, where only vertical mullions
                // reaching the rectangle top can bound it; below that, only mullions crossing the
                // point's height count.
                if (worldPos.y >= HeightM + P1M.y)
                {
                    if (x.P2M.y >= HeightM + P1M.y)
                    {
                        if (x.P2M.x < worldPos.x)
                        {
                            if (x.P2M.x > x1Max)
                            {
                                x1Max = x.P2M.x;
                                left = x;
                            }
                        }
                        if (x.P2M.x > worldPos.x)
                        {
                            if (x.P1M.x < x2Min)
                            {
                                x2Min = x.P1M.x;
                                right = x;
                            }
                        }
                    }
                }
                else
                {
                    if (x.P1M.y < worldPos.y)
                    {
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P2M.x < worldPos.x)
                            {
                                if (x.P2M.x > x1Max)
                                {
                                    x1Max = x.P2M.x;
                                    left = x;
                                }
                            }
                            if (x.P2M.x > worldPos.x)
                            {
                                if (x.P1M.x < x2Min)
                                {
                                    x2Min = x.P1M.x;
                                    right = x;
                                }
                            }
                        }
                    }
                }
            }));
            _barP1.x = x1Max;
            _barP2.x = x2Min;
            // The vertical limits start at the bottom bar's inner face and GetTopLowY. Horizontal
            // mullions spanning the point's x then narrow them, as in GrowBar.
            float y1Max = P1M.y + _frameWidthM;
            float y2Min = GetTopLowY();
            HBarList.ForEach(new Action<Bar>((x) =>
            {
                if (x.P1M.x < worldPos.x)
                {
                    if (x.P2M.x > worldPos.x)
                    {
                        if (x.P2M.y < worldPos.y)
                        {
                            if (x.P2M.y > y1Max)
                            {
                                y1Max = x.P2M.y;
                                down = x;
                            }
                        }
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P1M.y < y2Min)
                            {
                                y2Min = x.P1M.y;
                                up = x;
                            }
                        }
                    }
                }
            }));
            _barP1.y = y1Max;
            _barP2.y = y2Min;
            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        /// <summary>
        /// Returns the lower world y of top-bar vertices 0 and 6, each moved into world space by
        /// adding CenterPtM3. It needs the top bar to have at least seven vertices.
        /// </summary>
        private float GetTopLowY()
        {
            return Math.Min((topBar.Vertices[0] + topBar.CenterPtM3).y, (topBar.Vertices[6] + topBar.CenterPtM3).y);
        }
    }
}
