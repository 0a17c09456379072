/*
 * Builds a triangular window frame in metres. The bottom corners are P1M and (P2M.x, P1M.y), and
 * the apex sits at height P2M.y, width1M left of P2M.x. The constructor converts the millimetre
 * input and picks a profile preset by ProductID, which sets the frame, mullion and leaf widths.
 * CalFrame must run once to create the three frame bars, the three dimension labels and one glass
 * pane. ReCal then moves those same objects after the size, apex or divider count changes, and
 * rebuilds the divider bars and panes. UpdateInfo applies the show flags to the labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    public class FrameTF : CCBase
    {
        #region 变量


        // 外扩大小
        protected Vector2 p1MPre;
        protected Vector2 p2MPre;

        /// <summary>
        /// The default 666666 is the value that makes InitProduct use InitDefaultValue. The
        /// constructor overwrites it from FrameParameter before InitProduct runs.
        /// </summary>
        public int ProductID = 666666;
        //框型材底边  
        private Bar bottomBar;
        //框型材左半边
        private Bar leftBar;
        //框型材右半边
        private Bar rightBar;
        //分隔梃
        private List<Bar> divideBarList;
        private List<Glass> divideGlassList;



        /// <summary>
        /// Horizontal distance from the right edge P2M.x back to the apex. The constructor sets it
        /// to half the width, which centres the apex. Changing it moves the apex only after ReCal
        /// runs.
        /// </summary>
        private float width1M;

        /// <summary>
        /// Only 2 and 4 produce panes in ReCal. Below 2, ReCal builds the single undivided pane. A
        /// value of 3 or above 4 adds the vertical mullion but no panes.
        /// </summary>
        private int divideCount;

        /// <summary>
        /// Profile sizes written by the Init* methods. The frame, mullion and leaf widths are
        /// copied from it into the three width fields below.
        /// </summary>
        public DXFPara DxfParameter;
        /// <summary>
        /// Metre widths copied from DxfParameter at the end of each Init* method. They stay at zero
        /// if no init method runs.
        /// </summary>
        protected float _frameWidthM;
        protected float _mullionWidthM;
        protected float _leafWidthM;


        /// <summary>
        /// Created in CalFrame and only repositioned in ReCal, so they are null until CalFrame has
        /// run.
        /// </summary>
        public InfoLabel hUpW1InfoLabel;
        public InfoLabel vRightInfoLabel;
        public InfoLabel hUpInfoLabel;


        // 门窗框圆心
        protected Vector2 arcCenterPt;



        /// <summary>
        /// Read only by UpdateInfo. hDownShow controls hUpW1InfoLabel, and vLeftShow is not read in
        /// this class.
        /// </summary>
        public bool hUpShow = true;
        public bool hDownShow = true;
        public bool vLeftShow = true;
        public bool vRightShow = true;
        #endregion 变量

    public FrameTF(FrameParameter frameParameter)
        {
            TypeName = "FrameTF";
            Guid = Guid.NewGuid();

            // Millimetres become metres by multiplying by 0.001. For example, P1MM (0,0) with
            // WidthMM 1200 and HeightMM 600 gives P1M (0,0) and P2M (1.2,0.6), so width1M is 0.6
            // and the apex is at (0.6,0.6).
            P1M = new Vector2(frameParameter.P1MM.x * 0.001f, frameParameter.P1MM.y * 0.001f);
            P2M = new Vector2(P1M.x + (frameParameter.WidthMM * 0.001f), P1M.y + (frameParameter.HeightMM * 0.001f));
            P1MPre = P1M;
            P2MPre = P2M;
            width1M = 0.5f * (P2M.x - P1M.x);

            // ProductID must be assigned before InitProduct runs, because InitProduct chooses the
            // preset from it.
            ProductID = frameParameter.ProductID;
            divideCount = 0;
            divideBarList = new List<Bar>();
            divideGlassList = new List<Glass>();

            
            
            // 初始化参数

            InitProduct();


        }



        #region 参数--------------------------------

        // 框型材宽度
        public float FrameWidthM { get { return _frameWidthM; } }
        // 梃料宽度
        public float MullionWidthM { get { return _mullionWidthM; } }
        // 扇料宽度
        public float LeafWidthM { get { return _leafWidthM; } }
        // 梃料宽度一半
        public float HalfMullionWidthM { get { return 0.5f * _mullionWidthM; } }

        /// <summary>
        /// Millimetre views of the metre widths. For example, a _frameWidthM of 0.041 reads as 41.
        /// </summary>
        public float FrameWidthMM { get { return 1000 * _frameWidthM; } }
        public float MullionWidthMM { get { return 1000 * _mullionWidthM; } }
        public float LeafWidthMM { get { return 1000 * _leafWidthM; } }

        public Bar BottomBar
        {
            get { return bottomBar; }
            set { bottomBar = value; }
        }
        /// <summary>
        /// Rounded millimetre size derived from the base class WidthM through
        /// VirtualCCHelper.RoundMM.
        /// </summary>
        public override float WidthMM
        {
            get { return VirtualCCHelper.RoundMM(WidthM * 1000 + 0.0f); }
        }

        public override float HeightMM
        {
            get { return VirtualCCHelper.RoundMM(HeightM * 1000 + 0.0f); }
        }

        /// <summary>
        /// Millimetre accessors for the stored p1MPre. Input is scaled by 0.001 and rounded to
        /// metres on the way in, and scaled by 1000 and rounded to millimetres on the way out.
        /// </summary>
        public Vector2 P1MMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(p1MPre * 1000);
            }

            set
            {
                p1MPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }
        public Vector2 P2MMPre
        {
            get
            {
                return VirtualCCHelper.RoundMM(p2MPre * 1000);
            }

            set
            {
                p2MPre = VirtualCCHelper.RoundM(value * 0.001f);
            }
        }
        /// <summary>
        /// The stored value is rounded both when set and when read. The constructor's copies of P1M
        /// and P2M therefore pass through RoundM.
        /// </summary>
        public Vector2 P1MPre
        {
            get
            {
                return VirtualCCHelper.RoundM(p1MPre);
            }

            set
            {
                p1MPre = VirtualCCHelper.RoundM(value);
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
                p2MPre = VirtualCCHelper.RoundM(value);
            }
        }
        /// <summary>
        /// Setting this does not rebuild anything; ReCal must be called to move the apex, the bars
        /// and the W1 label.
        /// </summary>
        public float Width1M
        {
            get
            {
                return width1M;
            }

            set
            {
                width1M = value;
            }
        }
        /// <summary>
        /// Millimetre view of width1M. For example, setting 450 stores 0.45.
        /// </summary>
        public float Width1MM
        {
            get
            {
                return width1M * 1000;
            }

            set
            {
                width1M = value * 0.001f;
            }
        }
        public Bar LeftBar
        {
            get
            {
                return leftBar;
            }

            set
            {
                leftBar = value;
            }
        }
        /// <summary>
        /// Reads and writes the same rightBar field as RightBar, so assigning either property
        /// replaces the other's bar too.
        /// </summary>
        public Bar ArcBarIn
        {
            get
            {
                return rightBar;
            }

            set
            {
                rightBar = value;
            }
        }
        public Bar RightBar
        {
            get
            {
                return rightBar;
            }

            set
            {
                rightBar = value;
            }
        }
        public int DivideCount
        {
            get
            {
                return divideCount;
            }

            set
            {
                divideCount = value;
            }
        }
        /// <summary>
        /// The setter replaces the list that ReCal clears and refills, and ReCal does not reassign
        /// it.
        /// </summary>
        public List<Bar> DivideBarList
        {
            get
            {
                return divideBarList;
            }

            set
            {
                divideBarList = value;
            }
        }

        public List<Glass> DivideGlassList
        {
            get
            {
                return divideGlassList;
            }

            set
            {
                divideGlassList = value;
            }
        }

        #endregion 参数--------------------------------


        #region 初始化---------------------

        /// <summary>
        /// Chooses which preset fills DxfParameter. It uses the sentinel ProductID, or otherwise
        /// the Name of the product with this ID in VirtualCCHelper.ProductInfoData.
        /// </summary>
        private void InitProduct()
        {
            if (ProductID == 666666)
            {
                InitDefaultValue();
            }
            else
            {
                // Find returns null when no product has this ID. In that case no init method runs,
                // and the three width fields keep their default of zero.
                ProductInfoKS productInfo = VirtualCCHelper.ProductInfoData.ProductInfoList.Find(x => x.Id == ProductID);
                if (productInfo != null)
                {
                    // Matching is on the exact product name; any name other than these three falls
                    // back to InitDefaultValue.
                    if (productInfo.Name == "非断桥系列平开窗外开")
                    {
                        InitPKCWK();

                    }
                    else if (productInfo.Name == "双扇双轨左外右内")
                    {
                        InitTLCSG();
                    }
                    else if (productInfo.Name == "非断桥系列平开窗内开")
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
        /// Writes the same values as InitPKCWK. After the DxfParameter writes, the width fields are
        /// read back from its metre properties.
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

            // The geometry methods use only these three copied widths, not DxfParameter directly.
            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }

        /// <summary>
        /// Differs from the default preset in its frame width and depth, leaf and glass sizes, and
        /// glass offsets. It is the only preset that sets the two way depth offsets.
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
            DxfParameter.AddGlassLeafLengthMM = 15f;
            DxfParameter.AddGlassFrameLengthMM = -9f;
            DxfParameter.Leaf0WayDepthOffsetMM = 7.9f;
            DxfParameter.Leaf1WayDepthOffsetMM = -36f;

            _frameWidthM = DxfParameter.FrameWidthM;
            _mullionWidthM = DxfParameter.MullionWidthM;
            _leafWidthM = DxfParameter.LeafWidthM;
        }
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
        /// Uses the same sizes as InitPKCWK but reverses the sign of the leaf depth offset. It also
        /// trades the glass depth offsets between the leaf and frame values.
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
            DxfParameter.GlassLeafDepthOffsetMM = -28f;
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


        #endregion 初始化---------------------

        #region 算法---------------------
        /// <summary>
        /// Creates the frame bars, labels and first pane. Calling it again replaces the bars and
        /// labels but appends another pane, because divideGlassList is not cleared here. ReCal is
        /// the method for later updates.
        /// </summary>
        public virtual void CalFrame()
        {
            // p0 is the bottom left, p1 the bottom right and p5 the apex of the outer triangle.
            // With the example size these are (0,0), (1.2,0), (0.6,0.6).
            Vector2 p0 = new Vector2(P1M.x, P1M.y);
            Vector2 p1 = new Vector2(P2M.x, P1M.y);
            Vector2 p5 = new Vector2(P2M.x - width1M, P2M.y);

            // Each pair of points lies on the line of one outer edge, shifted by _frameWidthM by
            // the helpers. The bottom, left and right edges each get one pair.
            Vector2 p0UpLine = VirtualCCHelper.GetLineUpPt(p0, p1, p0, _frameWidthM);
            Vector2 p1UpLine = VirtualCCHelper.GetLineUpPt(p0, p1, p1, _frameWidthM);
            Vector2 p0DownLine = VirtualCCHelper.GetLineDownPt(p0, p5, p0, _frameWidthM);
            Vector2 p5DownLine = VirtualCCHelper.GetLineDownPt(p0, p5, p5, _frameWidthM);
            Vector2 p1DownLine = VirtualCCHelper.GetLineUpPt(p1, p5, p1, _frameWidthM);
            Vector2 p5UpLine = VirtualCCHelper.GetLineUpPt(p1, p5, p5, _frameWidthM);

            // Intersecting the shifted lines gives the inner triangle. p2 is the inner bottom left
            // corner, p3 the inner bottom right corner and p4 the inner apex.
            Vector2 p2 = VirtualCCHelper.GetIntersection(p0UpLine, p1UpLine, p0DownLine, p5DownLine);
            Vector2 p3 = VirtualCCHelper.GetIntersection(p0UpLine, p1UpLine, p1DownLine, p5UpLine);
            Vector2 p4 = VirtualCCHelper.GetIntersection(p1DownLine, p5UpLine, p0DownLine, p5DownLine);

            // 框型材底边
            List<Vector3> botBarList = new List<Vector3>();
            // Each bar is a four point outline joining its outer edge to the matching inner edge.
            // The bottom bar uses p0, p2, p1, p3.
            botBarList.Add(p0);
            botBarList.Add(p2);
            botBarList.Add(p1);
            botBarList.Add(p3);

            bottomBar = new Bar(BarPosition.AnyHorizental, p0, p1, botBarList,
                                _frameWidthM, BarAlign.Center);

            // 框型材左半边
            List<Vector3> leftBarList = new List<Vector3>();
            leftBarList.Add(p2);
            leftBarList.Add(p0);
            leftBarList.Add(p4);
            leftBarList.Add(p5);
            leftBar = new Bar(BarPosition.AnyHorizental, p5, p0, leftBarList,
                                _frameWidthM, BarAlign.Center);


            // 框型材右半边
            List<Vector3> rightBarList = new List<Vector3>();
            rightBarList.Add(p4);
            rightBarList.Add(p5);
            rightBarList.Add(p3);
            rightBarList.Add(p1);

            rightBar = new Bar(BarPosition.AnyHorizental, p1, p5, rightBarList,
                               _frameWidthM, BarAlign.Center);


            // The bars point back to this frame through OwnElement. The labels built next span the
            // top from (P1M.x, P2M.y) to P2M, the full height on the right, and the
            // apex-to-right-edge span width1M.
            bottomBar.OwnElement = this;
            leftBar.OwnElement = this;
            rightBar.OwnElement = this;
            OwnElement = this;
      
            // 框宽度
            hUpInfoLabel = new InfoLabel(new Vector2(P1M.x, P2M.y), P2M, InfoLabelType.Level3, InfoLabelDirection.HorizentalUp);
            // 框高度
            vRightInfoLabel = new InfoLabel(P1M, P2M, InfoLabelType.Level3, InfoLabelDirection.VerticalRight);
            // 框横料1
            hUpW1InfoLabel = new InfoLabel(new Vector2(P2M.x - Width1M, P2M.y), P2M, InfoLabelType.Level1, InfoLabelDirection.HorizentalUp);

            
            // With no dividers, the glass fills the whole inner triangle p2, p4, p3.
            List<Vector2> glassPtList0 = new List<Vector2>();
            glassPtList0.Add(p2);
            glassPtList0.Add(p4);
            glassPtList0.Add(p3);

            Glass glass = new Glass(p2, p4, glassPtList0);
            divideGlassList.Add(glass);


        }

        /// <summary>
        /// Rebuilds the geometry after P1M, P2M, width1M or the divider count changes. It updates
        /// the existing bars and labels in place, so CalFrame must have run first; otherwise
        /// bottomBar and the labels are null. The divider lists are cleared first, so each call
        /// rebuilds the divider bars and panes from scratch.
        /// </summary>
        public override void ReCal()
        {

            
            // Recomputes the same outer and inner points as CalFrame, so a changed P1M, P2M or
            // width1M moves every piece consistently.
            Vector2 p0 = new Vector2(P1M.x, P1M.y);
            Vector2 p1 = new Vector2(P2M.x, P1M.y);
            Vector2 p5 = new Vector2(P2M.x - width1M, P2M.y);
            Vector2 p0UpLine = VirtualCCHelper.GetLineUpPt(p0, p1, p0, _frameWidthM);
            Vector2 p1UpLine = VirtualCCHelper.GetLineUpPt(p0, p1, p1, _frameWidthM);
            Vector2 p0DownLine = VirtualCCHelper.GetLineDownPt(p0, p5, p0, _frameWidthM);
            Vector2 p5DownLine = VirtualCCHelper.GetLineDownPt(p0, p5, p5, _frameWidthM);
            Vector2 p1DownLine = VirtualCCHelper.GetLineUpPt(p1, p5, p1, _frameWidthM);
            Vector2 p5UpLine = VirtualCCHelper.GetLineUpPt(p1, p5, p5, _frameWidthM);

            Vector2 p2 = VirtualCCHelper.GetIntersection(p0UpLine, p1UpLine, p0DownLine, p5DownLine);
            Vector2 p3 = VirtualCCHelper.GetIntersection(p0UpLine, p1UpLine, p1DownLine, p5UpLine);
            Vector2 p4 = VirtualCCHelper.GetIntersection(p1DownLine, p5UpLine, p0DownLine, p5DownLine);

            // 框型材底边
            List<Vector3> botBarList = new List<Vector3>();
            botBarList.Add(p0);
            botBarList.Add(p2);
            botBarList.Add(p1);
            botBarList.Add(p3);

            // Each bar gets new end points and outline, then rebuilds its own geometry. UpdateBar
            // must come before ReCal.
            bottomBar.UpdateBar(p0, p1, botBarList);
            bottomBar.ReCal();

            // 框型材左半边
            List<Vector3> leftBarList = new List<Vector3>();
            leftBarList.Add(p2);
            leftBarList.Add(p0);
            leftBarList.Add(p4);
            leftBarList.Add(p5);
      
            leftBar.UpdateBar(p5, p0, leftBarList);
            leftBar.ReCal();


            // 框型材右半边
            List<Vector3> rightBarList = new List<Vector3>();
            rightBarList.Add(p4);
            rightBarList.Add(p5);
            rightBarList.Add(p3);
            rightBarList.Add(p1);

            rightBar.UpdateBar(p1, p5, rightBarList);
            rightBar.ReCal();

            // Label ends come from P1M plus the base class WidthM and HeightM, not from P2M
            // directly.
            hUpInfoLabel.UpdateLabel(new Vector2(P1M.x, P2M.y), new Vector2(P1M.x + WidthM, P2M.y));
            vRightInfoLabel.UpdateLabel(new Vector2(P1M.x + WidthM, P1M.y), new Vector2(P1M.x + WidthM, P1M.y + HeightM));
            hUpW1InfoLabel.UpdateLabel(new Vector2(P2M.x - Width1M, P2M.y), P2M);

            hUpInfoLabel.ReCal();
            vRightInfoLabel.ReCal();
            hUpW1InfoLabel.ReCal();

            // The apex offset label is hidden when that span is under 400 mm. For example, a
            // width1M of 0.35 gives 350, so it is hidden. UpdateInfo later overrides this with
            // hDownShow if it runs afterwards.
            if (Width1MM < 400)
            {
                hUpW1InfoLabel.AttachObject.SetActive(false);
            }
            else
            {
                hUpW1InfoLabel.AttachObject.SetActive(true);
            }



            // Dividers and panes are rebuilt from scratch on every call, so old entries never
            // accumulate.
            divideBarList.Clear();
            divideGlassList.Clear();

            if (divideCount >= 2)
            {
                // pm0 is the midpoint of the inner bottom edge. pm1 and pm2 lie half a mullion
                // width to its left and right, marking the two sides of the vertical mullion.
                Vector2 pm0 = 0.5f * (p2 + p3);
                Vector2 pm1 = 0.5f * (p2 + p3) - new Vector2(0.5f * _mullionWidthM, 0.0f);
                Vector2 pm2 = 0.5f * (p2 + p3) + new Vector2(0.5f * _mullionWidthM, 0.0f);

                // A vertical line is formed through each of pm1 and pm2 using a second point 100
                // above. pmDown is where the pm1 line meets the inner left edge, and pmUp is where
                // the pm2 line meets the inner right edge.
                Vector2 pmDown = VirtualCCHelper.GetIntersection(pm1, pm1 + new Vector2(0, 100), p0DownLine, p5DownLine);
                Vector2 pmUp = VirtualCCHelper.GetIntersection(pm2, pm2 + new Vector2(0, 100), p1DownLine, p5UpLine);

                List<Vector3> dividedBarPointList = new List<Vector3>();
                dividedBarPointList.Add(pm1);
                dividedBarPointList.Add(pmDown);
                dividedBarPointList.Add(p4);
                dividedBarPointList.Add(pmUp);
                dividedBarPointList.Add(pm2);
                // The vertical mullion runs from pm0 to the inner apex p4. Its outline is pm1,
                // pmDown, p4, pmUp, pm2.
                Bar dividedBar = new Bar(BarPosition.FrameTF, pm0, p4, dividedBarPointList, _mullionWidthM, BarAlign.Center);
                divideBarList.Add(dividedBar);

                if (divideCount == 4)
                {
                    // The direction runs from the bottom midpoint toward (p0.x, p5.y), measured
                    // from the x axis. AngleBetween's result is converted to radians for Math.Cos
                    // and Math.Sin.
                    float angle = VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(1, 0), new Vector2(p0.x, p5.y) - 0.5f * (p0 + p1)));
                    Vector2 p6 = pm1;
                    // p7 is one unit from p6 along that direction, so p6 and p7 define the slanted
                    // left mullion's edge line.
                    Vector2 p7 = new Vector2((float)(p6.x + Math.Cos(angle)), (float)(p6.y + Math.Sin(angle)));
                    Vector2 p8 = VirtualCCHelper.GetIntersection(p6, p7, p0DownLine, p5DownLine);
                    // The edge line is shifted by the mullion width to give its other side. p14
                    // and p15 are where that shifted line meets the inner left edge and the inner
                    // bottom edge.
                    Vector2 p11 = VirtualCCHelper.GetLineDownPt(p7, p6, p6, _mullionWidthM);
                    Vector2 p13 = VirtualCCHelper.GetLineDownPt(p7, p6, p7, _mullionWidthM);
                    Vector2 p14 = VirtualCCHelper.GetIntersection(p11, p13, p0DownLine, p5DownLine);
                    Vector2 p15 = VirtualCCHelper.GetIntersection(p11, p13, p0UpLine, p1UpLine);

                    List<Vector3> ptList60 = new List<Vector3>();
                    ptList60.Add(p14);
                    ptList60.Add(p8);
                    ptList60.Add(p15);
                    ptList60.Add(p6);

                    // The bar's end points are the midpoints of its two short ends, one on the
                    // left frame edge and one on the bottom edge.
                    Bar dividedBarIn3 = new Bar(BarPosition.Any, 0.5f * (p14 + p8), 0.5f * (p15 + p6), ptList60, _mullionWidthM, BarAlign.Center);
                    divideBarList.Add(dividedBarIn3);

                    // Mirrors the left slanted mullion on the right side. The direction points
                    // toward (p1.x, p5.y), and the bar starts from pm2 and ends on the inner right
                    // edge.
                    float angle2 = VirtualCCHelper.ConvertDegreesToRadians(VirtualCCHelper.AngleBetween(new Vector2(1, 0), new Vector2(p1.x, p5.y) - 0.5f * (p0 + p1)));
                    Vector2 p12 = pm2;
                    Vector2 p10 = new Vector2((float)(p12.x + Math.Cos(angle2)), (float)(p12.y + Math.Sin(angle2)));
                    Vector2 p9 = VirtualCCHelper.GetIntersection(p12, p10, p1DownLine, p5UpLine);
                    Vector2 p16 = VirtualCCHelper.GetLineDownPt(p12, p10, p12, _mullionWidthM);
                    Vector2 p18 = VirtualCCHelper.GetLineDownPt(p12, p10, p10, _mullionWidthM);
                    Vector2 p19 = VirtualCCHelper.GetIntersection(p16, p18, p1DownLine, p5UpLine);
                    Vector2 p20 = VirtualCCHelper.GetIntersection(p16, p18, p0UpLine, p1UpLine);

                    List<Vector3> ptList61 = new List<Vector3>();
                    ptList61.Add(p20);
                    ptList61.Add(p12);
                    ptList61.Add(p19);
                    ptList61.Add(p9);

                    Bar dividedBarIn4 = new Bar(BarPosition.Any, 0.5f * (p20 + p12), 0.5f * (p19 +p9), ptList61, _mullionWidthM, BarAlign.Center);
                    divideBarList.Add(dividedBarIn4);



                    // Four panes are added, one on each side of the two slanted mullions. Each is
                    // a triangle or region bounded by the frame and mullion points found above.
                    List<Vector2> glassPtList00 = new List<Vector2>();
                    glassPtList00.Add(p2);
                    glassPtList00.Add(p14);
                    glassPtList00.Add(p15);

                    Glass glass0 = new Glass(p2, p14, glassPtList00);
                    divideGlassList.Add(glass0);


                    List<Vector2> glassPtList01 = new List<Vector2>();
                    glassPtList01.Add(p8);
                    glassPtList01.Add(pmDown);
                    glassPtList01.Add(pm1);

                    Glass glass1 = new Glass(p8, pmDown, glassPtList01);
                    divideGlassList.Add(glass1);

                    List<Vector2> glassPtList02 = new List<Vector2>();
                    glassPtList02.Add(p20);
                    glassPtList02.Add(p19);
                    glassPtList02.Add(p3);

                    Glass glass2 = new Glass(p2, p14, glassPtList02);
                    divideGlassList.Add(glass2);


                    List<Vector2> glassPtList03 = new List<Vector2>();
                    glassPtList03.Add(pm2);
                    glassPtList03.Add(pmUp);
                    glassPtList03.Add(p9);

                    Glass glass3 = new Glass(p8, pmDown, glassPtList03);
                    divideGlassList.Add(glass3);


                }
                else if (divideCount == 2)
                {
                    // Two panes are added, left and right of the vertical mullion, bounded by the
                    // inner corners and the mullion's sides.
                    List<Vector2> glassPtList05 = new List<Vector2>();
                    glassPtList05.Add(p2);
                    glassPtList05.Add(pmDown);
                    glassPtList05.Add(pm1);

                    Glass glass5 = new Glass(p2, pmDown, glassPtList05);
                    divideGlassList.Add(glass5);

                    List<Vector2> glassPtList06 = new List<Vector2>();
                    glassPtList06.Add(pmUp);
                    glassPtList06.Add(p3);
                    glassPtList06.Add(pm2);

                    Glass glass6 = new Glass(pmUp, p3, glassPtList06);
                    divideGlassList.Add(glass6);
                }



            }
            else
            {
                // A divideCount below 2 leaves one pane covering the whole inner triangle, the
                // same as CalFrame creates.
                List<Vector2> glassPtList0 = new List<Vector2>();
                glassPtList0.Add(p2);
                glassPtList0.Add(p4);
                glassPtList0.Add(p3);

                Glass glass = new Glass(p2, p4, glassPtList0);
                divideGlassList.Add(glass);
            }
        }


        /// <summary>
        /// Each label is touched only if it and its AttachObject exist, so calling this before
        /// CalFrame does nothing.
        /// </summary>
        public virtual void UpdateInfo()
        {
            if (hUpInfoLabel != null && hUpInfoLabel.AttachObject != null)
            {
                hUpInfoLabel.AttachObject.SetActive(hUpShow);
            }
            if (hUpW1InfoLabel != null && hUpW1InfoLabel.AttachObject != null)
            {
                hUpW1InfoLabel.AttachObject.SetActive(hDownShow);
            }
            if (vRightInfoLabel != null && vRightInfoLabel.AttachObject != null)
            {
                vRightInfoLabel.AttachObject.SetActive(vRightShow);
            }
        }


        /// <summary>
        /// Horizontal offset changes need no special handling and run the full rebuild.
        /// </summary>
        public virtual void ReCalHorizontalOffset()
        {
            ReCal();
        }

        #endregion 算法---------------------


        #region 检测----------
        /// <summary>
        /// Always returns false, so a touch point is never reported as inside this frame.
        /// </summary>
        public override bool CheckIn(Vector3 touchPt)
        {
            return false;
        }
        #endregion 检测----------


    }
}
