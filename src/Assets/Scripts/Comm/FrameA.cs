/*
 * Models an arched window frame: a straight bottom bar under a circular arc whose ends sit on the
 * lower-left and lower-right corners and whose apex touches the top edge, filled with a fan-shaped
 * arc glass and optional mullions. The constructor converts millimetre input to metres and loads
 * profile dimensions into DxfParameter according to the product. CalFrame then creates the bottom
 * bar, the outer arc bar, the top and right info labels and the glass. ReCal later updates those
 * same objects in place and rebuilds InFrameVariableBarList, and ArcBarIn as well when SecondArc
 * is set. ReCalArcOutIn recalculates the rebuilt pieces, and GetGlassList supplies the glass
 * outline to both CalFrame and ReCal.
 */
namespace Assets.Scripts.Comm
{
    using System.Collections.Generic;  // 列表等集合的名字空间
    using Assets.Scripts.Interface;
    using UnityEngine;                // 和游戏开发相关的类名字空间

    /// <summary>
    /// All geometry is in metres. P1M is the lower-left corner and P2M the upper-right, so the
    /// bottom bar lies along y = P1M.y and the arc apex at y = P2M.y. Positions are derived again
    /// from P1M, P2M and the cached profile widths each time CalFrame or ReCal runs.
    /// </summary>
    public class FrameA : CCBase
    {
        /// <summary>
        /// The constructor sets these to the initial P1M and P2M. Apart from that, this class
        /// writes them only through the P1MPre/P2MPre and P1MMPre/P2MMPre setters, which round on
        /// the way in.
        /// </summary>
        protected Vector2 p1MPre;     // forward P1M
        protected Vector2 p2MPre;     // forward P2M

        // 底框
        protected Bar bottomBar;
        // 弧形框外框
        protected ArcBar arcBarOut;  
        // 弧形框内框
        protected ArcBar arcBarIn;

        // 全玻
        protected Glass arcGlass;

        // 弧形段格数 2或者4
        public int ArcCount;
        // 是否拥有第二条弧线
        public bool SecondArc = false;
        // 第二条弧线的弧宽 (背靠背)
        private float sArcWidthM = 0;
        // 第二条弧线的弧高 (背靠背)
        private float sArcHeightM = 0;

        // 横向是否有拼接竖料
        private bool hasJoinBar = false;

        /// <summary>
        /// 绘制横梃中的变化弧形竖料万一有平开扇/轨道/平开扇的情况
        /// </summary>
        public List<Bar> InFrameVariableBarList;

        /// <summary>
        /// 绘制横梃中的变化弧形玻璃万一有平开扇/轨道/平开扇的情况
        /// </summary>
        public List<Glass> InFrameVariableGlassList;

        /// <summary>
        /// Holds the profile dimensions for the chosen product. The Init methods fill its
        /// millimetre fields, then read FrameWidthM, MullionWidthM and LeafWidthM back from it into
        /// the cached widths below.
        /// </summary>
        public DXFPara DxfParameter;
        // 产品ID
        public int ProductID = 666666;

        /// <summary>
        /// Cached profile widths in metres. They stay zero until an Init method runs, and the bar,
        /// arc and glass geometry reads them either directly or through the width properties.
        /// </summary>
        protected float _frameWidthM = 0f;
        protected float _mullionWidthM = 0f;
        protected float _leafWidthM = 0f;

        protected Vector2 arcCenterPt;

        #region side Label

        /// <summary>
        /// CalFrame creates only the top and right labels. The bottom and left fields stay null
        /// unless they are assigned from outside, and UpdateInfo skips null labels.
        /// </summary>
        public InfoLabel hDownInfoLabel = null;     // 下框外信息栏
        public InfoLabel vRightInfoLabel = null;    // 右框外信息栏
        public InfoLabel hUpInfoLabel = null;       // 上框外信息栏
        public InfoLabel vLeftInfoLabel = null;     // 左框外信息栏
        // 外边尺寸是否显示
        public bool hUpShow = true;
        /// <summary>
        /// Within this class, only UpdateInfo reads these flags. It applies each one to the
        /// matching label's AttachObject.
        /// </summary>
        public bool hDownShow = true;
        public bool vLeftShow = true;
        public bool vRightShow = true;

        #endregion
        #region 构造基础

        /// <summary>
        /// Converts the millimetre corner and size to metres. For example, P1MM (100, 200) with
        /// width 1500 and height 800 gives P1M (0.1, 0.2) and P2M (1.6, 1.0). InitProduct runs last
        /// because it needs ProductID, which is copied from frameParameter just before it.
        /// </summary>
        public FrameA(FrameParameter frameParameter)
        {
            TypeName = "FrameA";
            Guid = System.Guid.NewGuid();
            P1M = new Vector2(frameParameter.P1MM.x * 0.001f, frameParameter.P1MM.y * 0.001f);
            P2M = new Vector2(P1M.x + frameParameter.WidthMM * 0.001f, P1M.y + frameParameter.HeightMM * 0.001f);

            // The previous-position corners start equal to the current ones; the P1MPre and P2MPre
            // setters pass them through RoundM.
            P1MPre = P1M;
            P2MPre = P2M;

            // Only the SeparationWithJoin join type sets the joining-bar flag; every other join
            // type leaves it false.
            if (frameParameter.FrmJoinType == FrameJoinType.SeparationWithJoin)
            {
                hasJoinBar = true;
            }
            else
            {
                hasJoinBar = false;
            }

            // Both lists must exist before ReCal, which clears InFrameVariableBarList, and before
            // ReCalArcOutIn, which iterates both lists.
            InFrameVariableBarList = new List<Bar>();
            InFrameVariableGlassList = new List<Glass>();
            ProductID = frameParameter.ProductID;
            InitProduct();
        }

        public float FrameWidthM
        {
            get
            {
                return this._frameWidthM;
            }
        }

        public float MullionWidthM
        {
            get
            {
                return this._mullionWidthM;
            }
        }

        public float LeafWidthM
        {
            get
            {
                return this._leafWidthM;
            }
        }

        /// <summary>
        /// Half the mullion width in metres. For example, a 54 mm mullion gives 0.027, the offset
        /// from a centred mullion's middle line to each of its edges.
        /// </summary>
        public float HalfMullionWidthM
        {
            get
            {
                return 0.5f * this._mullionWidthM;
            }
        }

        /// <summary>
        /// These millimetre views multiply the cached metre widths by 1000 without rounding, unlike
        /// WidthMM and HeightMM.
        /// </summary>
        public float FrameWidthMM
        {
            get
            {
                return 1000 * this._frameWidthM;
            }
        }

        public float MullionWidthMM
        {
            get
            {
                return 1000 * this._mullionWidthM;
            }
        }

