/*
 * Models a window frame whose top edge can slope: the left and right heights are set separately
 * and the width is fixed, all measured from the bottom-left corner P1M. CalFrame creates the four
 * edge bars, four dimension labels and an optional wall once. ReCal then reshapes those same
 * objects in place and carries the mullions and child elements along in three passes: wall offset,
 * width scaling, then clipping to the sloped top. The Pre fields hold the geometry from before a
 * change, and the width and height passes compare child positions against them. CheckIn, AddBar,
 * AddGlass, GrowBar and GrowGlass hit-test a point, grow a new mullion or glass out to the nearest
 * bounding bars, and link it into those bars' neighbour lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Units are metres. The right edge is at P1M.x + bewWidthM, and the top edge runs from (P1M.x,
    /// P1M.y + leftHeightM) to (P1M.x + bewWidthM, P1M.y + rightHeightM).
    /// </summary>
    public class FrameBEW : Frame
    {
        /// <summary>
        /// Height of the left edge in metres, measured up from P1M.y; when it differs from
        /// rightHeightM the top slopes.
        /// </summary>
        private float leftHeightM;              // 左高度
        private float rightHeightM;             // 右高度
        /// <summary>
        /// Pre heights keep the values from before an edit. ReCalHeight reads MinHeightPre to
        /// decide which children reached the old top.
        /// </summary>
        private float leftHeightMPre;           // 左高度
        private float rightHeightMPre;          // 右高度
        /// <summary>
        /// Outer width in metres. ReCalWidth rescales vertical mullions by the ratio between this
        /// width and bewWidthMPre.
        /// </summary>
        private float bewWidthM;                // 倍兰克宽度
        private float bewWidthMPre;             // 倍兰克宽度

        /// <summary>
        /// Passed to every Bar.UpdateBar call in ReCal, but only when the two heights differ;
        /// rectangular frames ignore it.
        /// </summary>
        private QuaDrangleBarJoinType quaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined;   // 梯形边框的拼接类型

        /// <summary>
        /// Both heights start at the base HeightM, so a new frame is rectangular. WidthMM is
        /// converted to metres: 1200 mm gives 1.2 m. The Pre copies equal the current values, so
        /// the first ReCal sees no width or height change.
        /// </summary>
        public FrameBEW(FrameParameter frameParameter, BarJoinType _barJoinType)
            : base(frameParameter, _barJoinType)        // 调用父类构造函数初始化
        {
            leftHeightM = HeightM;				// 左高度
            rightHeightM = HeightM;             // 右高度
            bewWidthM = frameParameter.WidthMM * 0.001f;

            leftHeightMPre = leftHeightM;               // 左高度
            rightHeightMPre = rightHeightM;             // 右高度
            bewWidthMPre = bewWidthM;

            TypeName = "FrameBEW";
        }



        /// <summary>
        /// Plain setter: it stores the raw metres with no rounding and moves no bars. The geometry
        /// only follows after ReCal runs.
        /// </summary>
        public float LeftHeightM
        {
            get
            {
                return leftHeightM;
            }
            set
            {
                leftHeightM = value;
            }
        }
        public float RightHeightM
        {
            get
            {
                return rightHeightM;
            }
            set
            {
                rightHeightM = value;
            }
        }

        /// <summary>
        /// The getter scales metres to millimetres and rounds with RoundMM. The setter scales back
        /// and rounds with RoundM, so 850 mm is stored as 0.85 m.
        /// </summary>
        public float LeftHeightMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(leftHeightM * 1000f);
            }
            set
            {
                leftHeightM = VirtualCCHelper.RoundM(0.001f * value);
            }
        }

        public float RightHeightMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(rightHeightM * 1000f);
            }
            set
            {
                rightHeightM = VirtualCCHelper.RoundM(0.001f * value);
            }
        }
        /// <summary>
        /// 最高高度
        /// </summary>
        public float MaxHeight
        {
            // Returns the taller side; with equal heights both branches give the same value.
            // CalFrame and ReCal place the top label at this level, and GrowBar uses it as the
            // default top of a vertical mullion.
            get
            {
                return leftHeightM > rightHeightM ? leftHeightM : rightHeightM;
            }
        }
        /// <summary>
        /// 最低高度
        /// </summary>
        public float MinHeight
        {
            // Returns the lower side. This is where the sloped band starts, and AddBar and
            // GrowGlass test against it to see whether a bar or point reaches the slope.
            get
            {
                return leftHeightM > rightHeightM ? rightHeightM : leftHeightM;
            }
        }

        public float LeftHeightMPre { get => leftHeightMPre; set => leftHeightMPre = value; }
        public float RightHeightMPre { get => rightHeightMPre; set => rightHeightMPre = value; }
        /// <summary>
        /// Same millimetre conversion and rounding as LeftHeightMM, applied to the previous height.
        /// </summary>
        public float LeftHeightMMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(leftHeightMPre * 1000f);
            }
            set
            {
                leftHeightMPre = VirtualCCHelper.RoundM(0.001f * value);
            }
        }

        public float RightHeightMMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(rightHeightMPre * 1000f);
            }
            set
            {
                rightHeightMPre = VirtualCCHelper.RoundM(0.001f * value);
            }
        }
        /// <summary>
        /// 最高高度
        /// </summary>
        public float MaxHeightPre
        {
            // Taller of the two previous heights.
            get
            {
                return leftHeightMPre > rightHeightMPre ? leftHeightMPre : rightHeightMPre;
            }
        }
        /// <summary>
        /// 最低高度
        /// </summary>
        public float MinHeightPre
        {
            // Lower of the two previous heights. ReCalHeight treats any child whose top reached
            // P1MPre.y plus this value as touching the old sloped top.
            get
            {
                return leftHeightMPre > rightHeightMPre ? rightHeightMPre : leftHeightMPre;
            }
        }

        /// <summary>
        /// 倍兰克宽度
        /// </summary>
        public float BEWWidthM
        {
            get
            {
                return bewWidthM;
            }
            set
            {
                // The new width is also pushed through P2M. The P2M getter here recomputes the
                // same corner from the fields on every read, using rightHeightM for its y.
                bewWidthM = value;
                P2M = new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM);
            }
        }
        public float BEWWidthMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(bewWidthM * 1000f);
            }
            set
            {
                // Rounds the converted width with RoundM, then updates P2M just like the BEWWidthM
                // setter.
                bewWidthM = VirtualCCHelper.RoundM(0.001f * value);
                P2M = new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM);
            }
        }
        /// <summary>
        /// 梯形边框的拼接类型
        /// </summary>
        public QuaDrangleBarJoinType QuaDrangleBarJoinType
        {
            // Read by ReCal in the sloped case and forwarded to each edge bar.
            get { return quaDrangleBarJoinType; }
            set { quaDrangleBarJoinType = value; }
        }
        public float BEWWidthMPre
        {
            get
            {
                return bewWidthMPre;
            }
            // ReCalWidth divides by this value, so it must be non-zero when ReCal runs.
            set
            {
                bewWidthMPre = value;
            }
        }
        public float BEWWidthMMPre
        {
            get
            {
                // Millimetre view of the previous width, rounded with RoundMM.
                return VirtualCCHelper.RoundMM(bewWidthMPre * 1000f);
            }
            set
            {
                bewWidthMPre = VirtualCCHelper.RoundM(0.001f * value);
            }
        }

        /// <summary>
        /// 显示的框宽度
        /// </summary>
        public override float KShowWidth { get { return BEWWidthM; } }
        /// <summary>
        /// 显示的框高度
        /// </summary>
        public override float KShowHeight { get { return Math.Max(LeftHeightM, RightHeightM); } }
        /// <summary>
        /// 边框的右上角坐标
        /// </summary>
        public override Vector2 P2M { get { return new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM); } }
        /// <summary>
        /// 边框的右上角坐标（单位：mm）
        /// </summary>
        public override Vector2 P2MM
        {
            get
            {
                // The metre corner is multiplied by 1000 with no rounding, unlike the MM
                // properties. Its y uses rightHeightM, so when the left side is taller this is not
                // the highest point of the frame.
                return new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM) * 1000f;
            }
        }

        /// <summary>
        /// Creates new edge bars, labels and wall, and appends the bars to FrameBarList. ReCal
        /// later updates these same objects in place, so CalFrame must have run first.
        /// </summary>
        public override void CalFrame()
        {
            float barWidth = WidthM;							                                    	//选中的型材宽度 
            float halfBarWidth = 0.5f * barWidth;					                                        //半宽

            float lH = 0.5f * leftHeightM;						                                        // 左高度的一半
            float rH = 0.5f * rightHeightM;                                                                       // 右高度的一半

            // Maps join type to cut type: Straight45 gives a 45° cut, StraightH and StraightV give
            // a 90° cut, and any other value keeps the 45° default.
            BarCutType barCutType = BarCutType.Cut45;			                                            //默认方柱45度切割
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.StraightV)
            {
                barCutType = BarCutType.Cut90;
            }

            float thicknessM = _frameWidthM;									            //边框对应型材厚度
            // v runs along the top edge from the left-top corner to the right-top corner. With
            // width 1.2, left height 1.5 and right height 1.0, v = (1.2, -0.5). AngleBetween
            // measures it against the +x axis, and every bar gets that angle.
            Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
            Vector2 v2 = new Vector2(1, 0);
            float angle = VirtualCCHelper.AngleBetween(v2, v);
            // With 45° cuts every bar covers its full side. Left runs from P1M to the left-top
            // corner and right from the bottom to the right-top corner. Bottom spans the whole
            // width, and top starts one frame width below the left-top corner and ends at the
            // right-top corner.
            if (barCutType == BarCutType.Cut45)
            {
                this.leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P1M.y + leftHeightM), _frameWidthM, angle);
                this.rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - _frameWidthM, P1M.y), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), _frameWidthM, angle);
                this.topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + leftHeightM - _frameWidthM), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), _frameWidthM, angle);
                this.bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + _frameWidthM), _frameWidthM, angle);
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.StraightH)
                {
                    // StraightH: top and bottom bars run the full width, while left and right are
                    // shortened by one frame width at each end to sit between them. Their top ends
                    // use P2M.y, which is the right height.
                    this.leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + _frameWidthM), new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM), _frameWidthM, angle);
                    this.rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM), new Vector2(P2M.x, P2M.y - _frameWidthM), _frameWidthM, angle);
                    this.topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M, _frameWidthM, angle);
                    this.bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM), _frameWidthM, angle);
                }
                else if (BarJoinType == BarJoinType.StraightV)
                {
                    // StraightV: left and right bars run the full height up to P2M.y. Top and
                    // bottom are inset by one frame width at both ends to fit between the
                    // uprights.
                    this.leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y), _frameWidthM, angle);
                    this.rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M, _frameWidthM, angle);
                    this.topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM), new Vector2(P2M.x - _frameWidthM, P2M.y), _frameWidthM, angle);
                    this.bottomBar = new Bar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + _frameWidthM, P1M.y), new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM), _frameWidthM, angle);
                }
                else
                {
                    this.leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y), _frameWidthM, angle);
                    this.rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M, _frameWidthM, angle);
                    this.topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M, _frameWidthM, angle);
                    this.bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM), _frameWidthM, angle);
                }
            }

            // Bars are stored in the order left, right, top, bottom. ReCal later recalculates all
            // of them through this list.
            this.FrameBarList.Add(this.leftBar);
            this.FrameBarList.Add(this.rightBar);
            this.FrameBarList.Add(this.topBar);
            this.FrameBarList.Add(this.bottomBar);
            // Each edge bar records this frame as its owner, so code holding only a bar can reach
            // the frame.
            FrameBarList.ForEach(x =>
            {
                x.OwnElement = this;
            });

            // Dimension labels: bottom across the full width, right up the right height, and top
            // across the width at MaxHeight. With heights 1.5 and 1.0 the top label sits at y +
            // 1.5. The left label runs up the left height.
            this.hDownInfoLabel = new InfoLabel(P1M, new Vector2(P2M.x, P1M.y), InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            this.vRightInfoLabel = new InfoLabel(new Vector2(P2M.x, P1M.y), new Vector2(P2M.x, P1M.y + rightHeightM), InfoLabelType.Level3, InfoLabelDirection.VerticalRight);
            this.hUpInfoLabel = new InfoLabel(new Vector2(P1M.x, P1M.y + MaxHeight), new Vector2(P2M.x, P1M.y + MaxHeight), InfoLabelType.Level3, InfoLabelDirection.HorizentalUp);
            this.vLeftInfoLabel = new InfoLabel(P1M, new Vector2(P1M.x, P1M.y + leftHeightM), InfoLabelType.Level3, InfoLabelDirection.VerticalLeft);

            if (wallShow) // 当墙体显示的时候
            {
                // The wall rectangle goes from the world origin to the frame's bottom-right
                // corner, so it covers the area below and to the left of the frame.
                this.brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }
        }

        /// <summary>
        /// Reshapes the existing bars rather than creating new ones. Equal heights (within
        /// FloatEpsilon) take the rectangular layout with no angle. Unequal heights pass the
        /// top-edge angle and quaDrangleBarJoinType to every bar. After that, labels, wall, joins
        /// and children are brought up to date.
        /// </summary>
        public override void ReCal()
        {
            // Same join-to-cut mapping as CalFrame: StraightH and StraightV give 90°, everything
            // else gives 45°.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.StraightV)
            {
                barCutType = BarCutType.Cut90;
            }

            float barWidth = _frameWidthM;
            float halfBarWidth = 0.5f * barWidth;

            // Heights within FloatEpsilon count as equal, so tiny rounding differences still
            // produce a rectangular frame.
            if (Math.Abs(leftHeightM - rightHeightM) <= VirtualCCHelper.FloatEpsilon)
            {
                if (barCutType == BarCutType.Cut45)
                {
                    // Rectangular 45° layout matches CalFrame. The top bar's y uses rightHeightM,
                    // which equals leftHeightM in this branch.
                    this.leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidth, P1M.y + leftHeightM));
                    this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));
                    this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + rightHeightM - barWidth), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));
                    this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth));
                }
                else if (barCutType == BarCutType.Cut90)
                {
                    if (BarJoinType == BarJoinType.StraightH)
                    {
                        // StraightH, rectangular: the uprights run from one frame width above the
                        // bottom to one frame width below the top. Top and bottom bars stay full
                        // width.
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + barWidth), new Vector2(P1M.x + barWidth, P1M.y + rightHeightM - barWidth));
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + barWidth), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM - barWidth));
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + rightHeightM - barWidth), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)); this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth));
                    }
                    else if (BarJoinType == BarJoinType.StraightV)
                    {
                        // StraightV, rectangular: the uprights are full height, and top and bottom
                        // are inset by one frame width on both sides.
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidth, P1M.y + rightHeightM));
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + barWidth, P1M.y + rightHeightM - barWidth), new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + rightHeightM)); this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + barWidth, P1M.y), new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + barWidth));
                    }
                    else
                    {
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidth, P1M.y + rightHeightM));
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + rightHeightM - barWidth), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)); this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth));
                    }
                }
            }
            else
            {
                // Sloped case. The angle is recomputed from the current corners in the same way as
                // CalFrame, then passed with quaDrangleBarJoinType so each bar can shape its cut
                // to the slope.
                Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
                Vector2 v2 = new Vector2(1, 0);
                float angle = VirtualCCHelper.AngleBetween(v2, v);
                if (barCutType == BarCutType.Cut45)
                {
                    // The left and right uprights run to their own tops, leftHeightM and
                    // rightHeightM. The top bar is given the two top corners themselves as its
                    // line ends.
                    this.leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidth, P1M.y + leftHeightM), angle, quaDrangleBarJoinType);
                    this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y), new Vector2(P1M.x + BEWWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType);
                    this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + leftHeightM), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType);
                    this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth), angle, quaDrangleBarJoinType);
                }
                else if (barCutType == BarCutType.Cut90)
                {
                    if (BarJoinType == BarJoinType.StraightH)
                    {
                        // Sloped StraightH: the uprights start one frame width up, above the
                        // bottom bar, but reach their full side heights at the top.
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + barWidth), new Vector2(P1M.x + barWidth, P1M.y + leftHeightM), angle, quaDrangleBarJoinType);
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + barWidth), new Vector2(P1M.x + BEWWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType);
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + leftHeightM), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType); this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth), angle, quaDrangleBarJoinType);
                    }
                    else if (BarJoinType == BarJoinType.StraightV)
                    {
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + barWidth, P1M.y + leftHeightM), angle, quaDrangleBarJoinType);
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y), new Vector2(P1M.x + BEWWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType);
                        // Sloped StraightV: the uprights start at the base, and the bottom bar is
                        // built from pt1 and pt2, inset by one frame width on each side.
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + leftHeightM), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType); Vector2 pt1 = new Vector2(P1M.x + barWidth, P1M.y);
                        Vector2 pt2 = new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + barWidth);
                        this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, pt1, pt2, angle, quaDrangleBarJoinType);
                    }
                    else
                    {
                        // This fallback matches the sloped StraightH layout: the uprights lift by
                        // one frame width at the bottom, and top and bottom are full width.
                        this.leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + barWidth), new Vector2(P1M.x + barWidth, P1M.y + leftHeightM), angle, quaDrangleBarJoinType);
                        this.rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P1M.x + bewWidthM - barWidth, P1M.y + barWidth), new Vector2(P1M.x + BEWWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType);
                        this.topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P1M.y + leftHeightM), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM), angle, quaDrangleBarJoinType); this.bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P1M.x + bewWidthM, P1M.y + barWidth), angle, quaDrangleBarJoinType);
                    }
                }
            }

            // Each edge bar rebuilds its shape from the endpoints it was just given.
            FrameBarList.ForEach(x =>
            {
                x.ReCal();
            });
            // Labels are repositioned the same way as in CalFrame, using bewWidthM directly for
            // the right x. Each is then recalculated from its new ends.
            this.hDownInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x + bewWidthM, P1M.y));
            this.vRightInfoLabel.UpdateLabel(new Vector2(P1M.x + bewWidthM, P1M.y), new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));
            this.hUpInfoLabel.UpdateLabel(new Vector2(P1M.x, P1M.y + MaxHeight), new Vector2(P1M.x + bewWidthM, P1M.y + MaxHeight));
            this.vLeftInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x, P1M.y + leftHeightM));
            this.hDownInfoLabel.ReCal();
            this.vRightInfoLabel.ReCal();
            this.hUpInfoLabel.ReCal();
            this.vLeftInfoLabel.ReCal();

            if (wallShow) // 当墙体显示的时候
            {
                // Wall spans from (P1M.x, 0) up to the frame's bottom-right corner at z 0.01.
                this.brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P1M.x + bewWidthM, P1M.y, 0.01f));
                this.brickWall.ReCal();
            }

            // Child updates run in order: shift by wall offset, rescale to the new width, then
            // clip to the new top. Each pass reads the child positions the previous pass left
            // behind.
            UpdateJoinBar();
            ReCalWallHeight();
            ReCalWidth();
            ReCalHeight();
        }

        /// <summary>
        /// 修改墙体的偏移
        /// </summary>
        private void ReCalWallHeight()
        {
            // Moves both ends of every vertical mullion, horizontal mullion and child element by
            // WallHeightOffset. An offset of (0, 0.1) raises all of them by 0.1 m. Everything is
            // recalculated only after all of it has moved.
            Vector2 offset = WallHeightOffset;
            VBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + offset, b.P2M + offset);
            });
            HBarList.ForEach(b =>
            {
                b.UpdateBar(b.P1M + offset, b.P2M + offset);
            });
            CCBaseList.ForEach(b =>
            {
                b.UpdateSize(b.P1M + offset, b.P2M + offset);
            });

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
        /// 修改宽度
        /// </summary>
        private void ReCalWidth()
        {
            // Vertical mullions keep their relative position. per is the bar's centre as a
            // fraction of the old width from the old left edge. With P1MPre.x 0, old width 1.0 and
            // centre 0.4, per is 0.4. A new width of 1.5 then puts the centre at P1M.x + 0.6, and
            // the bar is rebuilt one mullion width wide around it.
            VBarList.ForEach(b =>
            {
                float per = ((b.P1M.x + b.P2M.x) * 0.5f - P1MPre.x) / bewWidthMPre;
                b.UpdateBar(new Vector2(P1M.x + per * bewWidthM - 0.5f * _mullionWidthM, b.P1M.y), new Vector2(P1M.x + per * bewWidthM + 0.5f * _mullionWidthM, b.P2M.y));
            });
            HBarList.ForEach(b =>
            {
                // A horizontal mullion end moves only if it sat exactly (within FloatEpsilon) on
                // the old inner frame edge, that is the old corner plus frame width plus side
                // offset. It is then placed on the new inner edge. Ends that stop at a vertical
                // mullion are left alone.
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + bewWidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });

            // Same edge test as for horizontal mullions, applied to glass and other child
            // elements.
            CCBaseList.ForEach(b =>
            {
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + bewWidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });

            // Rebuild every mullion and child after all of them have new endpoints.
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
        /// 修改高度
        /// </summary>
        private void ReCalHeight()
        {
            // Clips vertical mullions and child elements to the new top edge. Only those whose top
            // reached the old lower top (MinHeightPre above P1MPre.y) are reshaped. Horizontal
            // mullions and anything wholly below the old sloped band are untouched.
            float barWidth = _frameWidthM;
            float halfBarWidth = 0.5f * barWidth;
            float offset = WallHeightOffset.y;
            VBarList.ForEach(b =>
            {
                if (b.P2M.y >= MinHeightPre + P1MPre.y)
                {
                    Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
                    Vector2 v2 = new Vector2(1, 0);
                    float angle = VirtualCCHelper.AngleBetween(v2, v);
                    // The step below divides by sin of this angle, so with equal heights (angle
                    // zero) the top end is taken one bar width below the flat top instead.
                    float radian = VirtualCCHelper.ConvertDegreesToRadians(angle);
                    // pt1 and pt2 define a line parallel to the top edge, one frame width inside
                    // it. Shifting x by barWidth / sin(angle) moves a sloped line a perpendicular
                    // distance barWidth. At 30° with barWidth 0.06 the shift is 0.12.
                    Vector2 pt1 = new Vector2((float)(P1M.x + barWidth / Math.Sin(radian)), P1M.y + leftHeightM);
                    Vector2 pt2 = new Vector2((float)(pt1.x + Math.Cos(radian)), (float)(pt1.y + Math.Sin(radian)));
                    // pt3 and pt4 are two points on the vertical line x = b.P2M.x. Intersecting it
                    // with the inner slope line gives the new top point pt5.
                    Vector2 pt3 = new Vector2(b.P2M.x, 1);
                    Vector2 pt4 = new Vector2(b.P2M.x, 0);
                    Vector2 pt5 = Math.Abs(leftHeightM - rightHeightM) <= VirtualCCHelper.FloatEpsilon ? new Vector2(b.P2M.x, P1M.y + leftHeightM - barWidth) : VirtualCCHelper.GetIntersection(pt1, pt2, pt3, pt4);
                    // The bottom end is kept and only the top end moves to pt5. The angle is
                    // passed so the bar's top cut follows the slope.
                    b.UpdateBar(b.P1M, pt5, angle);
                }
            });
            CCBaseList.ForEach(b =>
            {
                // The test adds barWidth to the element's top, so an element whose top is within
                // one frame width below the old lower top is also clipped.
                if (b.P2M.y + barWidth >= MinHeightPre + P1MPre.y)
                {
                    Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
                    Vector2 v2 = new Vector2(1, 0);
                    float angle = VirtualCCHelper.AngleBetween(v2, v);
                    float radian = VirtualCCHelper.ConvertDegreesToRadians(angle);
                    Vector2 pt1 = new Vector2((float)(P1M.x + barWidth / Math.Sin(radian)), P1M.y + leftHeightM);
                    Vector2 pt2 = new Vector2((float)(pt1.x + Math.Cos(radian)), (float)(pt1.y + Math.Sin(radian)));
                    Vector2 pt3 = new Vector2(b.P2M.x, 1);
                    Vector2 pt4 = new Vector2(b.P2M.x, 0);
                    Vector2 pt5 = Math.Abs(leftHeightM - rightHeightM) <= VirtualCCHelper.FloatEpsilon ? new Vector2(b.P2M.x, P1M.y + leftHeightM - barWidth) : VirtualCCHelper.GetIntersection(pt1, pt2, pt3, pt4);
                    // As with mullions, the element keeps its bottom corner and takes pt5 as its
                    // top corner plus the slope angle.
                    b.UpdateSize(b.P1M, pt5, angle);
                }
            });

            // Recalculate only the two lists that may have been clipped.
            VBarList.ForEach(b =>
            {
                b.ReCal();
            });

            CCBaseList.ForEach(b =>
            {
                b.ReCal();
            });
        }

        public override bool CheckIn(Vector3 touchPt)
        {
            // Hit test in screen pixels: frame points are projected with
            // Camera.main.WorldToScreenPoint and compared with touchPt's x and y.
            float halfMullionWidthM = HalfMullionWidthM;		//中梃宽度
            // The bottom corners are inset by 1.5 frame widths horizontally and vertically, so a
            // touch on the frame bars themselves falls outside. A frame width of 0.06 gives a 0.09
            // m inset.
            Vector3 btmLeftPt1 = Camera.main.WorldToScreenPoint(P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));				//此边框左下角点
            Vector3 btmRightPt1 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(bewWidthM, _frameWidthM * 1.5f, 0) - new Vector3(_frameWidthM * 1.5f, 0, 0));
            Vector3 topLeftPt1, topRightPt1, btmLeftPt2, btmRightPt2;
            // topLeftPt1 and topRightPt1 sit 1.5 frame widths below the lower of the two tops, so
            // polygon 1 is the rectangle under the slope. btmLeftPt2 and btmRightPt2 sit below
            // each side's own top, so polygon 2 follows the sloped edge.
            if (leftHeightM > rightHeightM)
            {
                topLeftPt1 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM * 1.5f, rightHeightM - _frameWidthM * 1.5f, 0));				//此边框左上角点
                topRightPt1 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(bewWidthM, rightHeightM - _frameWidthM * 1.5f, 0) - new Vector3(_frameWidthM * 1.5f, 0, 0));
                btmLeftPt2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM * 1.5f, leftHeightM - _frameWidthM * 1.5f, 0));
                btmRightPt2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(bewWidthM, rightHeightM - _frameWidthM * 1.5f, 0) - new Vector3(_frameWidthM * 1.5f, 0, 0));
            }
            else
            {
                topLeftPt1 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM * 1.5f, leftHeightM - _frameWidthM * 1.5f, 0));				//此边框左上角点
                topRightPt1 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(bewWidthM, leftHeightM - _frameWidthM * 1.5f, 0) - new Vector3(_frameWidthM * 1.5f, 0, 0));
                btmLeftPt2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(_frameWidthM * 1.5f, leftHeightM - _frameWidthM * 1.5f, 0));
                btmRightPt2 = Camera.main.WorldToScreenPoint(P1M3 + new Vector3(bewWidthM, rightHeightM - _frameWidthM * 1.5f, 0) - new Vector3(_frameWidthM * 1.5f, 0, 0));
            }

            // The local names do not match the points they copy, but each list traces the
            // perimeter bottom-left, bottom-right, top-right, top-left.
            Vector2 topLeft1 = new Vector2(btmLeftPt1.x, btmLeftPt1.y);
            Vector2 topRight1 = new Vector2(btmRightPt1.x, btmRightPt1.y);
            Vector2 btmRight1 = new Vector2(topRightPt1.x, topRightPt1.y);
            Vector2 btmLeft1 = new Vector2(topLeftPt1.x, topLeftPt1.y);
            Vector2 btmRight2 = new Vector2(btmRightPt2.x, btmRightPt2.y);
            Vector2 btmLeft2 = new Vector2(btmLeftPt2.x, btmLeftPt2.y);
            var plgPts1 = new List<Vector2> { topLeft1, topRight1, btmRight1, btmLeft1 };
            bool isInPolygon1 = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), plgPts1);

            var plgPts2 = new List<Vector2> { topLeft1, topRight1, btmRight2, btmLeft2 };
            bool isInPolygon2 = VirtualCCHelper.IsInPolygon(new Vector2(touchPt.x, touchPt.y), plgPts2);
            // Glass and mullion creation may use the full sloped area (polygon 2). Every other
            // command is limited to the rectangle under the lower top (polygon 1).
            if (VirtualCCHelper.CmdType == CommandType.Create_Glass
                        || VirtualCCHelper.CmdType == CommandType.Create_VBar || VirtualCCHelper.CmdType == CommandType.Create_HBar)     // 当是画玻璃的时候,此处说明只能是边框下属画出的中梃和玻璃都在边框之内
            {
                if (isInPolygon2)
                {
                    // Each mullion is widened by half a mullion width on both sides before
                    // projection. A touch inside it rejects placement, so new items never start on
                    // a mullion.
                    foreach (Bar bar in HBarList)
                    {
                        Vector3 barDownPos = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, halfMullionWidthM, 0));
                        Vector3 barUpPos = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, halfMullionWidthM, 0));
                        bool _isIn = VirtualCCHelper.CheckPtIn(barDownPos, barUpPos, touchPt);
                        if (_isIn)
                        {
                            return false;
                        }
                    }

                    foreach (Bar bar in VBarList)
                    {
                        Vector3 barDownPos = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(halfMullionWidthM, 0, 0));
                        Vector3 barUpPos = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(halfMullionWidthM, 0, 0));
                        bool _isIn = VirtualCCHelper.CheckPtIn(barDownPos, barUpPos, touchPt);
                        if (_isIn)
                        {
                            return false;
                        }
                    }

                    //*************************判断点是否在玻璃或其他***************************
                    foreach (CCBase ccBase in CCBaseList)
                    {
                        // A touch inside an existing element blocks placement. The only exceptions
                        // are a glass leaf over a screen leaf and a screen leaf over a glass leaf;
                        // any other overlap returns false.
                        Vector3 ccBaseP1Pos = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        Vector3 ccBaseP2Pos = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                        bool _isIn = VirtualCCHelper.CheckPtIn(ccBaseP1Pos, ccBaseP2Pos, touchPt);
                        if (_isIn)
                        {
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)    // 如果是要放置玻璃的时候
                            {
                                ScreenLeaf _leaf = ccBase as ScreenLeaf;
                                if (_leaf != null)
                                {

                                }
                                else
                                {
                                    // 返回false
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)  // 如果是要防止纱窗的时候
                            {
                                GlassLeaf _leaf = ccBase as GlassLeaf;
                                if (_leaf != null)
                                {

                                }
                                else
                                {
                                    // 返回false
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    // Reached only when the point is inside the polygon, not on a mullion, and not
                    // blocked by an element.
                    return true;
                }
            }
            else
            {
                // Non-glass commands test polygon 1, the rectangle below the lower top.
                if (isInPolygon1)      // 当点在门窗边框里面的时候
                {
                    foreach (Bar bar in HBarList)
                    {
                        Vector3 barDownPos = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, halfMullionWidthM, 0));
                        Vector3 barUpPos = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, halfMullionWidthM, 0));
                        bool _isIn = VirtualCCHelper.CheckPtIn(barDownPos, barUpPos, touchPt);
                        if (_isIn)
                        {
                            return false;
                        }
                    }

                    foreach (Bar bar in VBarList)
                    {
                        Vector3 barDownPos = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(halfMullionWidthM, 0, 0));
                        Vector3 barUpPos = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(halfMullionWidthM, 0, 0));
                        bool _isIn = VirtualCCHelper.CheckPtIn(barDownPos, barUpPos, touchPt);
                        if (_isIn)
                        {
                            return false;
                        }
                    }

                    //*************************判断点是否在玻璃或其他***************************
                    foreach (CCBase ccBase in CCBaseList)
                    {
                        Vector3 ccBaseP1Pos = Camera.main.WorldToScreenPoint(ccBase.P1M3);
                        Vector3 ccBaseP2Pos = Camera.main.WorldToScreenPoint(ccBase.P2M3);
                        bool _isIn = VirtualCCHelper.CheckPtIn(ccBaseP1Pos, ccBaseP2Pos, touchPt);
                        if (_isIn)
                        {
                            // In this branch a security frame is also tolerated under glass or
                            // screen leaves, and a new security frame may overlap glass or screen
                            // leaves.
                            if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)    // 如果是要放置玻璃的时候
                            {
                                ScreenLeaf _leaf = ccBase as ScreenLeaf;
                                SecurityFrame _secFrame = ccBase as SecurityFrame;
                                if (_leaf != null || _secFrame != null)
                                {

                                }
                                else
                                {
                                    // 返回false
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)  // 如果是要防止纱窗的时候
                            {
                                GlassLeaf _leaf = ccBase as GlassLeaf;
                                SecurityFrame _secFrame = ccBase as SecurityFrame;
                                if (_leaf != null || _secFrame != null)
                                {

                                }
                                else
                                {
                                    // 返回false
                                    return false;
                                }
                            }
                            else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)  // 如果是要放置防盗网的时候
                            {
                                GlassLeaf _leaf = ccBase as GlassLeaf;
                                ScreenLeaf _scrLeaf = ccBase as ScreenLeaf;
                                if (_leaf != null || _scrLeaf != null)
                                {

                                }
                                else
                                {
                                    // 返回false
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

            // The touch is outside the active polygon, or the command uses the other branch and
            // missed its polygon.
            return false;
        }

        /// <summary>
        /// mousePosition is read directly as frame coordinates in metres, unlike the screen
        /// coordinates CheckIn takes. A click outside the frame's four corners returns null.
        /// Otherwise a horizontal or vertical mullion is grown to the nearest bounding bars,
        /// rounded, registered and linked. The result pairs the new bar with its two bounding bars.
        /// </summary>
        public override BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            Bar barO = null;
            Bar barMin = null;
            Bar barMax = null;

            // Corners in order bottom-left, bottom-right, right-top, left-top, so the polygon
            // follows the sloped top.
            var polyPts = new List<Vector2>();						//获取所有边框顶点
            polyPts.Add(new Vector2(P1M.x, P1M.y));							//左下
            polyPts.Add(new Vector2(P1M.x + bewWidthM, P1M.y));							//右下
            polyPts.Add(new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM));							//右上
            polyPts.Add(new Vector2(P1M.x, P1M.y + leftHeightM));

            bool isInPolygon = VirtualCCHelper.IsInPolygon(new Vector2(mousePosition.x, mousePosition.y), polyPts);

            if (!isInPolygon)       // 当点不在图元里面的时候
            {
                return null;
            }

            if (barType == BarPosition.Horizental)		//增加水平中梃
            {
                float topLowY = GetTopLowY();
                // Rejects clicks at or above the lowest point of the top bar. With topLowY 0.94, a
                // click at y 0.95 returns null, because a horizontal mullion there would cut into
                // the slope.
                if (topLowY - mousePosition.y <= VirtualCCHelper.FloatEpsilon)      // 点在中梃不可放置的范围之内时
                {
                    return null;
                }

                // 两个中梃的端点
                Vector2 barP1 = Vector2.zero;
                Vector2 barP2 = Vector2.zero;
                GrowBar(ref barP1, ref barP2, out barMin, out barMax, LineBarType.Horizental, mousePosition);

                // Endpoints are rounded with RoundM before the bar is built, so stored coordinates
                // stay on the rounding grid.
                barP1 = VirtualCCHelper.RoundM(barP1);              // 四舍五入
                barP2 = VirtualCCHelper.RoundM(barP2);              // 四舍五入

                barO = new Bar(BarPosition.Horizental, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                this.HBarList.Add(barO);
                this.HVBarList.Add(barO);
                // Neighbour links are made only with mullions; frame edge bars are recognised by
                // reference and left unlinked.
                if (barMin != this.leftBar)
                {
                    barO.LeftList.Add(barMin);
                    barMin.RightList.Add(barO);
                }
                if (barMax != this.rightBar)
                {
                    barO.RightList.Add(barMax);
                    barMax.LeftList.Add(barO);
                }
            }
            else if (barType == BarPosition.Vertical)	//增加垂直中梃
            {
                Vector2 barP1 = Vector2.zero;
                Vector2 barP2 = Vector2.zero;
                GrowBar(ref barP1, ref barP2, out barMin, out barMax, LineBarType.Vertical, mousePosition);

                barP1 = VirtualCCHelper.RoundM(barP1);              // 四舍五入
                barP2 = VirtualCCHelper.RoundM(barP2);              // 四舍五入
                // 当上下高度不一致的时候
                if (Math.Abs(leftHeightM - rightHeightM) > VirtualCCHelper.FloatEpsilon)
                {
                    // Clipping applies only when the frame is sloped and the grown top reaches the
                    // lower of the two heights. A bar stopped lower by a horizontal mullion stays
                    // a plain rectangle.
                    if (barP2.y - P1M.y >= MinHeight)
                    {
                        float angle = 0;            // 角度
                        Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
                        Vector2 v2 = new Vector2(1, 0);
                        angle = VirtualCCHelper.AngleBetween(v2, v);
                        float radian = VirtualCCHelper.ConvertDegreesToRadians(angle);
                        // Same inner slope line as in ReCalHeight, here one frame width inside the
                        // top. It is intersected with x = barP1.x + mullion width, the bar's right
                        // side, and the intersection becomes the bar's top corner.
                        Vector2 pt1 = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(radian)), P1M.y + leftHeightM);
                        Vector2 pt2 = new Vector2((float)(pt1.x + Math.Cos(radian)), (float)(pt1.y + Math.Sin(radian)));
                        Vector2 pt3 = new Vector2(barP1.x + _mullionWidthM, 1);
                        Vector2 pt4 = new Vector2(barP1.x + _mullionWidthM, 0);
                        Vector2 pt5 = VirtualCCHelper.GetIntersection(pt1, pt2, pt3, pt4);
                        barO = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, pt5, _mullionWidthM, angle, TopslopeArea.FrameNormal);
                    }
                    else
                    {
                        barO = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                    }
                }
                else
                {
                    barO = new Bar(BarPosition.Vertical, BarCutType.Cut90, barP1, barP2, _mullionWidthM);
                }
                this.VBarList.Add(barO);
                this.HVBarList.Add(barO);
                // Links the new vertical bar to the horizontal mullions below and above it,
                // skipping the frame's bottom and top bars.
                if (barMin != this.bottomBar)
                {
                    barO.DownList.Add(barMin);
                    barMin.UpList.Add(barO);
                }
                if (barMax != this.topBar)
                {
                    barO.UpList.Add(barMax);
                    barMax.DownList.Add(barO);
                }
            }
            else
            {

            }

            if (barO != null)
            {
                // A mullion records this frame as OwnFrame and itself as OwnElement, unlike edge
                // bars, whose OwnElement is the frame.
                barO.OwnFrame = this;
                barO.OwnElement = barO;
            }

            // The list always holds two entries, which may be frame edge bars. If barType is
            // neither horizontal nor vertical, barO and both entries are null.
            var barStruct = new List<CCBase>();					// 线条中梃相关的型材等
            barStruct.Add(barMin);
            barStruct.Add(barMax);
            return new BarStruct(barO, barStruct);
        }

        /// <summary>
        /// Does no inside test itself. GrowGlass supplies the glass rectangle and its four bounding
        /// bars. On a sloped frame, glass whose top reaches the top bar's lowest point gets a
        /// sloped top corner and the angle. The glass is then linked to its bounding mullions and
        /// returned with them.
        /// </summary>
        public override CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            Vector2 glassP1 = Vector2.zero;
            Vector2 glassP2 = Vector2.zero;
            Bar glassP1Bar = null;
            Bar glassP2Bar = null;
            Bar glassP3Bar = null;
            Bar glassP4Bar = null;
            GrowGlass(ref glassP1, ref glassP2, mousePosition, out glassP1Bar, out glassP2Bar, out glassP3Bar, out glassP4Bar);

            glassP1 = VirtualCCHelper.RoundM(glassP1);              // 四舍五入
            glassP2 = VirtualCCHelper.RoundM(glassP2);              // 四舍五入

            // 当上下高度不一致的时候
            Glass glass = null;
            if (Math.Abs(leftHeightM - rightHeightM) > VirtualCCHelper.FloatEpsilon)
            {
                // The test is glassP2.y - GetTopLowY() >= -FloatEpsilon, so a top equal to the low
                // point within epsilon counts and the glass is clipped to the slope.
                if (glassP2.y - GetTopLowY() >= -VirtualCCHelper.FloatEpsilon)
                {
                    float angle = 0;            // 角度
                    Vector2 v = (new Vector2(P1M.x + bewWidthM, P1M.y + rightHeightM)) - (new Vector2(P1M.x, P1M.y + leftHeightM));
                    Vector2 v2 = new Vector2(1, 0);
                    angle = VirtualCCHelper.AngleBetween(v2, v);
                    float radian = VirtualCCHelper.ConvertDegreesToRadians(angle);
                    // Same inner slope line as in AddBar, intersected with the vertical line at
                    // the glass's right x, glassP2.x.
                    Vector2 pt1 = new Vector2((float)(P1M.x + _frameWidthM / Math.Sin(radian)), P1M.y + leftHeightM);
                    Vector2 pt2 = new Vector2((float)(pt1.x + Math.Cos(radian)), (float)(pt1.y + Math.Sin(radian)));
                    Vector2 pt3 = new Vector2(glassP2.x, 1);
                    Vector2 pt4 = new Vector2(glassP2.x, 0);
                    Vector2 pt5 = VirtualCCHelper.GetIntersection(pt1, pt2, pt3, pt4);
                    glass = new Glass(glassP1, pt5, angle);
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

            this.CCBaseList.Add(glass);
            // Each bounding mullion records the glass on the side facing it; frame edge bars get
            // no link.
            if (glassP1Bar != this.leftBar)
            {
                glassP1Bar.RightList.Add(glass);
            }
            if (glassP2Bar != this.rightBar)
            {
                glassP2Bar.LeftList.Add(glass);
            }
            if (glassP3Bar != this.topBar)
            {
                glassP3Bar.DownList.Add(glass);
            }
            if (glassP4Bar != this.bottomBar)
            {
                glassP4Bar.UpList.Add(glass);
            }

            if (glass != null)      // 当玻璃不为空的时候
            {
                glass.OwnFrame = this;
                glass.OwnElement = glass;
            }

            // Collects the bounding bars that are not null, in the order left, right, top, bottom.
            var glassStruct = new List<CCBase>();
            if (glassP1Bar != null)
                glassStruct.Add(glassP1Bar);
            if (glassP2Bar != null)
                glassStruct.Add(glassP2Bar);
            if (glassP3Bar != null)
                glassStruct.Add(glassP3Bar);
            if (glassP4Bar != null)
                glassStruct.Add(glassP4Bar);
            return new CCBaseStruct(glass, glassStruct);
        }

        /// <summary>
        /// 生长中梃
        /// </summary>
        /// <param name="_barP1">中梃的第一个端点</param>
        /// <param name="_barP2">中梃的第二个端点</param>
        /// <param name="minBar"></param>
        /// <param name="maxBar"></param>
        /// <param name="_barType">中梃的类型: 垂直or水平</param>
        /// <param name="mousePosition">鼠标点信息</param>
        public override void GrowBar(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            // 获取图纸位置
            Vector3 worldPos = mousePosition;

            // Horizontal mullion. It starts between the inner frame edges, shifted by the side
            // offsets. Every vertical mullion spanning the click's y narrows the span: the closest
            // right edge left of the click sets X1Max and the closest left edge right of it sets
            // X2Min. Those mullions, or the frame sides, become minBar and maxBar. The bar is one
            // mullion width thick, centred on the click's y.
            if (_barType == LineBarType.Horizental)					// 水平中梃
            {
                float X1Max = P1M.x + _frameWidthM + LeftXOffsetM;
                float X2Min = P1M.x + bewWidthM - _frameWidthM - RightXOffsetM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;

                this.VBarList.ForEach(x =>
                {
                    if (x.P1M.y < worldPos.y)
                    {
                        if (x.P2M.y > worldPos.y)
                        {
                            if (x.P2M.x < worldPos.x)
                            {
                                if (x.P2M.x > X1Max)
                                {
                                    X1Max = x.P2M.x;
                                    _attachLeftBar = x;
                                }
                            }
                            if (x.P2M.x > worldPos.x)
                            {
                                if (x.P1M.x < X2Min)
                                {
                                    X2Min = x.P1M.x;
                                    _attachRightBar = x;
                                }
                            }
                        }
                    }
                });
                _barP1.x = X1Max;
                _barP2.x = X2Min;
                _barP1.y = worldPos.y - _mullionWidthM * 0.5f;
                _barP2.y = worldPos.y + _mullionWidthM * 0.5f;

                // With AutoAdsorptive on, the existing horizontal mullion whose attached object
                // lies closest in y to the click, within BarAdsorptiveValue, sets the new bar's y.
                // This aligns the two bars. If none is that close, FirstOrDefault gives null and
                // the click y stays.
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // 判断点是否能自动吸附到中梃上
                    var _attachBar = HBarList.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y)).ToList().FirstOrDefault();  // 先找到一个直接吸附上的
                    if (_attachBar != null)
                    {
                        _barP1.y = _attachBar.AttachObject.transform.position.y - _mullionWidthM * 0.5f;
                        _barP2.y = _attachBar.AttachObject.transform.position.y + _mullionWidthM * 0.5f;
                    }
                }
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)	// 垂直中梃
            {
                // Vertical mullion: it grows from one frame width above the bottom up to one frame
                // width below MaxHeight. On a sloped frame the top is the higher side, and AddBar
                // later clips it to the slope. Horizontal mullions spanning the click's x narrow
                // this range.
                float Y1Max = P1M.y + _frameWidthM;
                float Y2Min = P1M.y + MaxHeight - _frameWidthM;
                Bar _attachBottomBar = bottomBar;
                Bar _attachTopBar = topBar;
                this.HBarList.ForEach(x =>
                {
                    if (x.P1M.x < worldPos.x)
                    {
                        if (x.P2M.x > worldPos.x)
                        {
                            // The top edge (P2M.y) of a bar below the click bounds the start. The
                            // bottom edge (P1M.y) of a bar above it bounds the end.
                            if (x.P2M.y < worldPos.y)
                            {
                                if (x.P2M.y > Y1Max)
                                {
                                    Y1Max = x.P2M.y;
                                    _attachBottomBar = x;
                                }
                            }
                            if (x.P2M.y > worldPos.y)
                            {
                                if (x.P1M.y < Y2Min)
                                {
                                    Y2Min = x.P1M.y;
                                    _attachTopBar = x;
                                }
                            }
                        }
                    }
                });
                _barP1.y = Y1Max;
                _barP2.y = Y2Min;
                _barP1.x = worldPos.x - _mullionWidthM * 0.5f;
                _barP2.x = worldPos.x + _mullionWidthM * 0.5f;
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    // 判断点是否能自动吸附到中梃上
                    var _attachBar = VBarList.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue)
                        .OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x)).ToList().FirstOrDefault();  // 先找到一个直接吸附上的
                    if (_attachBar != null)
                    {
                        // Snaps the new vertical bar's x to the closest existing vertical mullion
                        // within BarAdsorptiveValue, the same way as the horizontal case.
                        _barP1.x = _attachBar.AttachObject.transform.position.x - _mullionWidthM * 0.5f;
                        _barP2.x = _attachBar.AttachObject.transform.position.x + _mullionWidthM * 0.5f;
                    }
                }
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
                // Fallback for any other line type: it grows horizontally between the inner frame
                // edges without side offsets. Every vertical mullion counts, whether or not it
                // spans the click's y.
                float x1Max = P1M.x + _frameWidthM;
                float x2Min = P2M.x - _frameWidthM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;
                VBarList.ForEach(x =>
                {
                    if (x.P2M.x < worldPos.x)
                    {
                        // The bar is chosen before x1Max is updated, so both ternaries compare
                        // against the old limit and pick the same mullion.
                        _attachLeftBar = x.P2M.x > x1Max ? x : _attachLeftBar;
                        x1Max = x.P2M.x > x1Max ? x.P2M.x : x1Max;
                    }
                    if (x.P2M.x > worldPos.x)
                    {
                        _attachRightBar = x.P1M.x < x2Min ? x : _attachRightBar;
                        x2Min = x.P1M.x < x2Min ? x.P1M.x : x2Min;
                    }
                });
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - _mullionWidthM * 0.5f;
                _barP2.y = worldPos.y + _mullionWidthM * 0.5f;
                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
        }

        /// <summary>
        /// 玻璃生长
        /// </summary>
        /// <param name="_barP1">中梃的第一个端点</param>
        /// <param name="_barP2">中梃的第二个端点</param>
        /// <param name="mousePosition">鼠标点信息</param>
        public override void GrowGlass(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj, out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            // Horizontal limits start at the inner frame edges plus side offsets, and vertical
            // limits at the bottom inner edge and the top bar's lowest point. Nearby mullions then
            // shrink the rectangle around the click. The bars that set each limit are returned,
            // defaulting to the frame's edge bars.
            Vector3 worldPos = mousePosition;
            float x1Max = P1M.x + _frameWidthM + LeftXOffsetM;
            float x2Min = P2M.x - _frameWidthM - RightXOffsetM;
            Bar left = leftBar;						// 左边中梃
            Bar right = rightBar;					// 右边中梃
            Bar up = topBar;							// 上面中梃
            Bar down = bottomBar;					// 下面中梃
            VBarList.ForEach(x =>
            {
                // A vertical mullion bounds the glass if it spans the click's y. It also counts if
                // both the click and the mullion's top are in the sloped band, at or above
                // MinHeight. Mullions clipped to the slope end below the top, but they still
                // divide the glass above them.
                if ((x.P1M.y < worldPos.y && x.P2M.y > worldPos.y) || (worldPos.y >= MinHeight + P1M.y && x.P2M.y >= MinHeight + P1M.y))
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
            });
            _barP1.x = x1Max;
            _barP2.x = x2Min;

            // The top limit is the top bar's lowest point, so without a horizontal mullion the
            // rectangle stops under the slope. AddGlass then extends it to the slope line.
            float y1Max = P1M.y + _frameWidthM;
            float y2Min = GetTopLowY();
            HBarList.ForEach(x =>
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
            });
            _barP1.y = y1Max;
            _barP2.y = y2Min;
            leftObj = left;
            rightObj = right;
            upObj = up;
            downObj = down;
        }

        /// <summary>
        /// 获取最上而上中梃一点的Y值
        /// </summary>
        /// <returns></returns>
        private float GetTopLowY()
        {
            // Vertices 0 and 2 are offset by CenterPtM3 to get frame coordinates, and the lower of
            // their y values is taken. AddBar, AddGlass and GrowGlass use this as the highest y
            // usable without touching the top bar.
            return Math.Min((topBar.Vertices[0] + topBar.CenterPtM3).y, (topBar.Vertices[2] + topBar.CenterPtM3).y);
        }
    }
}
