/*
 * Builds the geometry of an arched window frame: a straight-sided outer frame with an arc top, an
 * inner C-shaped arc bar set inside it, and the ring between the two arcs split into equal
 * segments by radial bars, with an arc-shaped glass in each segment. CalFrame drives the build:
 * GetTopslope finds where the outer arc's inner edge meets the side bars, the four outer bars are
 * created from P1M, WidthM and HeightM, and three helpers then receive the arc top bar. After
 * that, InitArcFixedBar and InitArcOutIn lay out the inner bars and glasses. Lengths are held in
 * metres, and the millimetre properties convert by a factor of 1000. GetAnyBarPt turns each radial
 * centre line into four corner points cut by the outer and inner circles.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Interface;
using DestMath;
using UnityEngine;
using Vectrosity;

namespace Assets.Scripts.Comm
{
    public partial class FrameCAS : Frame
    {
        #region

        /// <summary>
        /// Rise of the arc above the spring line at P1M.y + HeightM, in metres; the constructor
        /// replaces this default with a value derived from the width.
        /// </summary>
        protected float _arcHeightM = 0.4f;
        protected float _arcHeightMPre;

        // 中间bar(C型Bar)
        private ArcBar arcInBar;

        // 弧型框中的边上bar
        private Bar inLeftBar;
        private Bar inRightBar;

        // 中间弧框上的2个折线边框, 左右
        private Bar inLeftTopBar;
        private Bar inRightTopBar;

        /// <summary>
        /// Used as the rise above P1M.y + HeightM at which the inner arc bar starts and the inner
        /// side bars end; InitArcOutIn also receives it as the height of the inner arc's end
        /// points.
        /// </summary>
        private float inArcOutYOffset;
        private float inArcInYOffset;

        // 边条 顶部和外弧型相同位置偏差
        private float outLeftOffset;
        /// <summary>
        /// GetTopslope fills both offsets with the rise, above P2M.y, of the point where the outer
        /// arc's inner circle crosses the inner face of a side bar; InitArcFixedBar and
        /// InitArcOutIn read only outLeftOffset, for both sides.
        /// </summary>
        private float outRightOffset;

        // 边条 外边框 上弧顶部的竖直斜方向与Y轴偏差角度
        private float outLeftTopslope;
        /// <summary>
        /// Angle in degrees, as GetTopslope computes it, passed as the top slope of the outer right
        /// bar; it falls back to 180 when the right line misses the circle.
        /// </summary>
        private float outRightTopslope;

        /// <summary>
        /// Passed as the top slopes of the inner left and inner right vertical bars in
        /// InitArcFixedBar.
        /// </summary>
        private float inLeftTopslope;
        private float inRightTopslope;

        // 允许在中线Bar的八边组成的可变动的玻璃
        public List<Bar> InFrameVariableBarList;
        /// <summary>
        /// Holds the five bars built by InitArcFixedBar; InFrameVariableBarList holds the
        /// UniformCount - 1 radial dividers built by InitArcOutIn.
        /// </summary>
        public List<Bar> InFrameFixedBarList;
        /// <summary>
        /// One glass per arc segment, so UniformCount entries after InitArcOutIn; if this list or
        /// the divider list is non-empty, InitArcOutIn returns without rebuilding.
        /// </summary>
        public List<Glass> InFrameVariableGlassList;

        // 允许在中线左侧Bar
        public List<Bar> HBarListCASLeft;
        public List<Bar> VBarListCASLeft;
        public List<Bar> HVBarListCASLeft;
        public List<CCBase> CCBaseListCASLeft;

        // 允许在中线右侧Bar
        public List<Bar> HBarListCASRight;
        public List<Bar> VBarListCASRight;
        public List<Bar> HVBarListCASRight;
        public List<CCBase> CCBaseListCASRight;

        #endregion

        public FrameCAS(FrameParameter frameParameter, BarJoinType _barJoinType)
            : base(frameParameter, _barJoinType)
        {

            this.TypeName = "FrameCAS";
            // Derives the arc rise as one fifth of the frame width, converted from mm to m: a 1500
            // mm wide frame gets 1500 * 0.001 * 0.2 = 0.3 m.
            _arcHeightM = frameParameter.WidthMM * 0.001f * 0.2f;

            InFrameVariableBarList = new List<Bar>();
            InFrameFixedBarList = new List<Bar>();
            InFrameVariableGlassList = new List<Glass>();

            HBarListCASLeft = new List<Bar>();
            VBarListCASLeft = new List<Bar>();
            HVBarListCASLeft = new List<Bar>();
            CCBaseListCASLeft = new List<CCBase>();

            HBarListCASRight = new List<Bar>();
            VBarListCASRight = new List<Bar>();
            HVBarListCASRight = new List<Bar>();
            CCBaseListCASRight = new List<CCBase>();
        }
        #region
        /// <summary>
        /// Raw metre value with no rounding, unlike ArcHeightMM, which passes through
        /// VirtualCCHelper.RoundMM and RoundM.
        /// </summary>
        public float ArcHeightM
        {
            get
            {
                return _arcHeightM;
            }
            set
            {
                _arcHeightM = value;
            }
        }

        public float ArcHeightMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(_arcHeightM * 1000f);
            }
            set
            {
                _arcHeightM = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        public float ArcHeightMPre
        {
            get
            {
                return _arcHeightMPre;
            }
            set
            {
                _arcHeightMPre = value;
            }
        }

        public override float KShowWidth
        {
            get
            {
                return WidthM;
            }
        }

        /// <summary>
        /// Shown height includes the arc: HeightM 1.2 with ArcHeightM 0.3 gives 1.5.
        /// </summary>
        public override float KShowHeight
        {
            get { return HeightM + ArcHeightM; }
        }

        public float ArcHeightMMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(_arcHeightMPre * 1000f);
            }
            set
            {
                _arcHeightMPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        public ArcBar ArcInBar
        {
            get
            {
                return arcInBar;
            }

            set
            {
                arcInBar = value;
            }
        }

        public Bar InLeftBar
        {
            get
            {
                return inLeftBar;
            }

            set
            {
                inLeftBar = value;
            }
        }

        public Bar InRightBar
        {
            get
            {
                return inRightBar;
            }

            set
            {
                inRightBar = value;
            }
        }
        #endregion

        #region CAS弧性框的中间C形Bar与框边水平距离
        /// <summary>
        /// Read as a vertical distance in the code: the inner arc's apex sits this far below the
        /// outer arc's apex, both in arcInBar's height and in InitArcOutIn's inCenterPt.
        /// </summary>
        private float arcInSDisM = 0.4f;
        public float ArcInSDisM
        {
            get
            {
                return arcInSDisM;
            }

            set
            {
                arcInSDisM = value;
            }
        }
        /// <summary>
        /// Converts by a factor of 1000 without the RoundMM or RoundM step that ArcHeightMM
        /// applies.
        /// </summary>
        public float ArcInSDisMM
        {
            get
            {
                return arcInSDisM * 1000f;
            }

            set
            {
                arcInSDisM = (value * 0.001f);
            }
        }

        private float arcInSDisMPre = 0.4f;
        public float ArcInSDisMPre
        {
            get
            {
                return arcInSDisMPre;
            }

            set
            {
                arcInSDisMPre = value;
            }
        }
        public float ArcInSDisMMPre
        {
            get
            {
                return arcInSDisMPre * 1000f;
            }

            set
            {
                arcInSDisMPre = (value * 0.001f);
            }
        }




        /// <summary>
        /// Horizontal inset from P1M.x, and from the right edge, to the ends of the inner arc and
        /// to the outer faces of the inner side bars.
        /// </summary>
        private float arcInSFrameDis = 0.4f;
        public float ArcInSFrameDisM
        {
            get
            {
                return arcInSFrameDis;
            }

            set
            {
                arcInSFrameDis = value;
            }
        }
        public float ArcInSFrameDisMM
        {
            get
            {
                return arcInSFrameDis * 1000f;
            }

            set
            {
                arcInSFrameDis = (value * 0.001f);
            }
        }

        private float arcInSFrameDisPre = 0.4f;
        public float ArcInSFrameDisMPre
        {
            get
            {
                return arcInSFrameDisPre;
            }

            set
            {
                arcInSFrameDisPre = value;
            }
        }

        public float ArcInSFrameDisMMPre
        {
            get
            {
                return arcInSFrameDisPre * 1000f;
            }

            set
            {
                arcInSFrameDisPre = (value * 0.001f);
            }
        }
        #endregion



        private int uniformCount = 3; // 等分内外弧的个数
        /// <summary>
        /// The setter ignores zero and negative values, so the count stays at least 1 and the
        /// divisions by UniformCount in InitArcOutIn never divide by zero.
        /// </summary>
        public int UniformCount
        {
            get
            {
                return uniformCount;
            }

            set
            {
                if (value > 0)
                {
                    uniformCount = value;
                }
            }
        }
        private int uniformCountPre = 3;
        public int UniformCountPre
        {
            get
            {
                return uniformCountPre;
            }

            set
            {
                if (value > 0)
                {
                    uniformCountPre = value;
                }
            }
        }


        public Bar InLeftTopBar
        {
            get
            {
                return inLeftTopBar;
            }

            set
            {
                inLeftTopBar = value;
            }
        }

        public Bar InRightTopBar
        {
            get
            {
                return inRightTopBar;
            }

            set
            {
                inRightTopBar = value;
            }
        }

        /// <summary>
        /// Passed as the slope of the slanted bar that joins the outer left bar to the inner arc's
        /// left end; rightTopTopslope plays the same role on the right.
        /// </summary>
        private float leftTopTopslope;
        public float LeftTopTopslope
        {
            get
            {
                return leftTopTopslope;
            }

            set
            {
                leftTopTopslope = value;
            }
        }
        private float rightTopTopslope;
        public float RightTopTopslope
        {
            get
            {
                return rightTopTopslope;
            }

            set
            {
                rightTopTopslope = value;
            }
        }

        // 最小窗顶边距离点的最小y
        private float leftTopMinYPre;
        private float rightTopMinYPre;
        private float inTopMinYPre;

        /// <summary>
        /// Rebuilds the outer frame, then the inner arc layout; each call appends the four outer
        /// bars to FrameBarList.
        /// </summary>
        public override void CalFrame()
        {
            //判断左下和右下点后进行变换后，按照框架宽度拼装四个Bar；

            BarCutType barCutType = BarCutType.Cut45;
            // Straight45 maps to 45-degree cuts, StraightH and ArcC map to square cuts, and any
            // other join type keeps the Cut45 default.
            if (this.BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (this.BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (this.BarJoinType == BarJoinType.ArcC)
            {
                barCutType = BarCutType.Cut90;
            }

            #region 外四边框

            float frameWidthM = _frameWidthM;

            // Must run before the side bars are built, because it sets outLeftTopslope and
            // outRightTopslope, which the side bars take as their top slopes, as well as
            // outLeftOffset, which InitArcFixedBar and InitArcOutIn read later.
            GetTopslope();
            // For StraightH the side bars stand on the bottom bar, which runs the full width; the
            // top arc bar is the same for every join type.
            float sideBottomY = this.BarJoinType == BarJoinType.StraightH ? P1M.y + frameWidthM : P1M.y;
            if (barCutType == BarCutType.Cut45 || barCutType == BarCutType.Cut90)
            {
                // The left bar spans one frame width from P1M.x and rises to the spring line P1M.y
                // + HeightM; its top is sloped by outLeftTopslope so it can meet the arc bar.
                this.leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, sideBottomY),
                    new Vector2(
                        P1M.x + frameWidthM,
                        P1M.y + HeightM)
                    , frameWidthM, outLeftTopslope, TopslopeArea.FrameCA);
                this.rightBar = new Bar(BarPosition.Right, barCutType,
                    new Vector2(
                        P1M.x + WidthM - frameWidthM,
                        sideBottomY),
                    new Vector2(
                        P1M.x + WidthM,
                        P1M.y + HeightM)
                    , frameWidthM, outRightTopslope, TopslopeArea.FrameCA);
                // The arc bar starts and ends at the outer corners on the spring line and rises by
                // _arcHeightM at mid-width, with a thickness of frameWidthM.
                this.topBar = new ArcBar(BarPosition.Top, ArcBarType.Vertical,
                    new Vector2(
                        P1M.x,
                        P1M.y + HeightM),
                    new Vector2(
                        P1M.x + WidthM,
                        P1M.y + HeightM)
                    , frameWidthM, _arcHeightM);
                // The bottom bar always spans the full width; for non-StraightH joins the side
                // bars also start at P1M.y, so the corners overlap and the cut type decides the
                // join.
                this.bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M,
                        new Vector2(
                              P1M.x + WidthM,
                             P1M.y + frameWidthM)
                    , frameWidthM);
            }
            // The four bars are built for both cut types, so each one added here is new.
            FrameBarList.Add(leftBar);
            FrameBarList.Add(rightBar);
            FrameBarList.Add(topBar);
            FrameBarList.Add(bottomBar);
            // Every bar in FrameBarList is pointed back at this frame, including any bars it held
            // before this call.
            FrameBarList.ForEach(x => x.OwnElement = this);

            #endregion 外四边框
            // These three receive the arc top bar and run before InitArcFixedBar, which reads
            // inArcOutYOffset and the inner and top slope fields they precede.
            GetLeftRightTopTopslope(topBar as ArcBar);
            GetArcYOffset(topBar as ArcBar);
            GetArcTopslope(topBar as ArcBar);

            InitArcFixedBar();
            // Passes the outer offset as the outer arc's end rise and inArcOutYOffset as the inner
            // arc's end rise; on a repeat CalFrame the existing dividers and glasses are kept,
            // because InitArcOutIn returns early.
            InitArcOutIn(outLeftOffset, inArcOutYOffset);
            // Both dimension labels span P1M to P2M, one drawn below horizontally and one to the
            // right vertically.
            hDownInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            vRightInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);
            if (wallShow)
            {
                // The wall runs from the origin to the frame's bottom-right x at P1M.y.
                brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }
        }

        #region 初始化内弧型框
        // 初始化固定的Bar: 中间的弧形Bar和左右边的，以及中间框上的左右边的斜边框
        private void InitArcFixedBar()
        {
            // 弧形Bar
            this.arcInBar = new ArcBar(BarPosition.Top, ArcBarType.Vertical,
                new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset),
                new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset),
                _mullionWidthM, _arcHeightM + P1M.y + HeightM - arcInSDisM - (P1M.y + HeightM + inArcOutYOffset));

            // 左侧Bar
            this.inLeftBar = new Bar(BarPosition.Left, BarCutType.Cut90,
                new Vector2(P1M.x + arcInSFrameDis, P1M.y + _frameWidthM),
                new Vector2(P1M.x + arcInSFrameDis + _mullionWidthM, P1M.y + HeightM + inArcOutYOffset),
                 _mullionWidthM, inLeftTopslope, TopslopeArea.FrameCA);

            // 右侧Bar
            this.inRightBar = new Bar(BarPosition.Right, BarCutType.Cut90,
                new Vector2(P1M.x + WidthM - _mullionWidthM - arcInSFrameDis, P1M.y + _frameWidthM),
                new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset),
                 _mullionWidthM, inRightTopslope, TopslopeArea.FrameCA);

            // 左侧顶部Bar
            this.inLeftTopBar = new Bar(BarPosition.Top, BarCutType.Cut90,
                new Vector2(P1M.x + _frameWidthM, P1M.y + HeightM + outLeftOffset),
                new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset),
                 _mullionWidthM, leftTopTopslope, TopslopeArea.FrameCAS);

            // 右侧顶部Bar
            this.inRightTopBar = new Bar(BarPosition.Top, BarCutType.Cut90,
                new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + inArcOutYOffset),
                new Vector2(P1M.x + WidthM - _frameWidthM, P1M.y + HeightM + outLeftOffset),
                 _mullionWidthM, rightTopTopslope, TopslopeArea.FrameCAS);

            // The inner arc's height works out to _arcHeightM - arcInSDisM - inArcOutYOffset, so
            // its apex lands arcInSDisM below the outer apex: with a rise of 0.3, arcInSDisM 0.1
            // and an offset of 0.05, the height is 0.15 and the apex sits at HeightM + 0.2. The
            // side bars stand on the bottom bar at P1M.y + _frameWidthM, and each top bar runs
            // from a side bar's inner face at the outer offset to an end of the inner arc.
            InFrameFixedBarList.Add(this.arcInBar);
            InFrameFixedBarList.Add(this.inLeftBar);
            InFrameFixedBarList.Add(this.inRightBar);
            InFrameFixedBarList.Add(this.inLeftTopBar);
            InFrameFixedBarList.Add(this.inRightTopBar);

            // Every fixed inner bar is pointed back at this frame.
            InFrameFixedBarList.ForEach(x => x.OwnElement = this);
        }
        #endregion

        #region 初始化弧形窗框中间C形区域
        // 初始化等分剖分的C型中间Bar点
        private void InitArcOutIn(float _leftInOffset, float _inArcYOffset)
        {
            // Guard that makes the layout build only once; changes to UniformCount or sizes are
            // not applied while either list holds items.
            if (InFrameVariableBarList.Count > 0 || InFrameVariableGlassList.Count > 0)
            {
                return;
            }
            // 外弧线的左右点
            Vector2 outLeftPt = new Vector2(P1M.x + _frameWidthM, P1M.y + HeightM + _leftInOffset);
            // The outer arc's ends lie on the inner faces of the side bars, at the rise found by
            // GetTopslope.
            Vector2 outRightPt = new Vector2(P1M.x + WidthM - _frameWidthM, P1M.y + HeightM + _leftInOffset);
            // The apex sits one frame width below the outer apex, on the inner edge of the top arc
            // bar, so the three points describe the arc bar's inner circle.
            Vector2 outCenterPt = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + ArcHeightM - _frameWidthM);

            // 内弧线的左右点
            Vector2 inLeftPt = new Vector2(P1M.x + arcInSFrameDis, P1M.y + HeightM + _inArcYOffset);
            Vector2 inRightPt = new Vector2(P1M.x + WidthM - arcInSFrameDis, P1M.y + HeightM + _inArcYOffset);
            // The inner apex sits arcInSDisM below the outer apex, matching the apex of arcInBar.
            Vector2 inCenterPt = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + ArcHeightM - arcInSDisM);


            // 中心点和半径
            Vector2 _centerPt = VirtualCCHelper.GetArcCenterPt(outLeftPt, outRightPt, outCenterPt);
            // Both radii are measured from the one centre found on the outer arc, so the two arcs
            // are concentric; the inner radius comes only from inCenterPt.
            float outRadius = Vector2.Distance(_centerPt, outCenterPt);
            float inRadius = Vector2.Distance(_centerPt, inCenterPt);

            // 圆弧的角度
            Vector2 lineFlat = new Vector2(1, 0);
            // The code treats AngleBetween results as degrees, since they are later passed to
            // ConvertDegreesToRadians; the right end has the smaller angle, so angles grow from
            // right to left.
            float outLeftTopAngle = VirtualCCHelper.AngleBetween(lineFlat, outLeftPt - _centerPt);
            float outRightTopAngle = VirtualCCHelper.AngleBetween(lineFlat, outRightPt - _centerPt);
            float outArcAngle = Math.Abs(outLeftTopAngle - outRightTopAngle);
            // Worked case: ends at 60 and 120 degrees with UniformCount 3 give a 60-degree span
            // and 20-degree steps, with dividers at 80 and 100 degrees.
            float uniformOutAngle = outArcAngle / UniformCount;

            float inLeftTopAngle = VirtualCCHelper.AngleBetween(lineFlat, inLeftPt - _centerPt);
            float inRightTopAngle = VirtualCCHelper.AngleBetween(lineFlat, inRightPt - _centerPt);
            float inArcAngle = Math.Abs(inLeftTopAngle - inRightTopAngle);
            float uniformInAngle = inArcAngle / UniformCount;

            // Builds only the inner boundaries, so UniformCount 3 gives 2 dividers and
            // UniformCount 1 gives none; each divider's centre line runs from a point on the outer
            // circle to one on the inner circle at matching steps.
            for (int i = 1; i < UniformCount; i++) // 坐标系右往左
            {
                float outUniAngle = VirtualCCHelper.ConvertDegreesToRadians(outRightTopAngle + i * uniformOutAngle);
                Vector2 outUniPt = new Vector2(
                    (float)(outRadius * Math.Cos(outUniAngle)),
                    (float)(outRadius * Math.Sin(outUniAngle)))
                    + _centerPt;

                float inUniAngle = VirtualCCHelper.ConvertDegreesToRadians(inRightTopAngle + i * uniformInAngle);
                Vector2 inUniPt = new Vector2(
                    (float)(inRadius * Math.Cos(inUniAngle)),
                    (float)(inRadius * Math.Sin(inUniAngle)))
                    + _centerPt;

                List<Vector3> ds = new List<Vector3>();
                // The corner points come from the divider's two edge lines cut by both circles,
                // and are stored in the order inner-L, outer-L, inner-R, outer-R.
                AnyBarStruct anyBarStruct = GetAnyBarPt(_centerPt, outRadius, inRadius, outUniPt, inUniPt);
                ds.Add(new Vector3(anyBarStruct.inLeftPt.x, anyBarStruct.inLeftPt.y));
                ds.Add(new Vector3(anyBarStruct.outLeftPt.x, anyBarStruct.outLeftPt.y));
                ds.Add(new Vector3(anyBarStruct.inRightPt.x, anyBarStruct.inRightPt.y));
                ds.Add(new Vector3(anyBarStruct.outRightPt.x, anyBarStruct.outRightPt.y));
                Bar bar = new Bar(BarPosition.FrameCASAny, outUniPt, inUniPt,
                                _mullionWidthM, ds);
                InFrameVariableBarList.Add(bar);
            }

            // Builds one glass per segment, from segment UniformCount at the left end down to
            // segment 1 at the right end; in every branch the Right_2 points hold the boundary at
            // the larger angle and the Left_2 points the one at the smaller angle.
            for (int i = UniformCount; i > 0; i--)
            {
                Vector2 outRightPt_2, outLeftPt_2, inRightPt_2, inLeftPt_2;
                // With a single segment there are no dividers, so the glass spans the whole ring
                // from the arc's left ends to its right ends.
                if (UniformCount == 1)
                {
                    // 坐标系右往左 和左半边共用一个bar
                    inRightPt_2 = inLeftPt;
                    outRightPt_2 = outLeftPt;
                    inLeftPt_2 = inRightPt;
                    outLeftPt_2 = outRightPt;
                }
                else if (i == UniformCount)
                {
                    // The leftmost segment is bounded by the arc's left ends and by the L edge of
                    // the divider at step i - 1.
                    inRightPt_2 = inLeftPt;
                    outRightPt_2 = outLeftPt;

                    float outUniAngle = VirtualCCHelper.ConvertDegreesToRadians(outRightTopAngle + (i - 1) * uniformOutAngle);
                    Vector2 outUniPt = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle)),
                        (float)(outRadius * Math.Sin(outUniAngle)))
                        + _centerPt;

                    float inUniAngle = VirtualCCHelper.ConvertDegreesToRadians(inRightTopAngle + (i - 1) * uniformInAngle);
                    Vector2 inUniPt = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle)),
                        (float)(inRadius * Math.Sin(inUniAngle)))
                        + _centerPt;

                    AnyBarStruct anyBarStruct = GetAnyBarPt(_centerPt, outRadius, inRadius, outUniPt, inUniPt);
                    inLeftPt_2 = anyBarStruct.inLeftPt;
                    outLeftPt_2 = anyBarStruct.outLeftPt;
                }
                else if (i == 1)
                {
                    // The rightmost segment is bounded by the R edge of the divider at step 1 and
                    // by the arc's right ends.
                    float outUniAngle = VirtualCCHelper.ConvertDegreesToRadians(outRightTopAngle + i * uniformOutAngle);
                    Vector2 outUniPt = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle)),
                        (float)(outRadius * Math.Sin(outUniAngle)))
                        + _centerPt;

                    float inUniAngle = VirtualCCHelper.ConvertDegreesToRadians(inRightTopAngle + i * uniformInAngle);
                    Vector2 inUniPt = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle)),
                        (float)(inRadius * Math.Sin(inUniAngle)))
                        + _centerPt;

                    AnyBarStruct anyBarStruct = GetAnyBarPt(_centerPt, outRadius, inRadius, outUniPt, inUniPt);
                    inRightPt_2 = anyBarStruct.inRightPt;
                    outRightPt_2 = anyBarStruct.outRightPt;

                    inLeftPt_2 = inRightPt;
                    outLeftPt_2 = outRightPt;
                }
                else
                {
                    // A middle segment lies between two dividers: it takes the R edge of the
                    // divider at step i and the L edge of the divider at step i - 1, each
                    // recomputed here from the same angles as the first loop.
                    float outUniAngle_1 = VirtualCCHelper.ConvertDegreesToRadians(outRightTopAngle + i * uniformOutAngle);
                    Vector2 outUniPt_1 = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle_1)),
                        (float)(outRadius * Math.Sin(outUniAngle_1)))
                        + _centerPt;

                    float inUniAngle_1 = VirtualCCHelper.ConvertDegreesToRadians(inRightTopAngle + i * uniformInAngle);
                    Vector2 inUniPt_1 = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle_1)),
                        (float)(inRadius * Math.Sin(inUniAngle_1)))
                        + _centerPt;

                    AnyBarStruct anyBarStruct_1 = GetAnyBarPt(_centerPt, outRadius, inRadius, outUniPt_1, inUniPt_1);
                    inRightPt_2 = anyBarStruct_1.inRightPt;
                    outRightPt_2 = anyBarStruct_1.outRightPt;

                    float outUniAngle_0 = VirtualCCHelper.ConvertDegreesToRadians(outRightTopAngle + (i - 1) * uniformOutAngle);
                    Vector2 outUniPt_0 = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle_0)),
                        (float)(outRadius * Math.Sin(outUniAngle_0)))
                        + _centerPt;

                    float inUniAngle_0 = VirtualCCHelper.ConvertDegreesToRadians(inRightTopAngle + (i - 1) * uniformInAngle);
                    Vector2 inUniPt_0 = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle_0)),
                        (float)(inRadius * Math.Sin(inUniAngle_0)))
                        + _centerPt;

                    AnyBarStruct anyBarStruct_0 = GetAnyBarPt(_centerPt, outRadius, inRadius, outUniPt_0, inUniPt_0);
                    inLeftPt_2 = anyBarStruct_0.inLeftPt;
                    outLeftPt_2 = anyBarStruct_0.outLeftPt;
                }

                // 弧形玻璃
                int glassUnitCount = 10;
                // The segment's angular span is split into 10 slices, and each glass vertex is
                // rebuilt from an angle and a radius, so every vertex lies exactly on the outer or
                // inner circle.
                float outArcAngle_2 = VirtualCCHelper.AngleBetween(lineFlat, outRightPt_2 - _centerPt);
                float outArcAngle_1 = VirtualCCHelper.AngleBetween(lineFlat, outLeftPt_2 - _centerPt);
                float outArcAngle_ = Math.Abs(outArcAngle_2 - outArcAngle_1);
                float outUniAngle_ = outArcAngle_ / glassUnitCount;

                float inArcAngle_2 = VirtualCCHelper.AngleBetween(lineFlat, inRightPt_2 - _centerPt);
                float inArcAngle_1 = VirtualCCHelper.AngleBetween(lineFlat, inLeftPt_2 - _centerPt);
                float inArcAngle_ = Math.Abs(inArcAngle_2 - inArcAngle_1);
                float inUniAngle_ = inArcAngle_ / glassUnitCount;

                List<Vector2> vertices = new List<Vector2>();

                // Walks from the larger angle down to the smaller one, adding inner, outer,
                // next-inner and next-outer points per slice, so each glass gets 40 vertices with
                // adjacent slices repeating their shared pair.
                for (int j = glassUnitCount; j > 0; j--)
                {
                    float outUniAngle = VirtualCCHelper.ConvertDegreesToRadians(outArcAngle_1 + j * outUniAngle_);
                    float outUniAngle_1 = VirtualCCHelper.ConvertDegreesToRadians(outArcAngle_1 + (j - 1) * outUniAngle_);
                    float inUniAngle = VirtualCCHelper.ConvertDegreesToRadians(inArcAngle_1 + j * inUniAngle_);
                    float inUniAngle_1 = VirtualCCHelper.ConvertDegreesToRadians(inArcAngle_1 + (j - 1) * inUniAngle_);
                    Vector2 outUniPt = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle)),
                        (float)(outRadius * Math.Sin(outUniAngle)))
                        + _centerPt;

                    Vector2 inUniPt = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle)),
                        (float)(inRadius * Math.Sin(inUniAngle)))
                        + _centerPt;

                    Vector2 outUniPt_1 = new Vector2(
                        (float)(outRadius * Math.Cos(outUniAngle_1)),
                        (float)(outRadius * Math.Sin(outUniAngle_1)))
                        + _centerPt;

                    Vector2 inUniPt_1 = new Vector2(
                        (float)(inRadius * Math.Cos(inUniAngle_1)),
                        (float)(inRadius * Math.Sin(inUniAngle_1)))
                        + _centerPt;

                    vertices.Add(inUniPt);
                    vertices.Add(outUniPt);
                    vertices.Add(inUniPt_1);
                    vertices.Add(outUniPt_1);
                }
                // The glass receives the vertex list in the strip order built above.
                Glass _tmp = new Glass(vertices);
                InFrameVariableGlassList.Add(_tmp);
            }
        }

        /// <summary>
        /// Builds a bar of width _mullionWidthM along the line from outPt to inPt and finds where
        /// its two long edges cross the outer and inner circles around centerPt.
        /// </summary>
        private AnyBarStruct GetAnyBarPt(Vector2 centerPt, float outRadius, float inRadius, Vector2 outPt, Vector2 inPt)
        {
            Line tmpLine = new Line(outPt, inPt);
            UnitPoint unitOutPt = new UnitPoint(outPt);
            UnitPoint unitInPt = new UnitPoint(inPt);
            // Each end point is moved half a mullion width along the line's normal in both
            // directions; L uses -Normal and R uses +Normal, giving the two edge lines.
            UnitPoint unitOutLPt = unitOutPt.Move(-tmpLine.Normal * _mullionWidthM * 0.5);
            UnitPoint unitOutRPt = unitOutPt.Move(tmpLine.Normal * _mullionWidthM * 0.5);
            UnitPoint unitInLPt = unitInPt.Move(-tmpLine.Normal * _mullionWidthM * 0.5);
            UnitPoint unitInRPt = unitInPt.Move(tmpLine.Normal * _mullionWidthM * 0.5);
            // Each edge line is extended 100 times its own length in both directions, so a 0.1 m
            // edge becomes a segment about 20 m long that crosses both circles whatever the bar's
            // length.
            Vector2 outLPt = new Vector2((float)unitOutLPt.X, (float)unitOutLPt.Y)
                + 100 * (new Vector2((float)unitOutLPt.X, (float)unitOutLPt.Y)
                - new Vector2((float)unitInLPt.X, (float)unitInLPt.Y));
            Vector2 _outLPt = new Vector2((float)unitOutLPt.X, (float)unitOutLPt.Y)
                - 100 * (new Vector2((float)unitOutLPt.X, (float)unitOutLPt.Y)
                - new Vector2((float)unitInLPt.X, (float)unitInLPt.Y));
            Vector2 outRPt = new Vector2((float)unitOutRPt.X, (float)unitOutRPt.Y)
                + 100 * (new Vector2((float)unitOutRPt.X, (float)unitOutRPt.Y)
                - new Vector2((float)unitInRPt.X, (float)unitInRPt.Y));
            Vector2 _outRPt = new Vector2((float)unitOutRPt.X, (float)unitOutRPt.Y)
                - 100 * (new Vector2((float)unitOutRPt.X, (float)unitOutRPt.Y)
                - new Vector2((float)unitInRPt.X, (float)unitInRPt.Y));

            // 外圆
            Vector2 selectedOutLPt = Vector2.zero;
            Vector2 selectedOutLPt_ = Vector2.zero;
            // LineInterCircle takes the squared radius; of the two crossings, the one with the
            // larger y is kept as the point on the drawn upper arc.
            VirtualCCHelper.LineInterCircle(outLPt, _outLPt, centerPt, outRadius * outRadius, ref selectedOutLPt, ref selectedOutLPt_);
            if (selectedOutLPt_.y > selectedOutLPt.y)
            {
                Vector2 tmpvec = selectedOutLPt;
                selectedOutLPt = selectedOutLPt_;
                selectedOutLPt_ = tmpvec;
            }
            Vector2 selectedOutRPt = Vector2.zero;
            Vector2 selectedOutRPt_ = Vector2.zero;
            VirtualCCHelper.LineInterCircle(outRPt, _outRPt, centerPt, outRadius * outRadius, ref selectedOutRPt, ref selectedOutRPt_);
            if (selectedOutRPt_.y > selectedOutRPt.y)
            {
                Vector2 tmpvec = selectedOutRPt;
                selectedOutRPt = selectedOutRPt_;
                selectedOutRPt_ = tmpvec;
            }

            // 内圆
            Vector2 selectedInLPt = Vector2.zero;
            Vector2 selectedInLPt_ = Vector2.zero;
            // The inner circle is cut with the same extended edge lines, so the bar's inner
            // corners sit on the same edges as its outer ones.
            VirtualCCHelper.LineInterCircle(outLPt, _outLPt, centerPt, inRadius * inRadius, ref selectedInLPt, ref selectedInLPt_);
            if (selectedInLPt_.y > selectedInLPt.y)
            {
                Vector2 tmpvec = selectedInLPt;
                selectedInLPt = selectedInLPt_;
                selectedInLPt_ = tmpvec;
            }
            Vector2 selectedInRPt = Vector2.zero;
            Vector2 selectedInRPt_ = Vector2.zero;
            VirtualCCHelper.LineInterCircle(outRPt, _outRPt, centerPt, inRadius * inRadius, ref selectedInRPt, ref selectedInRPt_);
            if (selectedInRPt_.y > selectedInRPt.y)
            {
                Vector2 tmpvec = selectedInRPt;
                selectedInRPt = selectedInRPt_;
                selectedInRPt_ = tmpvec;
            }

            return new AnyBarStruct(selectedOutLPt, selectedOutRPt, selectedInLPt, selectedInRPt);
        }
        #endregion


        #region CAS四种型材上边框 -- 及上框的拉斜

        // 获取左右2个上图标横框的角度
        private void GetTopslope()
        {
            // Fits a circle through the two points at P2M's height and the outer apex, then
            // shrinks it by one frame width to get the arc bar's inner edge.
            Vector2 circlePtLB = new Vector2(P1M.x, P2M.y);
            Vector2 circlePtRB = P2M;
            Vector2 circlePtCT = new Vector2(P1M.x + WidthM * 0.5f, P1M.y + HeightM + _arcHeightM);

            // 最终的弧形两个交点
            Vector2 circleCenter = VirtualCCHelper.GetArcCenterPt(circlePtLB, circlePtCT, circlePtRB);
            float radius = Vector2.Distance(circleCenter, circlePtCT);
            float innerRadius = radius - _frameWidthM;

            Vector2 selectedPtLB = Vector2.zero;
            Vector2 selectedPtRB = Vector2.zero;
            Vector2 selectedPtLB_ = Vector2.zero;
            Vector2 selectedPtRB_ = Vector2.zero;
            // 先计算左直线和圆交点，再计算右直线和圆交点, 用最大Y值为准
            bool leftInterRes = VirtualCCHelper.LineInterCircle(
                new Vector2(P1M.x + _frameWidthM, 100),
                new Vector2(P1M.x + _frameWidthM, -100),
                circleCenter,
            innerRadius * innerRadius,
                ref selectedPtLB, ref selectedPtLB_);
            // Of the two crossings with the vertical line at the left bar's inner face, the higher
            // one is kept, which is the crossing on the arc.
            if (selectedPtLB_.y > selectedPtLB.y)
            {
                Vector2 tmpvec = selectedPtLB;
                selectedPtLB = selectedPtLB_;
                selectedPtLB_ = tmpvec;
            }
            // The vertical line at x = P1M.x + WidthM - _frameWidthM, from y 100 to -100, is the
            // right bar's inner face; its result and swap mirror the left side.
            bool rightInterRes = VirtualCCHelper.LineInterCircle(
                 new Vector2(P1M.x + WidthM - _frameWidthM, 100),
                 new Vector2(P1M.x + WidthM - _frameWidthM, -100),
                 circleCenter,
                 innerRadius * innerRadius,
                ref selectedPtRB, ref selectedPtRB_);
            if (selectedPtRB_.y > selectedPtRB.y)
            {
                Vector2 tmpvec = selectedPtRB;
                selectedPtRB = selectedPtRB_;
                selectedPtRB_ = tmpvec;
            }
            Vector2 selectedPt1 = selectedPtLB;
            Vector2 selectedPt2 = selectedPtRB;

            // Each vector runs from an outer corner at P2M's height to the crossing on the same
            // side, so its angle from the x axis is the slope the side bar's top needs, and its y
            // is the rise above that corner.
            Vector2 vec1 = selectedPt1 - circlePtLB;
            Vector2 vec2 = selectedPt2 - circlePtRB;

            Vector2 xenVec = new Vector2(1, 0);
            this.outLeftTopslope = VirtualCCHelper.AngleBetween(xenVec, vec1);
            this.outRightTopslope = VirtualCCHelper.AngleBetween(xenVec, vec2);
            // These rises are later added to P1M.y + HeightM to place the ends of the outer arc's
            // inner edge.
            outLeftOffset = vec1.y;
            outRightOffset = vec2.y;
            // When a line misses the circle, the slopes fall back to 0 and 180, the x axis
            // pointing right and left; the offsets are still taken from whatever the crossing
            // points hold.
            if (!leftInterRes)
            {
                outLeftTopslope = 0;
            }
            if (!rightInterRes)
            {
                outRightTopslope = 180;
            }
        }

        #endregion
    }
}