        public float LeafWidthMM
        {
            get
            {
                return 1000 * this._leafWidthM;
            }
        }
        #endregion

        #region Get Set

        /// <summary>
        /// The setters replace the part objects that ReCal later updates through UpdateBar and
        /// ReCal. A replacement must therefore be non-null before ReCal runs.
        /// </summary>
        public Bar BottomBar
        {
            get
            {
                return this.bottomBar;
            }

            set
            {
                this.bottomBar = value;
            }
        }

        public ArcBar ArcBarOut
        {
            get
            {
                return this.arcBarOut;
            }

            set
            {
                this.arcBarOut = value;
            }
        }

        public ArcBar ArcBarIn
        {
            get
            {
                return this.arcBarIn;
            }

            set
            {
                this.arcBarIn = value;
            }
        }

        /// <summary>
        /// The metre width is scaled by 1000 and passed through RoundMM, so callers get the rounded
        /// millimetre figure rather than the raw product.
        /// </summary>
        public override float WidthMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(WidthM * 1000) ;
            }
        }

        public override float HeightMM
        {
            get
            {
                return VirtualCCHelper.RoundMM(HeightM * 1000);
            }
        }
        #endregion
        #region 以前的位置
        /// <summary>
        /// Reading scales the stored metres by 1000 and applies RoundMM. Writing scales by 0.001
        /// and applies RoundM before storing, so a value read back through P1MPre has passed
        /// through RoundM twice.
        /// </summary>
        public Vector2 P1MMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(this.p1MPre * 1000);
            }
            set
            {
                this.p1MPre = VirtualCCHelper.RoundM(value * 0.001f);                
            }
        }

        public Vector2 P2MMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(this.p2MPre * 1000);
            }
            set
            {
                this.p2MPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }

        /// <summary>
        /// Both the getter and the setter apply RoundM, so the stored value has already been
        /// rounded once before the getter rounds it again.
        /// </summary>
        public Vector2 P1MPre
        {
            get
            {
                return VirtualCCHelper.RoundM(this.p1MPre);
            }
            set
            {
                this.p1MPre = VirtualCCHelper.RoundM(value);
            }
        }

        public Vector2 P2MPre
        {
            get
            {
                return VirtualCCHelper.RoundM(p2MPre);
            }
            set
            {
                this.p2MPre = VirtualCCHelper.RoundM(value);
            }
        }
        #endregion
        #region 第二个弧
        /// <summary>
        /// Width and height of the optional second arc in metres. ReCal builds that arc only when
        /// SecondArc is true and both values differ from zero by more than FloatEpsilon.
        /// </summary>
        public float SArcWidthM
        {
            get
            {
                return this.sArcWidthM;
            }

            set
            {
                this.sArcWidthM = value;
            }
        }

        public float SArcHeightM
        {
            get
            {
                return this.sArcHeightM;
            }

            set
            {
                this.sArcHeightM = value;
            }
        }

        /// <summary>
        /// The millimetre setters convert by 0.001 with no rounding; for example, setting 1200
        /// stores 1.2 m.
        /// </summary>
        public float SArcWidthMM
        {
            get
            {
                return sArcWidthM * 1000;
            }

            set
            {
                this.sArcWidthM = value * 0.001f;
            }
        }

        public float SArcHeightMM
        {
            get
            {
                return this.sArcHeightM * 1000;
            }

            set
            {
                this.sArcHeightM = value * 0.001f;
            }
        }

        public Glass ArcGlass
        {
            get
            {
                return this.arcGlass;
            }

            set
            {
                this.arcGlass = value;
            }
        }

        public bool HasJoinBar
        {
            get
            {
                return this.hasJoinBar;
            }

            set
            {
                this.hasJoinBar = value;
            }
        }
        #endregion

        #region private 变量赋值
        /// <summary>
        /// Chooses the profile dimensions. ProductID 666666 takes the defaults directly. Any other
        /// ID is looked up in ProductInfoList and matched by exact name against three profile sets,
        /// and an unrecognised name falls back to the defaults. When no product has that ID, no
        /// Init method runs, so the frame, mullion and leaf widths used by CalFrame and ReCal
        /// remain zero.
        /// </summary>
        private void InitProduct()
        {
            if (ProductID == 666666) // 普通组框
            {
                InitDefaultValue();
            }
            else
            {
                // List.Find returns null when no entry carries the ID, which is the case the null
                // check below handles.
                var _product = VirtualCCHelper.ProductInfoData.ProductInfoList.Find(x => x.Id == ProductID);
                if (_product != null)
                {
                    if (_product.Name == "非断桥系列平开窗外开")
                    {
                        InitPKCWK();
                    }
                    else if (_product.Name == "双扇双轨左外右内")
                    {
                        InitTLCSG();
                    }
                    else if (_product.Name == "非断桥系列平开窗内开")
                    {
                        InitPKCNK();
                    }
                    else
                    {
                        InitDefaultValue();
                    }
                }
            }
        }

        /// <summary>
        /// The default profile set; its numbers are identical to InitPKCWK. The cached metre widths
        /// are read from DxfParameter only after all of its fields have been assigned.
        /// </summary>
        private void InitDefaultValue()
        {
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;
            DxfParameter.MullionDepthOffsetMM = 0;
            DxfParameter.LeafDepthOffsetMM =  7;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -7.7f;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -28.79f;
            DxfParameter.HingeDepthOffsetMM = 15;
            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0;
            DxfParameter.AddLeafLengthMM = 18;
            DxfParameter.AddMullionFrameLengthMM = 0;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;
            DxfParameter.AddLeafMullionLengthMM = 23.2f;
            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// The profile set for the second product name. It has a 30 mm wide, 80 mm deep frame, 46
        /// mm leaves, a 22 mm glass depth and a -9 mm glass-to-frame length addition. It is the
        /// only set that also fills Leaf0WayDepthOffsetMM and Leaf1WayDepthOffsetMM; the other sets
        /// leave those fields unchanged.
        /// </summary>
        private void InitTLCSG()
        {
            UnityEngine.Debug.Log("初始化：双扇双轨左外右内");
            DxfParameter.FrameWidthMM = 30;
            DxfParameter.FrameDepthMM = 80;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 46;
            DxfParameter.LeafDepthMM = 36.5f;
            DxfParameter.MullionDepthOffsetMM = 0;
            DxfParameter.LeafDepthOffsetMM = 7.9f;
            DxfParameter.GlassLeafDepthMM = 22;
            DxfParameter.GlassLeafDepthOffsetMM = -7.3f;
            DxfParameter.GlassDepthMM = 22;
            DxfParameter.GlassDepthOffsetMM = -23.8f;
            DxfParameter.HingeDepthOffsetMM = 15;
            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0;
            DxfParameter.AddLeafLengthMM = 18;
            DxfParameter.AddMullionFrameLengthMM = 0;
            DxfParameter.AddLeafFrameLengthMM = 10.5f;
            DxfParameter.AddLeafMullionLengthMM = 23.2f;
            DxfParameter.AddGlassLeafLengthMM = 15;
            DxfParameter.AddGlassFrameLengthMM = -9;
            DxfParameter.Leaf0WayDepthOffsetMM = 7.9f;
            DxfParameter.Leaf1WayDepthOffsetMM = -36;
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// The profile set for the first product name. It uses the same numbers as InitDefaultValue
        /// and differs only by the log line.
        /// </summary>
        private void InitPKCWK()
        {
            UnityEngine.Debug.Log("初始化：非断桥系列平开窗外开");
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;
            DxfParameter.MullionDepthOffsetMM = 0;
            DxfParameter.LeafDepthOffsetMM = 7;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -7.7f;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -28.79f;
            DxfParameter.HingeDepthOffsetMM = 15;
            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0;
            DxfParameter.AddLeafLengthMM = 18;
            DxfParameter.AddMullionFrameLengthMM = 0;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;
            DxfParameter.AddLeafMullionLengthMM = 23.2f;
            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// The profile set for the third product name. Its widths and lengths match InitPKCWK, but
        /// the leaf depth offset changes sign from 7 to -7 mm, and the glass-leaf and glass depth
        /// offsets become -28 and -7.3 mm.
        /// </summary>
        private void InitPKCNK()
        {
            UnityEngine.Debug.Log("初始化：非断桥系列平开窗内开");
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;
            DxfParameter.MullionDepthOffsetMM = 0;
            DxfParameter.LeafDepthOffsetMM = -7;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -28;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -7.3f;
            DxfParameter.HingeDepthOffsetMM = 15;
            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0;
            DxfParameter.AddLeafLengthMM = 18;
            DxfParameter.AddMullionFrameLengthMM = 0;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;
            DxfParameter.AddLeafMullionLengthMM = 23.2f;
            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }
        #endregion

        /// <summary>
        /// 创建弧形框各部件
        /// </summary>
        public virtual void CalFrame()
        {
            // 半弧的起始点P1
            Vector2 arcStartPt = new Vector2(P1M.x, P1M.y);
            // 半弧的起始点P2
            Vector2 arcEndPt = new Vector2(P2M.x, P1M.y);
            // 半弧的半弧点
            Vector2 arcPt = new Vector2(P1M.x + WidthM * 0.50f, P2M.y);
            // 这三个点就共同确定了一个弧形圆心
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcStartPt, arcPt, arcEndPt);
            // 获取圆弧的半径
            float arcOutRadius = Vector2.Distance(arcCenterPt, arcPt);
            // 第二个弧的半径
            float arcInRadius = arcOutRadius - FrameWidthM;
            // 计算横线截取圆的两个点
            Vector2 r1 = Vector2.zero;
            // CalFrame creates every object that ReCal later updates: the bottom bar, the outer
            // arc bar, the top and right labels, and the arc glass. It therefore has to run once
            // before ReCal, which calls methods on them without null checks.
            Vector2 r2 = Vector2.zero;
            // Intersects the horizontal line y = P1M.y + FrameWidthM, which is the top edge of the
            // bottom bar, with an inner circle whose radius is the outer arc radius minus the
            // frame width. Example, if GetArcCenterPt returns the centre of the circle through the
            // three points: a 2 m by 1 m frame at the origin has centre (1, 0) and radius 1. With
            // a 41 mm frame the inner radius is 0.959, and the hits fall at x = 1 ± √(0.959² −
            // 0.041²), about 0.042 and 1.958.
            bool res = VirtualCCHelper.LineInterCircle(new Vector2(-100f, P1M.y + FrameWidthM), new Vector2(100f, P1M.y + FrameWidthM), arcCenterPt, arcInRadius * arcInRadius, ref r1, ref r2);
            // Orders the two hits so that r1 is the left one and r2 the right one; both the bottom
            // bar outline and the glass sweep depend on this left-to-right order.
            if (r1.x > r2.x)
            {
                var tempPt = r1;
                r1 = r2;
                r2 = tempPt;
            }

            // The bottom bar outline lists the outer lower-left corner, the left inner-arc hit,
            // the outer lower-right corner and the right inner-arc hit. Its upper ends therefore
            // stop where the inner arc meets the bar's top edge.
            List<Vector3> profile = new List<Vector3>();
            profile.Add(arcStartPt);
            profile.Add(r1);
            profile.Add(arcEndPt);
            profile.Add(r2);
            // 创建底框
            this.bottomBar = new Bar(
                BarPosition.AnyHorizental,
                P1M,  // 框外矩形的起始点
                new Vector2(P2M.x, P1M.y + FrameWidthM), // 框外矩形的终止点
                profile, 
                FrameWidthM, BarAlign.Center);
           
            // 创建弧形带
            this.arcBarOut = new ArcBar(BarPosition.Top, ArcBarType.FrameArc, P1M, new Vector2(P2M.x, P1M.y), FrameWidthM, P2M.y - P1M.y);
            this.arcBarOut.OwnElement = this;
            this.bottomBar.OwnElement = this;
            OwnElement = this;

            // 上信息栏
            this.hUpInfoLabel = new InfoLabel(new Vector2(P1M.x, P2M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalUp);
            // The right label is created spanning P1M to P2M; ReCal later moves it onto the right
            // edge, x = P1M.x + WidthM.
            this.vRightInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);

            
            List<Vector2> glassList = new List<Vector2>();
            // The glass arc runs from r1 through the apex lowered by the frame width to r2. The
            // same r1 and r2 also serve as the base points whose midpoint becomes the hub of the
            // glass fan.
            Vector2 glassMPt = new Vector2(P1M.x + WidthM * 0.50f, P2M.y - this.FrameWidthM);
            Vector2 glassLeftPt = r1;
            Vector2 glassRightPt = r2;
            this.GetGlassList(ref glassList, r1, glassMPt, r2, glassLeftPt, glassRightPt);
            this.arcGlass = new Glass(glassList);
        }

        /// <summary>
        /// 重新计算弧形框各部件
        /// </summary>
        public override void ReCal()
        {
            // 下框
            // 半弧的起始点P1
            Vector2 arcStartPt = new Vector2(P1M.x, P1M.y);
            // 半弧的起始点P2
            Vector2 arcEndPt = new Vector2(P2M.x, P1M.y);
            // 半弧的半弧点
            Vector2 arcPt = new Vector2(P1M.x + WidthM * 0.50f, P2M.y);
            // 这三个点就共同确定了一个弧形圆心
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcStartPt, arcPt, arcEndPt);

            // 获取圆弧的半径
            float arcOutRadius = Vector2.Distance(arcCenterPt, arcPt);
            // 第二个弧的半径
            float arcInRadius = arcOutRadius - this._frameWidthM;
            // 计算横线截取圆的两个点
            Vector2 r1 = Vector2.zero;
            // ReCal repeats CalFrame's base geometry, producing the same inner circle and the same
            // base hits r1 and r2, before it works out the mullion edge lines. The two
            // computations must stay identical so that the updated bottom bar matches the one
            // CalFrame built.
            Vector2 r2 = Vector2.zero;
            bool res = VirtualCCHelper.LineInterCircle(new Vector2(-100f, P1M.y + FrameWidthM), new Vector2(100f, P1M.y + FrameWidthM), arcCenterPt, arcInRadius * arcInRadius, ref r1, ref r2);
            if (r1.x > r2.x)
            {
                var temp = r1;
                r1 = r2;
                r2 = temp;
            }

            // 填充玻璃片用
            Vector2 glassMPt = new Vector2(P1M.x + WidthM * 0.50f, P2M.y - this.FrameWidthM);
            Vector2 glassLeftPt = r1;
            Vector2 glassRightPt = r2;
            Vector2 mCircleLeft1Pt = Vector2.zero;
            Vector2 mCircleLeft2Pt = Vector2.zero;

            // Vertical lines at the two edges of a centred mullion, x = middle ± half the mullion
            // width, are cut with the inner circle. After the swap, each pair's 1Pt is the upper
            // hit, where the centre mullion meets the arc. In the 2 m example with 54 mm mullions,
            // the lines are x = 0.973 and x = 1.027.
            bool bins = VirtualCCHelper.LineInterCircle(
                new Vector2(glassMPt.x - 0.5f * this._mullionWidthM, 100f),
                new Vector2(glassMPt.x - 0.5f * this._mullionWidthM, -100f),
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref mCircleLeft1Pt,
                ref mCircleLeft2Pt);
            if (mCircleLeft2Pt.y > mCircleLeft1Pt.y)
            {
                var mCircleLeftTemp = mCircleLeft1Pt;
                mCircleLeft1Pt = mCircleLeft2Pt;
                mCircleLeft2Pt = mCircleLeftTemp;
            }

            Vector2 mCircleRight1Pt = Vector2.zero;
            Vector2 mCircleRight2Pt = Vector2.zero;
            bool bouts = VirtualCCHelper.LineInterCircle(
                new Vector2(glassMPt.x + 0.5f * this._mullionWidthM, 100f),
                new Vector2(glassMPt.x + 0.5f * this._mullionWidthM, -100f),
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref mCircleRight1Pt,
                ref mCircleRight2Pt);
            if (mCircleRight2Pt.y > mCircleRight1Pt.y)
            {
                var mCircleRightTemp = mCircleRight1Pt;
                mCircleRight1Pt = mCircleRight2Pt;
                mCircleRight2Pt = mCircleRightTemp;
            }

            // pInsCenter is the middle of the bottom bar's top edge. The LeftDown and RightDown
            // points are the feet of the centre mullion's two edges, half a mullion width to
            // either side.
            Vector2 pInsCenter = 0.5f * (glassLeftPt + glassRightPt);
            Vector2 pInsLeftDown = 0.5f * (glassLeftPt + glassRightPt) + new Vector2(-0.5f * this._mullionWidthM, 0f);
            Vector2 pInsRightDown = 0.5f * (glassLeftPt + glassRightPt) + new Vector2(0.5f * this._mullionWidthM, 0f);

            // This is the direction from the middle of the base to the top-left corner, converted
            // to radians. In the 2 m by 1 m example the vector is (-1, 1), which is 135° if
            // AngleBetween measures counterclockwise from the x axis.
            float leftAngle = VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(1, 0), new Vector2(arcStartPt.x, arcPt.y) - 0.5f * (arcStartPt + arcEndPt)));
            // The left diagonal bar's first edge starts at pInsLeftDown. leftRotatePoint lies one
            // unit from that foot along the direction above, so the two points define the edge
            // line.
            Vector2 leftFramOrg = pInsLeftDown;
            // 矩形上边的那一点(因为是顺时针旋转，所以这一点是上面那一点)
            Vector2 leftRotatePoint = new Vector2(
            (float)(leftFramOrg.x + System.Math.Cos(leftAngle)),
            (float)(leftFramOrg.y + System.Math.Sin(leftAngle)));

            // 直线与圆交点用
            Vector2 straightLeft1Pt = Vector2.zero;
            Vector2 straightLeft2Pt = Vector2.zero;
            // After sorting by x, straightLeft1Pt is the leftmost hit, which is the upper-left end
            // where the diagonal's first edge meets the inner arc.
            VirtualCCHelper.StraightLineInterCircle(
                leftFramOrg,
                leftRotatePoint,
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref straightLeft1Pt,
                ref straightLeft2Pt);
            if (straightLeft1Pt.x > straightLeft2Pt.x)
            {
                var straightLeftTemp = straightLeft2Pt;
                straightLeft2Pt = straightLeft1Pt;
                straightLeft1Pt = straightLeftTemp;
            }

            // GetLineDownPt derives two points, one from the foot and one from leftRotatePoint,
            // using the mullion width. The line through them is the diagonal's second edge, whose
            // leftmost circle hit crossLC1 and base crossing pLeft complete the bar outline.
            Vector2 crossLeftBottom = VirtualCCHelper.GetLineDownPt(leftRotatePoint, leftFramOrg, leftFramOrg, this._mullionWidthM);
            Vector2 crossLeftCenter = VirtualCCHelper.GetLineDownPt(leftRotatePoint, leftFramOrg, leftRotatePoint, this._mullionWidthM);

            Vector2 crossLC1 = Vector2.zero;
            Vector2 crossLC2 = Vector2.zero;
            VirtualCCHelper.StraightLineInterCircle(
                crossLeftBottom,
                crossLeftCenter,
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref crossLC1,
                ref crossLC2);
            if (crossLC1.x > crossLC2.x)
            {
                var crossLC = crossLC2;
                crossLC2 = crossLC1;
                crossLC1 = crossLC;
            }

            // pLeft is where the second edge crosses the base line through r1 and r2, which is the
            // bottom bar's top edge.
            Vector2 pLeft = VirtualCCHelper.GetIntersection(crossLeftBottom, crossLeftCenter, glassLeftPt, glassRightPt);

            // 右竖料
            float rightAngle = VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(1, 0), new Vector2(arcEndPt.x, arcPt.y) - 0.5f * (arcStartPt + arcEndPt)));

            // The right side mirrors the left. The direction points from the base middle to the
            // top-right corner, (1, 1) or 45° in the example, and the edge starts at
            // pInsRightDown.
            Vector2 rightFramOrg = pInsRightDown;

            Vector2 rightRotatePoint = new Vector2((float)(rightFramOrg.x + System.Math.Cos(rightAngle)), (float)(rightFramOrg.y + System.Math.Sin(rightAngle)));
            // 画图时的两点
            Vector2 straightRight1Pt = Vector2.zero;
            Vector2 straightRight2Pt = Vector2.zero;
            VirtualCCHelper.StraightLineInterCircle(
                rightFramOrg,
                rightRotatePoint,
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref straightRight1Pt,
                ref straightRight2Pt);
            // The x sort is the same as on the left, but on this side the upper end is the
            // rightmost hit. That is why the four-cell layout uses straightRight2Pt and crossRC2.
            if (straightRight1Pt.x > straightRight2Pt.x)
            {
                var straightRightTemp = straightRight2Pt;
                straightRight2Pt = straightRight1Pt;
                straightRight1Pt = straightRightTemp;
            }

            // The first two arguments come in the opposite order from the left side, so
            // GetLineDownPt receives the reference line in the reversed direction.
            Vector2 crossRightBottom = VirtualCCHelper.GetLineDownPt(rightFramOrg, rightRotatePoint, rightFramOrg, this._mullionWidthM);
            Vector2 crossRightCenter = VirtualCCHelper.GetLineDownPt(rightFramOrg, rightRotatePoint, rightRotatePoint, this._mullionWidthM);
            Vector2 crossRC1 = Vector2.zero;
            Vector2 crossRC2 = Vector2.zero;
            VirtualCCHelper.StraightLineInterCircle(
                crossRightBottom,
                crossRightCenter,
                arcCenterPt,
                arcInRadius * arcInRadius,
                ref crossRC1,
                ref crossRC2);
            if (crossRC1.x > crossRC2.x)
            {
                var crossRC = crossRC2;
                crossRC2 = crossRC1;
                crossRC1 = crossRC;
            }

            // pRight is where the right diagonal's second edge crosses the base line.
            Vector2 pRight = VirtualCCHelper.GetIntersection(crossRightBottom, crossRightCenter, glassLeftPt, glassRightPt);
            List<Vector3> profile = new List<Vector3>();
            profile.Add(arcStartPt);
            profile.Add(r1);
            profile.Add(arcEndPt);
            profile.Add(r2);

            this.bottomBar.UpdateBar(
                P1M,
                new Vector2(P2M.x, P1M.y + FrameWidthM),
                profile);
            // The outer arc receives the full base width and the full frame height as its rise,
            // matching the three points used for the circle above.
            this.arcBarOut.UpdateBar(P1M, new Vector2(P2M.x, P1M.y), P2M.y - P1M.y);
            this.bottomBar.ReCal();
            this.arcBarOut.ReCal();
            

            // 上框和右框外信息栏
            this.hUpInfoLabel.UpdateLabel(new Vector2(P1M.x, P2M.y), new Vector2(P1M.x + WidthM, P2M.y));
            // The right label runs up the right edge from P1M.y to P1M.y + HeightM, and the top
            // label spans the top edge.
            this.vRightInfoLabel.UpdateLabel(new Vector2(P1M.x + WidthM, P1M.y), new Vector2(P1M.x+WidthM,P1M.y+HeightM));
            this.hUpInfoLabel.ReCal();
            this.vRightInfoLabel.ReCal();
            // 玻璃
            List<Vector2> glassList = new List<Vector2>();
            // The glass outline is rebuilt into a fresh list because GetGlassList appends points
            // instead of replacing them.
            Vector2 arcMPt = new Vector2(P1M.x + WidthM * 0.50f, P2M.y - FrameWidthM);
            Vector2 arcLeftPt = r1;
            Vector2 arcRightPt = r2;
            GetGlassList(ref glassList, r1, arcMPt, r2, arcLeftPt, arcRightPt);
            this.arcGlass.UpdateSize(glassList);
            this.arcGlass.ReCal();

            // 第二个弧
            this.InFrameVariableBarList.Clear();
            // The mullion list is emptied just before this, so repeated ReCal calls replace the
            // bars instead of piling them up; the glass list is not touched here. If SecondArc is
            // set but either size is within FloatEpsilon of zero, no bars are added at all and
            // ArcBarIn keeps whatever it held.
            if (this.SecondArc)
            {
                // 确保width和height大于零
                if (Mathf.Abs(SArcWidthM) > VirtualCCHelper.FloatEpsilon && Mathf.Abs(SArcHeightM) > VirtualCCHelper.FloatEpsilon)
                {
                    // A new inner arc is created on every ReCal, centred horizontally on the top
                    // of the bottom bar. For example, a 2 m frame with a 1.2 m second arc puts its
                    // ends at x = 0.4 and 1.6; it rises SArcHeightM and is as thick as a mullion.
                    this.ArcBarIn = new ArcBar(BarPosition.Top,
                        new Vector2(P1M.x + (P2M.x - P1M.x - SArcWidthM) * 0.5f, P1M.y + FrameWidthM),
                        new Vector2(P2M.x - (P2M.x - P1M.x - SArcWidthM) * 0.5f, P1M.y + FrameWidthM),
                        MullionWidthM,
                        SArcHeightM);
                    ArcBarIn.OwnElement = this;
                    // 半弧的起始点P1
                    arcStartPt =
                        new Vector2(P1M.x + (P2M.x - P1M.x - SArcWidthM) * 0.5f, P1M.y + FrameWidthM);
                    // 半弧的起始点P2
                    arcEndPt = new Vector2(P2M.x - (P2M.x - P1M.x - SArcWidthM) * 0.5f, P1M.y + FrameWidthM);
                    // 半弧的半弧点
                    arcPt = new Vector2(P1M.x + WidthM * 0.50f, P1M.y + FrameWidthM + SArcHeightM);
                    // 这三个点就共同确定了一个弧形圆心
                    arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcStartPt, arcEndPt, arcPt);
                    // 获取圆弧的半径
                    arcOutRadius = Vector2.Distance(arcCenterPt, arcPt);
                    // 第二个弧的半径
                    arcInRadius = arcOutRadius - MullionWidthM;

                    // The locals arcStartPt, arcEndPt, arcPt, arcCenterPt and the radii were just
                    // overwritten, so from here on they describe the second arc. The
                    // centre-mullion and diagonal edge lines are cut with that circle, using
                    // arcOutRadius, to find where each bar starts on the second arc instead of on
                    // the base.
                    Vector2 mCircleInLeft1Pt = Vector2.zero;
                    Vector2 mCircleInLeft2Pt = Vector2.zero;
                    VirtualCCHelper.StraightLineInterCircle(
                        new Vector2(glassMPt.x - 0.5f * this._mullionWidthM, 100f),
                        new Vector2(glassMPt.x - 0.5f * this._mullionWidthM, -100f),
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref mCircleInLeft1Pt,
                        ref mCircleInLeft2Pt);
                    if (mCircleInLeft2Pt.y > mCircleInLeft1Pt.y)
                    {
                        var mCircleInLeftTemp = mCircleInLeft1Pt;
                        mCircleInLeft1Pt = mCircleInLeft2Pt;
                        mCircleInLeft2Pt = mCircleInLeftTemp;
                    }

                    Vector2 mCircleInRight1Pt = Vector2.zero;
                    Vector2 mCircleInRight2Pt = Vector2.zero;
                    VirtualCCHelper.StraightLineInterCircle(
                        new Vector2(glassMPt.x + 0.5f * this._mullionWidthM, 100f),
                        new Vector2(glassMPt.x + 0.5f * this._mullionWidthM, -100f),
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref mCircleInRight1Pt,
                        ref mCircleInRight2Pt);
                    if (mCircleInRight2Pt.y > mCircleInRight1Pt.y)
                    {
                        var mCircleInRightTemp = mCircleInRight1Pt;
                        mCircleInRight1Pt = mCircleInRight2Pt;
                        mCircleInRight2Pt = mCircleInRightTemp;
                    }

                    Vector2 _straightLeftIn1Pt = Vector2.zero;
                    Vector2 _straightLeftIn2Pt = Vector2.zero;
                    VirtualCCHelper.StraightLineInterCircle(
                        leftFramOrg,
                        leftRotatePoint,
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref _straightLeftIn1Pt,
                        ref _straightLeftIn2Pt);
                    // On the left, the swaps leave each In1Pt as the smaller-x hit.
                    if (_straightLeftIn2Pt.x < _straightLeftIn1Pt.x)
                    {
                        var _straightLeft = _straightLeftIn2Pt;
                        _straightLeftIn2Pt = _straightLeftIn1Pt;
                        _straightLeftIn1Pt = _straightLeft;
                    }

                    Vector2 _crossLeftCenterIn1Pt = Vector2.zero;
                    Vector2 _crossLeftCenterIn2Pt = Vector2.zero;

                    VirtualCCHelper.StraightLineInterCircle(
                        crossLeftBottom,
                        crossLeftCenter,
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref _crossLeftCenterIn1Pt,
                        ref _crossLeftCenterIn2Pt);
                    if (_crossLeftCenterIn2Pt.x < _crossLeftCenterIn1Pt.x)
                    {
                        var _crossLeftCenter = _crossLeftCenterIn2Pt;
                        _crossLeftCenterIn2Pt = _crossLeftCenterIn1Pt;
                        _crossLeftCenterIn1Pt = _crossLeftCenter;
                    }

                    Vector2 _straightRightIn1Pt = Vector2.zero;
                    Vector2 _straightRightIn2Pt = Vector2.zero;
                    VirtualCCHelper.StraightLineInterCircle(
                        rightFramOrg,
                        rightRotatePoint,
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref _straightRightIn1Pt,
                        ref _straightRightIn2Pt);
                    // On the right the swap conditions are reversed, so _straightRightIn1Pt and
                    // _crossRightCenterIn1Pt end up as the larger-x hits.
                    if (_straightRightIn2Pt.x > _straightRightIn1Pt.x)
                    {
                        var _straightRight = _straightRightIn2Pt;
                        _straightRightIn2Pt = _straightRightIn1Pt;
                        _straightRightIn1Pt = _straightRight;
                    }

                    Vector2 _crossRightCenterIn1Pt = Vector2.zero;
                    Vector2 _crossRightCenterIn2Pt = Vector2.zero;
                    VirtualCCHelper.StraightLineInterCircle(
                        crossRightBottom,
                        crossRightCenter,
                        arcCenterPt,
                        arcOutRadius * arcOutRadius,
                        ref _crossRightCenterIn1Pt,
                        ref _crossRightCenterIn2Pt);
                    if (_crossRightCenterIn1Pt.x < _crossRightCenterIn2Pt.x)
                    {
                        var _crossRightCenter = _crossRightCenterIn2Pt;
                        _crossRightCenterIn2Pt = _crossRightCenterIn1Pt;
                        _crossRightCenterIn1Pt = _crossRightCenter;
                    }

                    // With two cells, a single centre mullion runs from the top of the second arc
                    // (the mCircleIn 1Pt hits) up to the frame's inner arc (the mCircle 1Pt hits).
                    // Its reference line still runs from pInsCenter to glassMPt.
                    if (this.ArcCount == 2)
                    {
                        // right中竖料
                        List<Vector3> pertorcalRight1a = new List<Vector3>();
                        pertorcalRight1a.Add(mCircleInLeft1Pt);
                        pertorcalRight1a.Add(mCircleLeft1Pt);
                        pertorcalRight1a.Add(mCircleInRight1Pt);
                        pertorcalRight1a.Add(mCircleRight1Pt);
                        Bar cross1a = new Bar(
                            BarPosition.AnyVertical,
                            pInsCenter,
                            glassMPt,
                            pertorcalRight1a,
                            MullionWidthM, BarAlign.Center);

                        this.InFrameVariableBarList.Add(cross1a);
                    }
                    else if (this.ArcCount == 4)
                    {
                        // right中竖料
                        List<Vector3> pertorcalRight1b = new List<Vector3>();
                        // With four cells, the same centre mullion is built, followed by two
                        // diagonal bars whose outlines run from the second arc out to the frame's
                        // inner arc.
                        pertorcalRight1b.Add(mCircleInLeft1Pt);
                        pertorcalRight1b.Add(mCircleLeft1Pt);
                        pertorcalRight1b.Add(mCircleInRight1Pt);
                        pertorcalRight1b.Add(mCircleRight1Pt);
                        Bar cross1b = new Bar(
                            BarPosition.AnyVertical,
                            pInsCenter,
                            glassMPt,
                            pertorcalRight1b,
                            MullionWidthM, BarAlign.Center);

                        this.InFrameVariableBarList.Add(cross1b);

                        // The left diagonal lists the inner-arc hits of both edges, then their
                        // second-arc hits. Its reference points are the same as in the layout
                        // without a second arc, running from the arc-end midpoint to the base
                        // midpoint.
                        List<Vector3> pertorcalRight2 = new List<Vector3>();
                        pertorcalRight2.Add(crossLC1);
                        pertorcalRight2.Add(straightLeft1Pt);
                        pertorcalRight2.Add(_crossLeftCenterIn1Pt);
                        pertorcalRight2.Add(_straightLeftIn1Pt);
                        Bar pRight2 = new Bar(
                            BarPosition.Any,
                            0.5f * (crossLC1 + straightLeft1Pt),
                            0.5f * (pLeft + pInsLeftDown),
                            pertorcalRight2,
                            MullionWidthM, BarAlign.Center);

                        this.InFrameVariableBarList.Add(pRight2);

                        // The right diagonal lists its second-arc hits first, then the larger-x
                        // inner-arc hits crossRC2 and straightRight2Pt.
                        List<Vector3> pertorcalRight3 = new List<Vector3>();
                        pertorcalRight3.Add(_crossRightCenterIn1Pt);
                        pertorcalRight3.Add(_straightRightIn1Pt);
                        pertorcalRight3.Add(crossRC2);
                        pertorcalRight3.Add(straightRight2Pt);
                        Bar pRight3 = new Bar(
                            BarPosition.Any,
                            0.5f * (pRight + pInsRightDown),
                            0.5f * (crossRC2 + straightRight2Pt),
                            pertorcalRight3,
                            MullionWidthM, BarAlign.Center);

                        this.InFrameVariableBarList.Add(pRight3);
                    }
                }
            }
            else
            {
                // 创建弧形竖料
                if (this.ArcCount == 2)
                {
                    // center中竖料
                    List<Vector3> pertorcalCenter = new List<Vector3>();
                    // Without a second arc, the mullions start on the bottom bar's top edge, and
                    // two cells give one centre mullion from pInsLeftDown and pInsRightDown up to
                    // the upper inner-circle hits. In both branches, any ArcCount other than 2 or
                    // 4 creates no bars.
                    pertorcalCenter.Add(pInsLeftDown);
                    pertorcalCenter.Add(mCircleLeft1Pt);
                    pertorcalCenter.Add(pInsRightDown);
                    pertorcalCenter.Add(mCircleRight1Pt);
                    Bar cross1 = new Bar(
                        BarPosition.AnyVertical,
                        pInsCenter,
                        glassMPt,
                        pertorcalCenter,
                        MullionWidthM, BarAlign.Center);

                    this.InFrameVariableBarList.Add(cross1);
                }
                else if (this.ArcCount == 4)
                {
                    // cc中竖料
                    List<Vector3> pertorcalCenter1 = new List<Vector3>();
                    pertorcalCenter1.Add(pInsLeftDown);
                    pertorcalCenter1.Add(mCircleLeft1Pt);
                    pertorcalCenter1.Add(pInsRightDown);
                    pertorcalCenter1.Add(mCircleRight1Pt);
                    Bar cross1 = new Bar(
                        BarPosition.AnyVertical,
                        pInsCenter,
                        glassMPt,
                        pertorcalCenter1,
                        MullionWidthM, BarAlign.Center);

                    this.InFrameVariableBarList.Add(cross1);

                    // 横梃左
                    List<Vector3> pertorcalLeft = new List<Vector3>();
                    // The left diagonal's upper ends lie on the inner arc (crossLC1,
                    // straightLeft1Pt) and its lower ends on the base (pLeft, pInsLeftDown). The
                    // bar's reference line joins the midpoints of those two pairs.
                    pertorcalLeft.Add(crossLC1);
                    pertorcalLeft.Add(straightLeft1Pt);
                    pertorcalLeft.Add(pLeft);
                    pertorcalLeft.Add(pInsLeftDown);
                    Bar pLeft1 = new Bar(
                        BarPosition.Any,
                        0.5f * (crossLC1 + straightLeft1Pt),
                        0.5f * (pLeft + pInsLeftDown),
                        pertorcalLeft,
                        MullionWidthM, BarAlign.Center);

                    this.InFrameVariableBarList.Add(pLeft1);

                    // The right diagonal mirrors the left, listing its base points first and then
                    // the larger-x inner-arc hits crossRC2 and straightRight2Pt.
                    List<Vector3> pertorcalRight1 = new List<Vector3>();
                    pertorcalRight1.Add(pRight);
                    pertorcalRight1.Add(pInsRightDown);
                    pertorcalRight1.Add(crossRC2);
                    pertorcalRight1.Add(straightRight2Pt);
                    Bar pRight1 = new Bar(
                        BarPosition.Any,
                        0.5f * (pRight + pInsRightDown),
                        0.5f * (crossRC2 + straightRight2Pt),
                        pertorcalRight1,
                        MullionWidthM, BarAlign.Center);

                    this.InFrameVariableBarList.Add(pRight1);
                }
            }
        }

        /// <summary>
        /// 圆弧里面的平开扇重新计算
        /// </summary>
        public void ReCalArcOutIn()
        {
            // ReCal only constructs the mullion bars and ArcBarIn; this method runs their own
            // ReCal, so it comes after ReCal. ArcBarIn stays null until a second arc has been
            // built, which is why it is checked. Within this class the glass list is only iterated
            // here.
            this.InFrameVariableBarList.ForEach(x => x.ReCal());
            this.InFrameVariableGlassList.ForEach(x => x.ReCal());
            // 计算内部弧
            if (this.ArcBarIn != null)
                this.ArcBarIn.ReCal();
        }
        /// <summary>
        /// 检查下ui的设置
        /// </summary>
        public virtual void UpdateInfo()
        {
            // Each label's AttachObject is shown or hidden according to its flag. A label, or an
            // attached object, that does not exist yet is skipped.
            if (this.hUpInfoLabel != null && this.hUpInfoLabel.AttachObject != null)
            {
                this.hUpInfoLabel.AttachObject.SetActive(hUpShow);
            }

            if (this.hDownInfoLabel != null && this.hDownInfoLabel.AttachObject != null)
            {
                this.hDownInfoLabel.AttachObject.SetActive(hDownShow);
            }

            if (this.vLeftInfoLabel != null && this.vLeftInfoLabel.AttachObject != null)
            {
                this.vLeftInfoLabel.AttachObject.SetActive(vLeftShow);
            }

            if (this.vRightInfoLabel != null && this.vRightInfoLabel.AttachObject != null)
            {
                this.vRightInfoLabel.AttachObject.SetActive(vRightShow);
            }
        }

        /// <summary>
        /// 安装位置改变时useframe需要重新计算
        /// </summary>
        public virtual void ReCalHorizontalOffset()
        {
            // In this class it does nothing beyond a full ReCal.
            this.ReCal();
        }

        // 是否选中该CCBase
        public override bool CheckIn(Vector3 touchPt)
        {
            // Always returns false, so a touch test through this method never selects the frame.
            bool inFlag = false;
            return inFlag;
        }

        /// <summary>
        /// Builds the glass as a fan of 28 slices around glassTopPt, the midpoint of leftPt and
        /// rightPt. The centre and radius come from the three arc points passed in, which is the
        /// frame's inner circle in CalFrame and ReCal. Each slice appends four points, so 112
        /// points are added to whatever the list already holds.
        /// </summary>
        protected void GetGlassList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3,
            Vector2 leftPt, Vector2 rightPt)
        {
            // 将弧顶等分精度
            int interval = 28;

            // 这三个点就共同确定了一个弧形圆心
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);

            // 玻璃的顶点
            Vector2 glassTopPt = 0.5f * (leftPt + rightPt);

            // 获取圆弧的半径
            float arcOutRadius = Vector2.Distance(arcCenterPt, arcPt2);

            // 切割位置的向量
            Vector2 separateLine1V = leftPt - arcCenterPt;
            Vector2 separateLine2V = rightPt - arcCenterPt;

            Vector2 xAxis = new Vector2(1f, 0f);

            // This branch handles arc ends at or above the circle centre, as in any frame no
            // taller than half its width. Example: in the 2 m by 1 m frame the ends lie at about
            // 177.55° and 2.45°, giving runAngle ≈ 175.1° and steps of about 6.25°, so the slices
            // sweep from the left end over the top to the right end.
            if (leftPt.y - arcCenterPt.y >= -VirtualCCHelper.FloatEpsilon)
            {
                float sAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine1V);
                float eAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine2V);

                float runAngle = System.Math.Abs(sAngle - eAngle);
                float oneStepRunAngle = runAngle / interval;

                // Counting i down from interval to 1 lists the slices from eAngle + runAngle
                // toward eAngle. Each slice's angle2 equals the next slice's angle1, so
                // neighbouring slices share an edge.
                for (int i = interval; i > 0; i--)
                {
                    float angle1 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + i * oneStepRunAngle);
                    float angle2 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + (i - 1) * oneStepRunAngle);

                    Vector2 v1 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle1)), (float)(arcOutRadius * System.Math.Sin(angle1))) + arcCenterPt;

                    Vector2 v2 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle2)), (float)(arcOutRadius * System.Math.Sin(angle2))) + arcCenterPt;

                    // The hub appears twice, once lowered by 0.0001 m, so that each slice's four
                    // points are distinct: lowered hub, arc start, hub, arc end.
                    glassList.Add(glassTopPt - new Vector2(0, 0.0001f));
                    glassList.Add(v1);
                    glassList.Add(glassTopPt);
                    glassList.Add(v2);
                }
            }
            else
            {
                // This branch handles a tall arch whose ends sit below the centre. Negative angles
                // are moved into the range 0 to 360, and the sweep takes the long way round, 360 −
                // |sAngle − eAngle|. Example with signed angles: ends at −160° and −20° become
                // 200° and 340°, so runAngle = 220°, and the loop runs from 560° (the same
                // direction as 200°, the left end) down to 340° (the right end), passing over the
                // top.
                float sAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine1V);
                float eAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine2V);

                if (sAngle < 0)
                {
                    sAngle += 360;
                }

                if (eAngle < 0)
                {
                    eAngle += 360;
                }

                float runAngle = 360 - System.Math.Abs(sAngle - eAngle);
                float oneStepRunAngle = runAngle / interval;

                for (int i = interval; i > 0; i--)
                {
                    float angle1 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + i * oneStepRunAngle);
                    float angle2 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + (i - 1) * oneStepRunAngle);

                    Vector2 v1 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle1)), (float)(arcOutRadius * System.Math.Sin(angle1))) + arcCenterPt;

                    Vector2 v2 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle2)), (float)(arcOutRadius * System.Math.Sin(angle2))) + arcCenterPt;

                    glassList.Add(glassTopPt - new Vector2(0, 0.0001f));
                    glassList.Add(v1);
                    glassList.Add(glassTopPt);
                    glassList.Add(v2);
                }
            }
        }

        /// <summary>
        /// Works like the first branch of GetGlassList, with 28 slices swept over |sAngle −
        /// eAngle|, but it has no wrap-around branch for ends below the centre. It also ignores
        /// glassMidPt and the two glass points for the output.
        /// </summary>
        protected void GetGlassPartList(ref List<Vector2> glassList, Vector2 arcPt1, Vector2 arcPt2, Vector2 arcPt3,
            Vector2 leftPt, Vector2 rightPt, float yPos)
        {
            // 将弧顶等分精度
            int interval = 28;

            // 这三个点就共同确定了一个弧形圆心
            Vector2 arcCenterPt = VirtualCCHelper.GetArcCenterPt(arcPt1, arcPt2, arcPt3);

            // 玻璃的上
            Vector2 glassMidPt = new Vector2(0.5f * (P1M.x + P2M.x), P2M.y);

            // 获取圆弧的半径
            float arcOutRadius = Vector2.Distance(arcCenterPt, arcPt2);

            // 切割位置的向量
            Vector2 separateLine1V = leftPt - arcCenterPt;
            Vector2 separateLine2V = rightPt - arcCenterPt;

            Vector2 xAxis = new Vector2(1f, 0f);

            float sAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine1V);
            float eAngle = VirtualCCHelper.AngleBetween(xAxis, separateLine2V);

            float runAngle = System.Math.Abs(sAngle - eAngle);
            float oneStepRunAngle = runAngle / interval;

            Vector2 leftGlassPoint = leftPt;
            Vector2 rightGlassPoint = rightPt;

            for (int i = interval; i > 0; i--)
            {
                float angle1 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + i * oneStepRunAngle);
                float angle2 = VirtualCCHelper.ConvertDegreesToRadians(eAngle + (i - 1) * oneStepRunAngle);

                Vector2 v1 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle1)), (float)(arcOutRadius * System.Math.Sin(angle1))) + arcCenterPt;

                Vector2 v2 = new Vector2((float)(arcOutRadius * System.Math.Cos(angle2)), (float)(arcOutRadius * System.Math.Sin(angle2))) + arcCenterPt;

                // Each slice is a vertical strip. The points directly below v1 and v2 at height
                // yPos are paired with v1 and v2, so the glass fills straight down to the line y =
                // yPos instead of fanning to a hub.
                glassList.Add(new Vector2(v1.x, yPos));
                glassList.Add(v1);
                glassList.Add(new Vector2(v2.x, yPos));
                glassList.Add(v2);
            }
        }
    }
}
