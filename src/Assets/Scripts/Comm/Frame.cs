/*
 * Models one rectangular window or door frame in metres: four border bars, dimension labels, an
 * optional brick wall below it, and the mullions and infill pieces placed inside. The constructor
 * converts millimetre input, and InitProduct picks profile widths from the product entry. CalFrame
 * must then run once to create the border bars, labels and wall, because ReCal and
 * ReCalHorizontalOffset only move those objects. After a move or resize, ReCal compares the
 * current corners with the P1MPre/P2MPre snapshot and shifts, rescales or stretches every mullion
 * and child to match. The Add* commands use GrowBar or GrowGlass to fit a new piece between the
 * nearest bars around a click, then link it to neighbouring mullions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Interface;

using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 方框
    /// </summary>
    public class Frame : CCBase
    {
        //方框
        public Bar topBar;
        /// <summary>
        /// The four border bars are created by CalFrame and later moved in place by ReCal. The Add*
        /// methods compare against them by reference, so a new piece is linked only to mullions and
        /// never to a border bar.
        /// </summary>
        public Bar bottomBar;
        public Bar leftBar;
        public Bar rightBar;

        /// <summary>
        /// Created only when wallShow is true. It then spans from x = 0 up to the frame's bottom
        /// edge, with its top at P1M.y.
        /// </summary>
        public BrickWall brickWall;

        //方框列表，上下左右            
        public List<Bar> FrameBarList;

        /// <summary>
        /// Horizontal and vertical mullions are kept in separate lists, filled by AddBar. GrowBar
        /// and GrowGlass scan both lists, and the ReCal helpers move them.
        /// </summary>
        public List<Bar> HBarList;
        public List<Bar> VBarList;
        /// <summary>
        /// Holds both orientations in the order AddBar created them.
        /// </summary>
        public List<Bar> HVBarList;
        /// <summary>
        /// Infill children (glass, leaves, screens, walls and so on) added by the Add* commands.
        /// The ReCal helpers move and stretch them together with the mullions.
        /// </summary>
        public List<CCBase> CCBaseList;

        public bool hUpShow = true;
        public bool hDownShow = true;
        public bool vLeftShow = true;
        public bool vRightShow = true;

        /// <summary>
        /// Set to false in the constructor for a top join position. It gates creating the wall in
        /// CalFrame and updating it in ReCal and ReCalHorizontalOffset.
        /// </summary>
        public bool wallShow = true;
        //尺寸标注
        public InfoLabel hDownInfoLabel;
        /// <summary>
        /// Bottom, right, top and left overall dimension labels, created in CalFrame and
        /// re-anchored to the frame edges by ReCal.
        /// </summary>
        public InfoLabel vRightInfoLabel;
        public InfoLabel hUpInfoLabel;
        public InfoLabel vLeftInfoLabel;

        //控制标注显示
        public List<InfoLabel> VBarInfoList;
        public List<InfoLabel> HBarInfoList;
        /// <summary>
        /// ReCal reads HBarInfoMode to choose which vertical label (left or right) is visible, and
        /// VBarInfoMode to choose the horizontal one (up or down). With the defaults Right and
        /// Down, only the right and bottom labels are shown.
        /// </summary>
        public HBarInfoModeEnum HBarInfoMode = HBarInfoModeEnum.Right;
        public VBarInfoModeEnum VBarInfoMode = VBarInfoModeEnum.Down;

        //双拼窗组角码
        public List<JoinBar> JoinBarLeftList;
        /// <summary>
        /// Join bars and corner groups are kept per side and in total lists. DelJoinBarCorner
        /// removes a piece from all eight lists by its GameObject.
        /// </summary>
        public List<CornerBarGroup> CornerBarLeftList;

        public List<JoinBar> JoinBarRightList;
        public List<CornerBarGroup> CornerBarRightList;

        public List<JoinBar> JoinBarUpList;
        public List<CornerBarGroup> CornerBarUpList;

        public List<JoinBar> JoinBarTotalList;
        public List<CornerBarGroup> CornerBarTotalList;
        /// <summary>
        /// When set, UpdateJoinBar keeps this bar as a strip attached to the frame's right edge.
        /// </summary>
        public JoinBar joinBar;

        /// <summary>
        /// Snapshot of the corners before a change, stored rounded through the P1MPre/P2MPre
        /// setters. ReCalWallHeight, ReCalWidth, ReCalHeight and ReCalHorizontalOffset measure
        /// shifts and ratios against it.
        /// </summary>
        protected Vector2 p1MPre;
        protected Vector2 p2MPre;

        /// <summary>
        /// Wall height in metres, current and previous. Both are rounded by their property setters.
        /// </summary>
        protected float _wallheightMPre;
        protected float _wallheightM;

        protected BarJoinType BarJoinType;
        public FrameJoinType FrmJoinType;
        public FrameJoinPos FrmJoinPos;

        public FrameType FrameType;
        public DoorWindowType DoorWindowType;

        /// <summary>
        /// The constructor overwrites this with the parameter's ProductID. InitProduct treats the
        /// value 666666 as the custom frame branch.
        /// </summary>
        public int ProductID = 666666;

        /// <summary>
        /// 自定义尺寸DXF
        /// </summary>
        public DXFPara DxfParameter;

        public Stack<float> XOffsetStack;
        public Stack<float> YOffsetStack;

        #region 方框参数
        /// <summary>
        /// Profile widths in metres: border thickness, mullion thickness and leaf thickness. They
        /// are set once by the Init* methods, and the sun house option can override the first two.
        /// </summary>
        protected float _frameWidthM;
        protected float _mullionWidthM;
        protected float _leafWidthM;
        #endregion 方框参数
        /// <summary>
        /// Takes millimetre parameters and a joint type. Each field must be assigned before
        /// InitProduct runs, because the product ID selects which profile set it loads.
        /// </summary>
        public Frame(FrameParameter frameParameter, BarJoinType _barJoinType)
        {
            TypeName = "Frame";
            Guid = Guid.NewGuid();
            // Converts to metres and lifts the bottom edge by the current WallHeightM. Example:
            // P1MM (100, 0), WidthMM 1500 and HeightMM 1200 with wall height w give P1M (0.1, w)
            // and P2M (1.6, w + 1.2).
            P1M = new Vector2(frameParameter.P1MM.x * 0.001f, frameParameter.P1MM.y * 0.001f + WallHeightM);
            P2M = new Vector2(P1M.x + frameParameter.WidthMM * 0.001f, P1M.y + frameParameter.HeightMM * 0.001f);
            // The snapshot starts equal to the current corners. A ReCal before any move therefore
            // sees zero shift and a width and height ratio of 1.
            P1MPre = P1M;
            P2MPre = P2M;
            BarJoinType = _barJoinType;
            FrmJoinType = frameParameter.FrmJoinType;
            FrmJoinPos = frameParameter.FrmJoinPos;
            FrameType = frameParameter.FrameType;
            DoorWindowType = frameParameter.DoorWindowType;
            ProductID = frameParameter.ProductID;
            // A frame joined on top of another gets no brick wall of its own.
            if (frameParameter.FrmJoinPos == FrameJoinPos.Top)
            {
                wallShow = false;
            }
            //列表初始化
            FrameBarList = new List<Bar>();
            HBarList = new List<Bar>();
            VBarList = new List<Bar>();
            HVBarList = new List<Bar>();
            VBarInfoList = new List<InfoLabel>();
            HBarInfoList = new List<InfoLabel>();
            CCBaseList = new List<CCBase>();
            //双拼窗组角码初始化
            JoinBarLeftList = new List<JoinBar>();
            CornerBarLeftList = new List<CornerBarGroup>();
            JoinBarRightList = new List<JoinBar>();
            CornerBarRightList = new List<CornerBarGroup>();
            JoinBarUpList = new List<JoinBar>();
            CornerBarUpList = new List<CornerBarGroup>();
            JoinBarTotalList = new List<JoinBar>();
            CornerBarTotalList = new List<CornerBarGroup>();
            XOffsetStack = new Stack<float>();
            YOffsetStack = new Stack<float>();

            // Runs last so that ProductID has already been copied from the parameter.
            InitProduct();
        }

        #region ElementParameter
        /// <summary>
        /// Metre-valued profile widths. The MM variants below multiply by 1000 without rounding.
        /// </summary>
        public float FrameWidthM { get { return _frameWidthM; } }
        public float MullionWidthM { get { return _mullionWidthM; } }
        public float LeafWidthM { get { return _leafWidthM; } }
        /// <summary>
        /// GrowBar, GrowGlass and ReCalWidth centre a mullion on a coordinate by going half of this
        /// width to each side.
        /// </summary>
        public float HalfMullionWidthM { get { return 0.5f * _mullionWidthM; } }
        //MM
        public float FrameWidthMM { get { return 1000 * _frameWidthM; } }
        public float MullionWidthMM { get { return 1000 * _mullionWidthM; } }
        public float LeafWidthMM { get { return 1000 * _leafWidthM; } }
        #endregion

        #region Element Parameter
        /// <summary>
        /// Previous frame width, used as the divisor in ReCalWidth. If it is zero, the float
        /// division there gives infinity or NaN rather than throwing.
        /// </summary>
        public float WidthMPre { get { return VirtualCCHelper.RoundM(P2MPre.x - P1MPre.x); } }
        public override float WidthMM { get { return VirtualCCHelper.RoundMM(WidthM * 1000); } }
        public override float HeightMM { get { return VirtualCCHelper.RoundMM(HeightM * 1000); } }
        /// <summary>
        /// Previous frame height, used as the divisor in ReCalHeight in the same way.
        /// </summary>
        public float HeightMPre { get { return VirtualCCHelper.RoundM(P2MPre.y - P1MPre.y); } }

        /// <summary>
        /// Both the metre and millimetre setters round on write. Example: WallHeightMM = 900 stores
        /// RoundM(0.9) in _wallheightM.
        /// </summary>
        public float WallHeightM { get { return VirtualCCHelper.RoundM(_wallheightM); } set { _wallheightM = VirtualCCHelper.RoundM(value); } }
        public float WallHeightMM { get { return VirtualCCHelper.RoundMM(_wallheightM * 1000); } set { _wallheightM = VirtualCCHelper.RoundM(value * 0.001f); } }
        public float WallHeightMPre { get { return VirtualCCHelper.RoundM(_wallheightMPre); } set { _wallheightMPre = VirtualCCHelper.RoundM(value); } }
        public float WallHeightMMPre { get { return VirtualCCHelper.RoundMM(_wallheightMPre * 1000); } set { _wallheightMPre = VirtualCCHelper.RoundM(value * 0.001f); } }

        /// <summary>
        /// The millimetre accessors convert to and from the metre backing fields. The getter rounds
        /// in millimetres and the setter rounds in metres.
        /// </summary>
        public Vector2 P1MMPre { get { return VirtualCCHelper.RoundMM(p1MPre * 1000); } set { p1MPre = VirtualCCHelper.RoundM(value * 0.001f); } }
        public Vector2 P2MMPre { get { return VirtualCCHelper.RoundMM(p2MPre * 1000); } set { p2MPre = VirtualCCHelper.RoundM(value * 0.001f); } }
        public Vector2 P1MPre { get { return VirtualCCHelper.RoundM(p1MPre); } set { p1MPre = VirtualCCHelper.RoundM(value); } }
        public Vector2 P2MPre { get { return VirtualCCHelper.RoundM(p2MPre); } set { p2MPre = VirtualCCHelper.RoundM(value); } }
        /// <summary>
        /// Changing this selects a different layout branch on the next ReCal. Only the existing
        /// four bar objects are updated, so no new bars are created.
        /// </summary>
        public BarJoinType FrameBarJoinType { get { return BarJoinType; } set { BarJoinType = value; } }
        /// <summary>
        /// The width and height exposed for display are the plain metre sizes of the frame.
        /// </summary>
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
                return HeightM;
            }
        }
        #endregion

        #region 初始化配置
        /// <summary>
        /// 配置初始化信息
        /// </summary>
        void InitProduct()
        {
            // The default product ID skips the product table and uses the built-in profile values.
            if (ProductID == 666666)
            {
                //自定义窗框
                InitDefaultValue();
            }
            else
            {
                // Looks up the product entry by Id. A missing entry falls through to the default
                // values.
                ProductInfoKS item = VirtualCCHelper.ProductInfoData.ProductInfoList.Find(x => x.Id == ProductID);
                if (item != null)
                {
                    // Chooses the profile set by exact Name match against three fixed series
                    // names. Any other name uses the default values.
                    if (item.Name == "非断桥系列平开窗外开")
                    {
                        InitPKCWK();
                    }
                    else if (item.Name == "双扇双轨左外右内")
                    {
                        InitTLCSG();
                    }
                    else if (item.Name == "非断桥系列平开窗内开")
                    {
                        InitPKCNK();
                    }
                    else
                    {
                        InitDefaultValue();
                    }
                }
                else
                {

                    InitDefaultValue();
                }

            }
            // Runs after every branch, so in sun house mode the border and mullion widths both
            // become the square tube width, whichever profile set was loaded. The leaf width is
            // left as loaded.
            if (VirtualCCHelper.IsSunHouse)
            {
                _frameWidthM = _mullionWidthM = VirtualCCHelper.SunHouseSquareTubeWidthM;
            }
        }

        /// <summary>
        /// 默认设置
        /// </summary>
        void InitDefaultValue()
        {
            // Writes the default profile dimensions in millimetres into DxfParameter. These values
            // are the same as the ones InitPKCWK sets.
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;

            DxfParameter.MullionDepthOffsetMM = 0f;
            DxfParameter.LeafDepthOffsetMM = 7f;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -7.7f;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -28.79f;

            DxfParameter.HingeDepthOffsetMM = 15;



            // Length allowances, in millimetres, for each profile type and each junction between
            // them.
            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0f;
            DxfParameter.AddLeafLengthMM = 18f;

            DxfParameter.AddMullionFrameLengthMM = 0f;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;

            DxfParameter.AddLeafMullionLengthMM = 23.2f;

            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;

            // Reads the metre widths back through DxfParameter only after the millimetre fields
            // above are set. Moving these lines earlier would pick up stale values.
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// Loads the two-track sliding profile set. It has a 30 mm deep-80 frame, a 46 mm leaf, and
        /// glass 22 mm thick.
        /// </summary>
        void InitTLCSG()
        {
            Debug.Log("初始化：双扇双轨左外右内");
            DxfParameter.FrameWidthMM = 30;
            DxfParameter.FrameDepthMM = 80;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 46;
            DxfParameter.LeafDepthMM = 36.5f;

            DxfParameter.MullionDepthOffsetMM = 0f;
            DxfParameter.LeafDepthOffsetMM = 7.9f;
            DxfParameter.GlassLeafDepthMM = 22;
            DxfParameter.GlassLeafDepthOffsetMM = -7.3f;
            DxfParameter.GlassDepthMM = 22f;
            DxfParameter.GlassDepthOffsetMM = -23.8f;

            DxfParameter.HingeDepthOffsetMM = 15;

            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0f;
            DxfParameter.AddLeafLengthMM = 18f;

            DxfParameter.AddMullionFrameLengthMM = 0f;
            DxfParameter.AddLeafFrameLengthMM = 10.5f;

            DxfParameter.AddLeafMullionLengthMM = 23.2f;

            DxfParameter.AddGlassLeafLengthMM = 15;
            DxfParameter.AddGlassFrameLengthMM = -9;

            // Only this profile set assigns the per-track leaf depth offsets. The other Init*
            // methods leave whatever DxfParameter already held.
            DxfParameter.Leaf0WayDepthOffsetMM = 7.9f;
            DxfParameter.Leaf1WayDepthOffsetMM = -36f;

            // Copies the widths after the millimetre values are written, as in InitDefaultValue.
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// Loads the same dimensions as InitDefaultValue, but this is reached through a product
        /// name match.
        /// </summary>
        void InitPKCWK()
        {
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;

            DxfParameter.MullionDepthOffsetMM = 0f;
            DxfParameter.LeafDepthOffsetMM = 7f;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -7.7f;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -28.79f;

            DxfParameter.HingeDepthOffsetMM = 15;

            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0f;
            DxfParameter.AddLeafLengthMM = 18f;

            DxfParameter.AddMullionFrameLengthMM = 0f;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;

            DxfParameter.AddLeafMullionLengthMM = 23.2f;

            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;

            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }


        /// <summary>
        /// Same as InitPKCWK, except for three depth offsets: the leaf offset is negated to -7, the
        /// leaf glass offset is -28, and the glass offset is -7.3.
        /// </summary>
        void InitPKCNK()
        {
            Debug.Log("初始化：非断桥系列平开窗内开");
            DxfParameter.FrameWidthMM = 41;
            DxfParameter.FrameDepthMM = 41;
            DxfParameter.MullionWidthMM = 54;
            DxfParameter.MullionDepthMM = 41;
            DxfParameter.LeafWidthMM = 54;
            DxfParameter.LeafDepthMM = 41;

            DxfParameter.MullionDepthOffsetMM = 0f;
            // The inward-opening variant moves the leaf to the other side of the frame's depth.
            DxfParameter.LeafDepthOffsetMM = -7f;
            DxfParameter.GlassLeafDepthMM = 4.9f;
            DxfParameter.GlassLeafDepthOffsetMM = -28f;
            DxfParameter.GlassDepthMM = 4.9f;
            DxfParameter.GlassDepthOffsetMM = -7.3f;

            DxfParameter.HingeDepthOffsetMM = 15;

            DxfParameter.AddFrameLengthMM = 18;
            DxfParameter.AddMullionLengthMM = 0f;
            DxfParameter.AddLeafLengthMM = 18f;

            DxfParameter.AddMullionFrameLengthMM = 0f;
            DxfParameter.AddLeafFrameLengthMM = 23.3f;

            DxfParameter.AddLeafMullionLengthMM = 23.2f;

            DxfParameter.AddGlassLeafLengthMM = 17.93f;
            DxfParameter.AddGlassFrameLengthMM = 17.93f;

            // Widths are read back after the millimetre writes, as in the other Init* methods.
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }
        #endregion

        /// <summary>
        /// 计算方框信息
        /// </summary>
        public virtual void CalFrame()
        {
            float halfWidth = 0.5f * WidthM;
            float halfHeight = 0.5f * HeightM;
            // Straight45 maps to a 45 degree cut, and StraightH and HL90 map to a 90 degree cut.
            // Any other joint type keeps the Cut45 default.
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.HL90)
            {
                barCutType = BarCutType.Cut90;
            }

            // All four sides use the same border thickness.
            float leftBarWidth = _frameWidthM;
            float rightBarWidth = _frameWidthM;
            float topBarWidth = _frameWidthM;
            float bottomBarWidth = _frameWidthM;
            if (barCutType == BarCutType.Cut45)
            {
                // Mitred corners: every bar runs the full outer length of its side, so
                // neighbouring bars overlap in the corner squares. Example: P1M (0, 0), P2M (1.5,
                // 1.2) and a width of 0.041 give a left bar from (0, 0) to (0.041, 1.2) and a top
                // bar from (0, 1.159) to (1.5, 1.2).
                leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y), leftBarWidth);
                rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M, rightBarWidth);
                topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M, topBarWidth);
                bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM), bottomBarWidth);
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.StraightH)
                {
                    // StraightH: the top and bottom bars run the full width, and the side bars fit
                    // between them. In the example above, the left bar spans y 0.041 to 1.159.
                    leftBar = new Bar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + _frameWidthM), new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM), new Vector2(P2M.x, P2M.y - _frameWidthM), rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M, topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM), bottomBarWidth);
                }
                else if (BarJoinType == BarJoinType.HL90)
                {
                    // HL90: the side bars run the full height, and the top and bottom bars fit
                    // between them, spanning x 0.041 to 1.459 in the same example.
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M, rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM), new Vector2(P2M.x - _frameWidthM, P2M.y), topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + _frameWidthM, P1M.y), new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM), bottomBarWidth);
                }
                else
                {
                    leftBar = new Bar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y), leftBarWidth);
                    rightBar = new Bar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M, rightBarWidth);
                    topBar = new Bar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M, topBarWidth);
                    bottomBar = new Bar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM), bottomBarWidth);
                }
            }
            // The bars are listed as left, right, top, bottom. ReCal later calls ReCal on each of
            // these same instances.
            FrameBarList.Add(leftBar);
            FrameBarList.Add(rightBar);
            FrameBarList.Add(topBar);
            FrameBarList.Add(bottomBar);
            // Border bars report the frame as their owning element, while mullions and children
            // report themselves.
            FrameBarList.ForEach(x => x.OwnElement = this);

            //添加标注
            hDownInfoLabel = new InfoLabel(P1M, new Vector2(P2M.x, P1M.y), InfoLabelType.Level3, InfoLabelDirection.HorizentalDown);
            hUpInfoLabel = new InfoLabel(new Vector2(P1M.x, P2M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalUp);
            vLeftInfoLabel = new InfoLabel(P1M, new Vector2(P1M.x, P2M.y), InfoLabelType.Level3, InfoLabelDirection.VerticalLeft);
            vRightInfoLabel = new InfoLabel(new Vector2(P2M.x, P1M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);

            if (wallShow)
            {
                // The wall reaches from the world origin to the frame's bottom-right corner, so it
                // fills the area beneath the frame.
                brickWall = new BrickWall(Vector2.zero, new Vector2(P2M.x, P1M.y));
            }
        }

        /// <summary>
        /// 更新双拼窗间框信息
        /// </summary>
        public void UpdateJoinBar()
        {
            if (joinBar != null)
            {
                joinBar.UpdateSize(P1M + new Vector2(WidthM, 0), new Vector2(P1M.x + WidthM + VirtualCCHelper.JoinBarWidthM, P2M.y));
                joinBar.ReCal();
            }
        }

        /// <summary>
        /// 更新宽度高度
        /// </summary>
        public virtual void UpdateInfo()
        {
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        public override void ReCal()
        {
            float halfWidth = 0.5f * WidthM;
            float halfHeight = 0.5f * HeightM;
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.HL90)
            {
                barCutType = BarCutType.Cut90;
            }

            float width = _frameWidthM;
            float halfFrameWidth = 0.5f * width;
            if (barCutType == BarCutType.Cut45)
            {
                // Same layouts as CalFrame, but the left side moves inward by LeftXOffsetM and the
                // right side by RightXOffsetM. The top and bottom bars shrink at both ends to
                // match. Example: with LeftXOffsetM 0.02, the left bar spans x from P1M.x + 0.02
                // to P1M.x + 0.061 for a width of 0.041.
                leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P2M.y));
                rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + LeftXOffsetM, P2M.y - _frameWidthM), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P1M.y + _frameWidthM));
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.StraightH)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y + _frameWidthM), new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P2M.y - _frameWidthM));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P1M.y + _frameWidthM), new Vector2(P2M.x - RightXOffsetM, P2M.y - _frameWidthM));
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + LeftXOffsetM, P2M.y - _frameWidthM), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P1M.y + _frameWidthM));
                }
                else if (BarJoinType == BarJoinType.HL90)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P2M.y - _frameWidthM), new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P2M.y));
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P1M.y), new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P1M.y + _frameWidthM));

                }
                else
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM - RightXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + LeftXOffsetM, P2M.y - _frameWidthM), new Vector2(P2M.x - RightXOffsetM, P2M.y));
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + LeftXOffsetM, P1M.y), new Vector2(P2M.x - RightXOffsetM, P1M.y + _frameWidthM));
                }
            }

            // Each bar rebuilds its own geometry only after its endpoints have been set.
            FrameBarList.ForEach(x => x.ReCal());

            // The order matters. The vertical wall shift moves the contents first, ReCalWidth then
            // rescales horizontally, and ReCalHeight subtracts the same wall shift before
            // rescaling vertically. The Pre snapshot is not refreshed here, so all three steps
            // measure against the same old corners.
            ReCalWallHeight();
            ReCalWidth();
            ReCalHeight();

            // Re-anchors each label to its current edge before rebuilding it.
            hDownInfoLabel.UpdateLabel(P1M, new Vector2(P2M.x, P1M.y));
            hUpInfoLabel.UpdateLabel(new Vector2(P1M.x, P2M.y), P2M);
            vLeftInfoLabel.UpdateLabel(P1M, new Vector2(P1M.x, P2M.y));
            vRightInfoLabel.UpdateLabel(new Vector2(P2M.x, P1M.y), P2M);
            hDownInfoLabel.ReCal();
            hUpInfoLabel.ReCal();
            vLeftInfoLabel.ReCal();
            vRightInfoLabel.ReCal();

            // HBarInfoMode controls the left and right height labels. Close, and any value not
            // handled here, hides both.
            if (HBarInfoMode == HBarInfoModeEnum.Close)
            {
                vLeftInfoLabel.AttachObject.SetActive(false);
                vRightInfoLabel.AttachObject.SetActive(false);
            }
            else if (HBarInfoMode == HBarInfoModeEnum.Left)
            {
                vLeftInfoLabel.AttachObject.SetActive(true);
                vRightInfoLabel.AttachObject.SetActive(false);
            }
            else if (HBarInfoMode == HBarInfoModeEnum.Right)
            {
                vLeftInfoLabel.AttachObject.SetActive(false);
                vRightInfoLabel.AttachObject.SetActive(true);
            }
            else
            {
                vLeftInfoLabel.AttachObject.SetActive(false);
                vRightInfoLabel.AttachObject.SetActive(false);
            }

            // VBarInfoMode controls the top and bottom width labels in the same way.
            if (VBarInfoMode == VBarInfoModeEnum.Close)
            {
                hUpInfoLabel.AttachObject.SetActive(false);
                hDownInfoLabel.AttachObject.SetActive(false);
            }
            else if (VBarInfoMode == VBarInfoModeEnum.Up)
            {
                hUpInfoLabel.AttachObject.SetActive(true);
                hDownInfoLabel.AttachObject.SetActive(false);
            }
            else if (VBarInfoMode == VBarInfoModeEnum.Down)
            {
                hUpInfoLabel.AttachObject.SetActive(false);
                hDownInfoLabel.AttachObject.SetActive(true);
            }
            else
            {
                hUpInfoLabel.AttachObject.SetActive(false);
                hDownInfoLabel.AttachObject.SetActive(false);
            }

            if (wallShow)
            {
                // The wall is kept from the ground up to the frame bottom, at z 0.01 so that it
                // sits just off the frame's plane.
                brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P2M.x, P1M.y, 0.01f));
                brickWall.ReCal();
            }

            // The join bar follows the frame's new right edge.
            UpdateJoinBar();

            UpdateInfo();
        }

        /// <summary>
        /// 水平方向重新计算
        /// </summary>
        public virtual void ReCalHorizontalOffset()
        {
            float halfWidth = 0.5f * WidthM;
            float halfHeight = 0.5f * HeightM;
            BarCutType barCutType = BarCutType.Cut45;
            if (BarJoinType == BarJoinType.Straight45)
            {
                barCutType = BarCutType.Cut45;
            }
            else if (BarJoinType == BarJoinType.StraightH)
            {
                barCutType = BarCutType.Cut90;
            }
            else if (BarJoinType == BarJoinType.HL90)
            {
                barCutType = BarCutType.Cut90;
            }

            float width = _frameWidthM;
            float halfFrameWidth = 0.5f * width;
            if (barCutType == BarCutType.Cut45)
            {
                leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y));
                rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M);
                topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M);
                bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM));
            }
            else if (barCutType == BarCutType.Cut90)
            {
                if (BarJoinType == BarJoinType.StraightH)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, new Vector2(P1M.x, P1M.y + _frameWidthM), new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM), new Vector2(P2M.x, P2M.y - _frameWidthM));
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM));
                }
                else if (BarJoinType == BarJoinType.HL90)
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M);
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x + _frameWidthM, P2M.y - _frameWidthM), new Vector2(P2M.x - _frameWidthM, P2M.y));
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, new Vector2(P1M.x + _frameWidthM, P1M.y), new Vector2(P2M.x - _frameWidthM, P1M.y + _frameWidthM));
                }
                else
                {
                    leftBar.UpdateBar(BarPosition.Left, barCutType, P1M, new Vector2(P1M.x + _frameWidthM, P2M.y));
                    rightBar.UpdateBar(BarPosition.Right, barCutType, new Vector2(P2M.x - _frameWidthM, P1M.y), P2M);
                    topBar.UpdateBar(BarPosition.Top, barCutType, new Vector2(P1M.x, P2M.y - _frameWidthM), P2M);
                    bottomBar.UpdateBar(BarPosition.Bottom, barCutType, P1M, new Vector2(P2M.x, P1M.y + _frameWidthM));
                }
            }

            FrameBarList.ForEach(x => x.ReCal());

            hDownInfoLabel.UpdateLabel(P1M, P2M);
            vRightInfoLabel.UpdateLabel(P1M, P2M);

            if (wallShow)
            {
                brickWall.UpdateWall(new Vector3(P1M.x, 0, 0.01f), new Vector3(P2M.x, P1M.y, 0.01f));
                brickWall.ReCal();
            }

            hDownInfoLabel.ReCal();
            vRightInfoLabel.ReCal();

            // Example: a frame moved from P1MPre (0, 0.9) to P1M (1.6, 0.9) shifts every content
            // piece by (1.6, 0).
            VBarList.ForEach(b => b.UpdateBar(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)));
            HBarList.ForEach(b => b.UpdateBar(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)));
            CCBaseList.ForEach(b => b.UpdateSize(b.P1M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y), b.P2M + new Vector2(P1M.x - P1MPre.x, P1M.y - P1MPre.y)));

            // Geometry is rebuilt only after every piece has its new endpoints.
            VBarList.ForEach(b => b.ReCal());
            HBarList.ForEach(b => b.ReCal());
            CCBaseList.ForEach(b => b.ReCal());
        }

        /// <summary>
        /// 墙高偏移
        /// </summary>
        public virtual Vector2 WallHeightOffset
        {
            get
            {
                return new Vector2(0, P1M.y - P1MPre.y);
            }
        }

        /// <summary>
        /// 墙高计算
        /// </summary>
        void ReCalWallHeight()
        {
            Vector2 offsetV = WallHeightOffset;
            VBarList.ForEach(b => b.UpdateBar(b.P1M + offsetV, b.P2M + offsetV));
            HBarList.ForEach(b => b.UpdateBar(b.P1M + offsetV, b.P2M + offsetV));
            CCBaseList.ForEach(b => b.UpdateSize(b.P1M + offsetV, b.P2M + offsetV));
            VBarList.ForEach(b => b.ReCal());
            HBarList.ForEach(b => b.ReCal());
            CCBaseList.ForEach(b => b.ReCal());
        }

        /// <summary>
        /// 宽度计算
        /// </summary>
        void ReCalWidth()
        {
            // Keeps each vertical mullion at the same fraction of the frame width. Example: an old
            // frame spanning x 0 to 1.5 with a mullion centred at 0.75 gives xPer 0.5. A new width
            // of 2.0 with P1M.x 0 moves the centre to 1.0, and the bar is rebuilt at the current
            // mullion width, spanning 0.973 to 1.027 for a width of 0.054.
            VBarList.ForEach(b =>
            {
                float xPer = ((b.P1M.x + b.P2M.x) * 0.5f - P1MPre.x) / WidthMPre;
                b.UpdateBar(new Vector2(P1M.x + xPer * WidthM - 0.5f * _mullionWidthM, b.P1M.y), new Vector2(P1M.x + xPer * WidthM + 0.5f * _mullionWidthM, b.P2M.y));
            });
            // Stretches a horizontal mullion only at an end that touched the old inner frame face,
            // within FloatEpsilon. An end that stops at a vertical mullion is left unchanged by
            // this step.
            HBarList.ForEach(b =>
            {
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                // A right end matched the old inner right face when its x plus the border width
                // plus the old right offset equals the old right edge.
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });
            // Children are stretched by the same edge test as the horizontal mullions, but through
            // UpdateSize.
            CCBaseList.ForEach(b =>
            {
                if (Math.Abs(b.P1M.x - _frameWidthM - LeftXOffsetMPre - P1MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(new Vector2(P1M.x + _frameWidthM + LeftXOffsetM, b.P1M.y), b.P2M);
                }
                if (Math.Abs(b.P2M.x + _frameWidthM + RightXOffsetMPre - P2MPre.x) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateSize(b.P1M, new Vector2(P1M.x + WidthM - _frameWidthM - RightXOffsetM, b.P2M.y));
                }
            });
            VBarList.ForEach(b => b.ReCal());
            HBarList.ForEach(b => b.ReCal());
            CCBaseList.ForEach(b => b.ReCal());
        }

        /// <summary>
        /// 高度计算
        /// </summary>
        void ReCalHeight()
        {
            // Holds the vertical wall shift, despite its name. Subtracting it maps positions
            // already moved by ReCalWallHeight back into the old frame's coordinates before the
            // ratio is taken.
            float offsetX = WallHeightOffset.y;
            HBarList.ForEach(b =>
            {
                // Example: P1MPre.y 0.9, HeightMPre 1.2, and a bar centre of 1.6 after a 0.1 wall
                // shift give (1.6 − 0.1 − 0.9) / 1.2 = 0.5. With P1M.y 1.0 and a new height of
                // 1.4, the centre becomes 1.7.
                float yPer = ((b.P1M.y + b.P2M.y) * 0.5f - offsetX - P1MPre.y) / HeightMPre;
                b.UpdateBar(new Vector2(b.P1M.x, P1M.y + yPer * HeightM - 0.5f * _mullionWidthM), new Vector2(b.P2M.x, P1M.y + yPer * HeightM + 0.5f * _mullionWidthM));
            });
            VBarList.ForEach(b =>
            {
                // This bottom test is one-sided: any vertical bar whose bottom is at or below the
                // old inner bottom face, plus epsilon, is set to the new inner bottom face.
                if (b.P1M.y - offsetX - _frameWidthM - P1MPre.y <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateBar(new Vector2(b.P1M.x, P1M.y + _frameWidthM), b.P2M);
                }
                // The top end is snapped only when it matched the old inner top face within
                // FloatEpsilon.
                if (Math.Abs(b.P2M.y - offsetX + _frameWidthM - P2MPre.y) <= VirtualCCHelper.FloatEpsilon)
                {
                    b.UpdateBar(b.P1M, new Vector2(b.P2M.x, P1M.y + HeightM - _frameWidthM));
                }
            });
            // Children use the same bottom and top tests as the vertical mullions.
            CCBaseList.ForEach(b =>
                {
                    if (b.P1M.y - offsetX - _frameWidthM - P1MPre.y <= VirtualCCHelper.FloatEpsilon)
                    {
                        b.UpdateSize(new Vector2(b.P1M.x, P1M.y + _frameWidthM), b.P2M);
                    }
                    if (Math.Abs(b.P2M.y - offsetX + _frameWidthM - P2MPre.y) <= VirtualCCHelper.FloatEpsilon)
                    {
                        b.UpdateSize(b.P1M, new Vector2(b.P2M.x, P1M.y + HeightM - _frameWidthM));
                    }
                });
            VBarList.ForEach(b => b.ReCal());
            HBarList.ForEach(b => b.ReCal());
            CCBaseList.ForEach(b => b.ReCal());
        }

        /// <summary>
        /// 碰撞
        /// </summary>
        /// <param name="touchPt"></param>
        /// <returns></returns>
        public override bool CheckIn(Vector3 touchPt)
        {
            // Projects the interior, shrunk by 1.5 border widths on each side (0.0615 m for a
            // 0.041 border), through the main camera. touchPt must therefore be in screen
            // coordinates.
            Vector3 p1 = Camera.main.WorldToScreenPoint(P1M3 + 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));
            Vector3 p2 = Camera.main.WorldToScreenPoint(P2M3 - 1.5f * new Vector3(_frameWidthM, _frameWidthM, 0));

            // Each mullion's hit box is padded by half a mullion width across its thickness.
            float options1 = HalfMullionWidthM;

            if (touchPt.x > p1.x && touchPt.x < p2.x && touchPt.y > p1.y && touchPt.y < p2.y)
            {
                // A touch on any horizontal mullion counts as a miss for the frame, so the mullion
                // can take the hit instead.
                foreach (var bar in HBarList)
                {
                    //水平的挺
                    Vector3 tep1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(0, options1, 0));
                    Vector3 tep2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(0, options1, 0));
                    if (VirtualCCHelper.CheckPtIn(tep1, tep2, touchPt))
                    {
                        return false;
                    }
                }

                foreach (Bar bar in VBarList)
                {
                    //垂直的挺
                    Vector3 tep1 = Camera.main.WorldToScreenPoint(bar.P1M3 - new Vector3(options1, 0, 0));
                    Vector3 tep2 = Camera.main.WorldToScreenPoint(bar.P2M3 + new Vector3(options1, 0, 0));

                    if (VirtualCCHelper.CheckPtIn(tep1, tep2, touchPt))
                    {
                        return false;
                    }
                }

                // A touch inside a child blocks the hit, with exceptions for some create commands.
                // Creating a glass leaf may go over a screen leaf or security frame, creating a
                // screen leaf may go over a glass leaf or security frame, and creating a security
                // frame may go over either leaf. Example: Create_GlassLeaf over a Glass returns
                // false.
                foreach (CCBase ccbase in CCBaseList)
                {
                    Vector3 tep1 = Camera.main.WorldToScreenPoint(ccbase.P1M3);
                    Vector3 tep2 = Camera.main.WorldToScreenPoint(ccbase.P2M3);
                    if (VirtualCCHelper.CheckPtIn(tep1, tep2, touchPt))
                    {
                        if (VirtualCCHelper.CmdType == CommandType.Create_GlassLeaf)
                        {
                            if ((ccbase as ScreenLeaf) == null && (ccbase as SecurityFrame) == null)
                            {
                                return false;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_ScreenLeaf)
                        {
                            if ((ccbase as GlassLeaf) == null && (ccbase as SecurityFrame) == null)
                            {
                                return false;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (VirtualCCHelper.CmdType == CommandType.Create_SecurityFrame)
                        {
                            if ((ccbase as GlassLeaf) == null && (ccbase as ScreenLeaf) == null)
                            {
                                return false;
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            return false;
                        }


                    }
                }

                // Reached only when no mullion contains the point and no child blocks it.
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 命令创建
        /// <summary>
        /// 增加挺
        /// </summary>
        public virtual BarStruct AddBar(Vector3 mousePosition, BarPosition barType)
        {
            Bar bar = null;
            Bar attachB = null;
            Bar attachE = null;
            if (barType == BarPosition.Horizental)
            {
                Vector2 p1 = Vector2.zero;
                Vector2 p2 = Vector2.zero;
                GrowBar(ref p1, ref p2, out attachB, out attachE, LineBarType.Horizental, mousePosition);
                // Rounding keeps the stored endpoints on the grid that the ReCal edge tests
                // compare against with FloatEpsilon.
                p1 = VirtualCCHelper.RoundM(p1);
                p2 = VirtualCCHelper.RoundM(p2);
                bar = new Bar(BarPosition.Horizental, BarCutType.Cut90, p1, p2, _mullionWidthM);
                HBarList.Add(bar);
                HVBarList.Add(bar);
                // Neighbour links are recorded only with mullions. Border bars are skipped, since
                // ReCal repositions those bars itself.
                if (attachB != leftBar)
                {
                    bar.LeftList.Add(attachB);
                    attachB.RightList.Add(bar);
                }
                if (attachE != rightBar)
                {
                    bar.RightList.Add(attachE);
                    attachE.LeftList.Add(bar);
                }
            }
            else if (barType == BarPosition.Vertical)
            {
                Vector2 p1 = Vector2.zero;
                Vector2 p2 = Vector2.zero;
                GrowBar(ref p1, ref p2, out attachB, out attachE, LineBarType.Vertical, mousePosition);
                p1 = VirtualCCHelper.RoundM(p1);
                p2 = VirtualCCHelper.RoundM(p2);
                bar = new Bar(BarPosition.Vertical, BarCutType.Cut90, p1, p2, _mullionWidthM);
                VBarList.Add(bar);
                HVBarList.Add(bar);
                // A vertical bar links downward and upward in the same way, skipping the bottom
                // and top border bars.
                if (attachB != bottomBar)
                {
                    bar.DownList.Add(attachB);
                    attachB.UpList.Add(bar);
                }
                if (attachE != topBar)
                {
                    bar.UpList.Add(attachE);
                    attachE.DownList.Add(bar);
                }
            }

            if (bar != null)
            {
                bar.OwnFrame = this;
                // A mullion is its own owning element, and OwnFrame ties it back to this frame.
                bar.OwnElement = bar;
            }

            // The two bars the new mullion stops against are returned for selection.
            List<CCBase> selectList = new List<CCBase>();
            selectList.Add(attachB);
            selectList.Add(attachE);
            return new BarStruct(bar, selectList);
        }

        /// <summary>
        /// 增加玻璃
        /// </summary>
        public virtual CCBaseStruct AddGlass(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            Glass glass = new Glass(p1, p2);
            CCBaseList.Add(glass);
            // Each mullion side of the cell records the glass on its facing side, so later edits
            // to the mullion can find it.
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
            // The bounding bars are returned for selection, skipping any that are null.
            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加玻璃扇
        /// </summary>
        public virtual CCBaseStruct AddGlassLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            GlassLeaf glass = new GlassLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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
            List<CCBase> selectList = new List<CCBase>();

            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加纱扇
        /// </summary>
        public virtual CCBaseStruct AddScreenLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            ScreenLeaf glass = new ScreenLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加空中窗
        /// </summary>
        public virtual CCBaseStruct AddLeafInLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);

            LeafInLeaf glass = new LeafInLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();

            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加防盗框
        /// </summary>
        public virtual CCBaseStruct AddSecurityFrame(SecurityParameter _securityParameter)
        {
            // The placement point comes from the parameter's WorldPos rather than a separate
            // argument.
            Vector3 mousePosition = _securityParameter.WorldPos;
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);

            // The security frame uses half the leaf width and the parameter's Count.
            SecurityFrame glass = new SecurityFrame(p1, p2, (_leafWidthM) * 0.5f, _securityParameter.Count);

            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();

            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加防蚊网
        /// </summary>
        /// <returns></returns>
        public virtual CCBaseStruct AddFlyScreen(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            FlyScreen glass = new FlyScreen(p1, p2);
            CCBaseList.Add(glass);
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
            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加墙
        /// </summary>
        public virtual CCBaseStruct AddWall(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            Wall glass = new Wall(p1, p2);
            CCBaseList.Add(glass);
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
            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加双玻窗
        /// </summary>
        public virtual CCBaseStruct AddDoubleGlassLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            DoubleGlassLeaf glass = new DoubleGlassLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加双纱窗
        /// </summary>
        public virtual CCBaseStruct AddDoubleScreenLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            DoubleScreenLeaf glass = new DoubleScreenLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);
            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加玻璃条
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public virtual CCBaseStruct AddGlassSash(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            GlassSash glass = new GlassSash(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);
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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);

            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加折叠扇
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public virtual CCBaseStruct AddFoldLeaf(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            FoldLeaf glass = new FoldLeaf(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);

            return new CCBaseStruct(glass, selectList);
        }

        /// <summary>
        /// 增加纱条
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public virtual CCBaseStruct AddScreenSash(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            ScreenSash glass = new ScreenSash(p1, p2, _leafWidthM);
            CCBaseList.Add(glass);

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

            List<CCBase> selectList = new List<CCBase>();
            if (leftObj != null)
                selectList.Add(leftObj);
            if (rightObj != null)
                selectList.Add(rightObj);
            if (upObj != null)
                selectList.Add(upObj);
            if (downObj != null)
                selectList.Add(downObj);

            return new CCBaseStruct(glass, selectList);
        }
        #endregion

        #region Grow 生长函数
        /// <summary>
        /// 挺的大小
        /// </summary>
        /// <param name="_barP1"></param>
        /// <param name="_barP2"></param>
        public virtual void GrowBar(ref Vector2 _barP1, ref Vector2 _barP2, out Bar minBar, out Bar maxBar, LineBarType _barType, Vector3 mousePosition)
        {
            Vector3 worldPos = mousePosition;
            if (_barType == LineBarType.Horizental)
            {
                // The search starts from the inner border faces, including the side offsets, with
                // the side border bars as the default attachments.
                float x1Max = P1M.x + _frameWidthM + LeftXOffsetM;
                float x2Min = P2M.x - _frameWidthM - RightXOffsetM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;
                VBarList.ForEach(x =>
                {
                    // Only vertical mullions that cross the clicked height can stop the new bar.
                    if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                    {
                        // The nearest bar entirely left of the click wins, and its right face
                        // becomes the start.
                        if (x.P2M.x < worldPos.x && x.P2M.x > x1Max)
                        {
                            x1Max = x.P2M.x;
                            _attachLeftBar = x;
                        }
                        // The nearest bar whose right face is right of the click and whose left
                        // face is closer than the current limit wins.
                        if (x.P2M.x > worldPos.x && x.P1M.x < x2Min)
                        {
                            x2Min = x.P1M.x;
                            _attachRightBar = x;
                        }
                    }
                });
                _barP1.x = x1Max;
                _barP2.x = x2Min;
                _barP1.y = worldPos.y - _mullionWidthM * 0.5f;
                _barP2.y = worldPos.y + _mullionWidthM * 0.5f;

                // With auto adsorption, the new bar snaps onto the height of the closest existing
                // horizontal mullion within BarAdsorptiveValue of the click. It reads that
                // mullion's GameObject position, so the mullion's object must exist.
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    Bar adsorptiveBar = HBarList.Where(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.y - worldPos.y)).ToList().FirstOrDefault();
                    if (adsorptiveBar != null)
                    {
                        _barP1.y = adsorptiveBar.AttachObject.transform.position.y - _mullionWidthM * 0.5f;
                        _barP2.y = adsorptiveBar.AttachObject.transform.position.y + _mullionWidthM * 0.5f;
                    }
                }

                minBar = _attachLeftBar;
                maxBar = _attachRightBar;
            }
            else if (_barType == LineBarType.Vertical)
            {
                // The vertical search uses the inner top and bottom faces without offsets, and
                // scans horizontal mullions that cross the clicked x.
                float y1Max = P1M.y + _frameWidthM;
                float y2Min = P2M.y - _frameWidthM;
                Bar _attachBottomBar = bottomBar;
                Bar _attachTopBar = topBar;
                HBarList.ForEach(x =>
                {
                    if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                    {
                        // The nearest bar below the click supplies the bottom limit from its top
                        // face, and the nearest bar above supplies the top limit from its bottom
                        // face.
                        if (x.P2M.y < worldPos.y && x.P2M.y > y1Max)
                        {
                            y1Max = x.P2M.y;
                            _attachBottomBar = x;
                        }
                        if (x.P2M.y > worldPos.y && x.P1M.y < y2Min)
                        {
                            y2Min = x.P1M.y;
                            _attachTopBar = x;
                        }
                    }
                });
                _barP1.y = y1Max;
                _barP2.y = y2Min;
                _barP1.x = worldPos.x - _mullionWidthM * 0.5f;
                _barP2.x = worldPos.x + _mullionWidthM * 0.5f;
                // Auto adsorption snaps the new bar onto the x of the nearest vertical mullion
                // within range.
                if (VirtualCCHelper.AutoAdsorptive)
                {
                    Bar adsorptiveBar = VBarList.Where(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x) < VirtualCCHelper.ParaConfig.BarAdsorptiveValue).OrderBy(x => Math.Abs(x.AttachObject.transform.position.x - worldPos.x)).ToList().FirstOrDefault();
                    if (adsorptiveBar != null)
                    {
                        _barP1.x = adsorptiveBar.AttachObject.transform.position.x - _mullionWidthM * 0.5f;
                        _barP2.x = adsorptiveBar.AttachObject.transform.position.x + _mullionWidthM * 0.5f;
                    }
                }
                minBar = _attachBottomBar;
                maxBar = _attachTopBar;
            }
            else
            {
                // For any other bar type, vertical mullions count whatever their height, the side
                // offsets are ignored, and no adsorption is applied.
                float x1Max = P1M.x + _frameWidthM;
                float x2Min = P2M.x - _frameWidthM;
                Bar _attachLeftBar = leftBar;
                Bar _attachRightBar = rightBar;
                VBarList.ForEach(x =>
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
        /// 玻璃生长函数
        /// </summary>
        /// <param name="_barP1"></param>
        /// <param name="_barP2"></param>
        public virtual void GrowGlass(ref Vector2 _barP1, ref Vector2 _barP2, Vector3 mousePosition, out Bar leftObj, out Bar rightObj, out Bar upObj, out Bar downObj)
        {
            Vector3 worldPos = mousePosition;
            float x1Max = P1M.x + _frameWidthM + LeftXOffsetM;
            float x2Min = P2M.x - _frameWidthM - RightXOffsetM;
            Bar left = leftBar;
            Bar right = rightBar;
            Bar up = topBar;
            Bar down = bottomBar;
            // Only vertical mullions that cross the clicked height bound the cell horizontally.
            VBarList.ForEach(x =>
            {
                if (x.P1M.y < worldPos.y && x.P2M.y > worldPos.y)
                {
                    if (x.P2M.x < worldPos.x && x.P2M.x > x1Max)
                    {
                        x1Max = x.P2M.x;
                        left = x;
                    }
                    if (x.P2M.x > worldPos.x && x.P1M.x < x2Min)
                    {
                        x2Min = x.P1M.x;
                        right = x;
                    }
                }
            });
            _barP1.x = x1Max;
            _barP2.x = x2Min;

            // The vertical bounds start at the inner top and bottom faces, without side offsets.
            float y1Max = P1M.y + _frameWidthM;
            float y2Min = P2M.y - _frameWidthM;
            // Only horizontal mullions that cross the clicked x bound the cell vertically.
            HBarList.ForEach(x =>
            {
                if (x.P1M.x < worldPos.x && x.P2M.x > worldPos.x)
                {
                    if (x.P2M.y < worldPos.y && x.P2M.y > y1Max)
                    {
                        y1Max = x.P2M.y;
                        down = x;
                    }
                    if (x.P2M.y > worldPos.y && x.P1M.y < y2Min)
                    {
                        y2Min = x.P1M.y;
                        up = x;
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
        /// 删除角码
        /// </summary>
        /// <param name="gameObject"></param>
        public void DelJoinBarCorner(GameObject gameObject)
        {
            if (gameObject == null)
            {
                return;
            }
            JoinBarTotalList.RemoveAll(x => x.AttachObject == gameObject);
            JoinBarLeftList.RemoveAll(x => x.AttachObject == gameObject);
            JoinBarUpList.RemoveAll(x => x.AttachObject == gameObject);
            JoinBarRightList.RemoveAll(x => x.AttachObject == gameObject);
            CornerBarLeftList.RemoveAll(x => x.AttachObject == gameObject);
            CornerBarRightList.RemoveAll(x => x.AttachObject == gameObject);
            CornerBarUpList.RemoveAll(x => x.AttachObject == gameObject);
            CornerBarTotalList.RemoveAll(x => x.AttachObject == gameObject);
        }
        #endregion

        /// <summary>
        /// 获取玻璃
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <returns></returns>
        public virtual Glass GetGlass(Vector3 mousePosition)
        {
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            Bar leftObj;
            Bar rightObj;
            Bar upObj;
            Bar downObj;
            GrowGlass(ref p1, ref p2, mousePosition, out leftObj, out rightObj, out upObj, out downObj);
            p1 = VirtualCCHelper.RoundM(p1);
            p2 = VirtualCCHelper.RoundM(p2);
            Glass glass = new Glass(p1, p2);
            return glass;
        }
    }
}
