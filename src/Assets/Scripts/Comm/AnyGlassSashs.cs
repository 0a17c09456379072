/*
 * Lays out the glass panels of a sliding unit inside one four-cornered hole of a frame. Cal reads
 * the hole's corner points and takes their bounding box. It then picks a layout from the SashInfo
 * code string and appends one AnySashFixedLeaf per segment of a recognised code to SashLeafList.
 * ReCal repeats the bounding-box and layout arithmetic and moves the existing leaves with Update
 * by list index, then copies HGT and VGT onto every leaf and recalculates it. Cal must therefore
 * run before ReCal with the same SashInfo, because ReCal reads indexes 0 to 7 in the order Cal
 * added them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vectrosity;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃推拉扇封装
    /// </summary>
    public class AnyGlassSashs : GALSARENDrawBase
    {
        #region 内部成员
        /// <summary>
        /// 玻璃推拉扇保留辅助编码
        /// </summary>
        protected string holeIndexGuid = string.Empty;

        /// <summary>
        /// 扇片型材宽度，单位：m
        /// </summary>
        protected double leafWidthM = .05f;

        #endregion 内部成员

        #region 构造函数
        /// <summary>
        /// 构造一个玻璃推拉扇对象
        /// </summary>
        /// <param name="_holeIndexGuid">指定窗框幕墙的洞口索引</param>
        /// <param name="_frm">门窗框幕墙实例</param>
        /// <param name="_leafWidthM">扇片型材宽度</param>
        public AnyGlassSashs(string _holeIndexGuid,
            FrameBase _frm,
            double _leafWidthM)
        {
            // typeName comes from the runtime type, so an instance of a subclass reports the
            // subclass name rather than AnyGlassSashs.
            this.typeName = GetType().Name;
            // Sets the drawing category inherited from GALSARENDrawBase to SashLeaf for every
            // instance of this class.
            this.DrawQuationType = QuationType.SashLeaf;

            // The guid is not resolved here; it is only used later, in Cal and ReCal, to find the
            // matching entry in ownFrame.HoleInfoGroup.
            this.holeIndexGuid = _holeIndexGuid;
            this.ownFrame = _frm;
            // Replaces the .05 default. The same value serves as the profile width handed to each
            // leaf and as sealWidthM, the overlap between neighbouring panels, so one number
            // drives both.
            this.leafWidthM = _leafWidthM;

            // Each new instance starts with the three-segment code "00-11-220". Cal treats it as a
            // two-panel layout plus one extra leaf, so callers must set SashInfo before Cal to
            // choose another layout.
            sashInfo = "00-11-220";
            // The list starts empty and only Cal adds to it; ReCal indexes into it without adding,
            // so it depends entirely on the entries Cal created.
            sashLeafList = new List<AnySashFixedLeaf>();
        }
        #endregion

        #region 属性
        /// <summary> HGT </summary>
        public int HGT { get; set; } = 0;

        /// <summary> VGT </summary>
        public int VGT { get; set; } = 0;

        /// <summary>
        /// Backing field for BarJoinType, starting as Straight45 until a caller sets the property.
        /// </summary>
        private BarJoinType frameJoinType = BarJoinType.Straight45;

        /// <summary>
        /// 梃子拼角方式
        /// </summary>
        public BarJoinType BarJoinType { get => frameJoinType; set => frameJoinType = value; }

        /// <summary>
        /// Holds the leaves in creation order. ReCal's fixed indexes refer to that order, so
        /// inserting, removing or reordering entries between Cal and ReCal changes which rectangle
        /// each leaf receives.
        /// </summary>
        private List<AnySashFixedLeaf> sashLeafList;

        /// <summary>
        /// 玻璃推拉扇列表
        /// </summary>
        public List<AnySashFixedLeaf> SashLeafList { get => sashLeafList; set => sashLeafList = value; }
        /// <summary>
        /// A dash-separated code string that selects a layout by exact string match. Two-character
        /// segments are counted as panels, and every three-character segment adds one more leaf
        /// laid over an existing panel's rectangle.
        /// </summary>
        private string sashInfo;

        /// <summary>
        /// 玻璃推拉扇信息，例如：01-22-222，
        /// 最中间的推拉扇是静扇为0，左侧是表示左位为1,右位为2，右侧扇是表示右位为2,左位为1，
        /// </summary>
        public string SashInfo { get => sashInfo; set => sashInfo = value; }

        /// <summary>
        /// Area of the hole's bounding box in square metres, written by both Cal and ReCal; a box
        /// 2.0 m wide and 1.5 m high gives 3.0.
        /// </summary>
        private double area;
        /// <summary>
        /// 玻璃扇面积，单位m2
        /// </summary>
        public double Area { get => area; set => area = value; }
        #endregion

        #region 公开方法

        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            // List Find returns the first hole whose Guid equals holeIndexGuid, so if two holes
            // share a guid only the first one is laid out.
            var holeInfo = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);

            var barlist = holeInfo.BarList;
            // Only the x and y extents of these points are used below, so the order in which the
            // corners are listed does not affect the layout.
            var pts = holeInfo.PtList;
            var ptLen = pts.Count;

            //这里的玻璃推拉扇只适合于四角形
            if (ptLen != 4)
            {
                // A hole that does not have exactly four points leaves SashLeafList, Area and
                // centerPt as they were.
                return;
            }

            // The layout works on the axis-aligned bounding box of the four points, so a skewed
            // quadrilateral is treated as the rectangle that encloses it.
            var xmin = pts.Min(item => item.x);
            var xmax = pts.Max(item => item.x);

            var ymin = pts.Min(item => item.y);
            var ymax = pts.Max(item => item.y);

            // Area is written only after the four-point check has passed, so a rejected hole keeps
            // the previous value, e.g. corners (0,0) and (2.0,1.5) give 2.0 * 1.5 = 3.0.
            area = (xmax - xmin) * (ymax - ymin);

            // The helper receives the same box, code and profile width. Of its members, only
            // CenterPt is read back, and only the four-panel layouts use that centre.
            SashHelper sashHelper = new SashHelper(xmin, ymin, xmax, ymax);
            sashHelper.SashInfo = this.sashInfo;
            sashHelper.LeafWidthM = this.leafWidthM;

            //窗面中心点，计算推拉合页时需要用到
            this.centerPt = sashHelper.CenterPt;

            // The overlap between neighbouring panels is taken as one profile width. Changing
            // leafWidthM therefore moves every panel offset as well as changing the profile passed
            // to each leaf.
            var sealWidthM = this.leafWidthM;

            //玻璃推拉扇类型数量：（扇信息中"00，22"两个信息算作一个扇），00的数量除2即为玻璃推拉扇类型数量
            var sashCount = this.sashInfo.Split('-').ToList().Count(item => item.Length == 2);
            // Writes the panel count to the Unity console on every call to Cal.
            Debug.Log("GlassSashCount:" + sashCount);

            // sashCount counts only the two-character segments. For example, "00-11-220" splits
            // into 00, 11 and 220 and gives 2, while "01-10-21-31-40-51-621-724" gives 6. A count
            // of 1, 5 or more than 6, or a code string not listed in its branch, creates no leaves
            // at all.
            if (sashCount == 2)
            {
                // Two equal panels overlap by one seal width. With a width of 2.0 and a seal of
                // 0.05, sashWidthM = (2.0 + 0.05) * .5 = 1.025, so the left panel spans 0 to 1.025
                // and the right one 0.975 to 2.0.
                var sashWidthM = (xmax - xmin + sealWidthM) * .5f;
                // All five two-panel codes give the first two leaves identical rectangles. They
                // differ only in the per-leaf code passed in and in whether a third leaf is added.
                if (this.sashInfo == "00-11")
                {
                    // The left panel is anchored at xmin, with RigthPush and a positive last
                    // argument of sashWidthM - leafWidthM, e.g. 1.025 - 0.05 = 0.975.
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                  ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);

                    // Leaves are appended in creation order, and that order is the index ReCal
                    // later uses to update each one.
                    sashLeafList.Add(sash1);

                    // The right panel is anchored at xmax rather than computed from xmin. It is
                    // LeftPush and gets the same width-minus-profile value negated, e.g. -0.975.
                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                    this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);
                }
                else if (this.sashInfo == "01-10")
                {
                    // The rectangles, open ways and signed values are the same as for "00-11";
                    // only the per-leaf codes 01 and 10 differ.
                    var sash1 = new AnySashFixedLeaf(
              new Vector2d(xmin, ymin),
              new Vector2d(xmin + sashWidthM, ymax),
                ownFrame,
              leafWidthM,
              sashInfo,
              "01",
              LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
              new Vector2d(xmax - sashWidthM, ymin),
              new Vector2d(xmax, ymax),
                    this.ownFrame,
              leafWidthM,
              sashInfo,
              "10",
              LeafOpenWay.LeftPush,
              -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);
                }
                else if (this.sashInfo == "00-11-220")
                {
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                    this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    // The third segment, 220, gets its own leaf laid exactly over the left panel's
                    // rectangle, with the left panel's RigthPush and positive value.
                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "220",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);
                }
                else if (this.sashInfo == "00-11-221")
                {
                    // This code keeps the same two panels as "00-11"; only its extra leaf sits on
                    // the other side.
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    // The extra leaf 221 repeats the right panel's rectangle, LeftPush and
                    // negative value instead of the left panel's.
                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "221",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);
                }
                else if (this.sashInfo == "01-10-221")
                {
                    // This pairs the 01/10 panel codes with the same right-side extra leaf used by
                    // "00-11-221".
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "01",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "10",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    // Leaf 221 again takes the right panel's rectangle; ReCal keeps it there at
                    // index 2.
                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "221",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);
                }
            }
            else if (sashCount == 3)
            {
                //三扇玻璃推拉扇
                var sashWidthM = (xmax - xmin + sealWidthM * 2) * .33333f;
                // Three panels share two overlaps, so sashWidthM = (W + 2 * seal) * .33333,
                // roughly a third. With W = 3.0 and a seal of 0.05 that is about 1.0333, giving
                // spans 0 to 1.0333, 0.9833 to 2.0167 and 1.9667 to 3.0, each overlapping the next
                // by about 0.05.
                if (this.sashInfo == "00-11-20")
                {
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    // The middle panel starts one seal width before the left panel ends. It is
                    // created with LeafOpenWay.None and a positive value.
                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    // The right panel is anchored at xmax, so the shortfall of .33333 against an
                    // exact third shows up as a slightly smaller middle-to-right overlap rather
                    // than a gap at the frame edge.
                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "20",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);
                }
                else if (this.sashInfo == "00-11-20-320")
                {
                    // This code adds a fourth leaf, 320, after the three standard panels.
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "20",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);

                    // Leaf 320 repeats the left panel's rectangle, RigthPush and positive value.
                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "320",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash4);
                }
                else if (this.sashInfo == "00-11-20-320-422")
                {
                    // Same three panels and 320 leaf as the previous code, plus a fifth leaf 422.
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "20",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "320",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash4);

                    // Leaf 422 repeats the right panel's rectangle, LeftPush and negative value.
                    var sash5 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "422",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash5);
                }
            }
            else if (sashCount == 4)
            {
                //四扇玻璃推拉扇
                if (this.sashInfo == "00-11-21-30")
                {
                    // Four panels need only two overlaps, because the two inner panels meet edge
                    // to edge at the centre. With W = 4.0 and a seal of 0.05, sashWidthM = 4.1 *
                    // .25 = 1.025.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25;
                    var sash1 = new AnySashFixedLeaf(
                    new Vector2d(xmin, ymin),
                    new Vector2d(xmin + sashWidthM, ymax),
                          this.ownFrame,
                    leafWidthM,
                    sashInfo,
                    "00",
                    LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    // The inner panels are placed from centerPt.x, which Cal took from SashHelper
                    // earlier. With a centre at 2.0 they span 0.975 to 2.0 and 2.0 to 3.025, so
                    // the outer panels, 0 to 1.025 and 2.975 to 4.0, each overlap an inner one by
                    // 0.05.
                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(centerPt.x - sashWidthM, ymin),
                  new Vector2d(centerPt.x, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    // The right inner panel starts exactly on the centre line and opens RigthPush,
                    // mirroring the left inner panel's LeftPush.
                    var sash3 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x, ymin),
                      new Vector2d(centerPt.x + sashWidthM, ymax),
                            this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "21",
                      LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "30",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash4);
                }
                else if (this.sashInfo == "01-10-20-31")
                {
                    // This code uses the same four rectangles, open ways and signed values as
                    // "00-11-21-30"; only the per-leaf codes change.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25;
                    var sash1 = new AnySashFixedLeaf(
                      new Vector2d(xmin, ymin),
                      new Vector2d(xmin + sashWidthM, ymax),
                            this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "01",
                      LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(centerPt.x - sashWidthM, ymin),
                  new Vector2d(centerPt.x, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "10",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x, ymin),
                      new Vector2d(centerPt.x + sashWidthM, ymax),
                            this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "20",
                      LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "31",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash4);
                }
                else if (this.sashInfo == "00-11-21-30-420-523")
                {
                    // After the usual four panels, this code adds 420 over the left outer panel
                    // and 523 over the right outer panel.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25;
                    var sash1 = new AnySashFixedLeaf(
                new Vector2d(xmin, ymin),
                new Vector2d(xmin + sashWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "00",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(centerPt.x - sashWidthM, ymin),
                  new Vector2d(centerPt.x, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                new Vector2d(centerPt.x, ymin),
                new Vector2d(centerPt.x + sashWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "21",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "30",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash4);

                    // Leaf 420 copies the first panel's xmin-anchored rectangle and RigthPush.
                    var sash5 = new AnySashFixedLeaf(
                new Vector2d(xmin, ymin),
                new Vector2d(xmin + sashWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "420",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash5);

                    // Leaf 523 copies the xmax-anchored panel and its negative value.
                    var sash6 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "523",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash6);
                }
                else if (this.sashInfo == "00-11-21-30-421-522")
                {
                    // Here the two extra leaves, 421 and 522, repeat the inner panels' rectangles
                    // and are placed from centerPt like them.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25;
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "00",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(centerPt.x - sashWidthM, ymin),
                  new Vector2d(centerPt.x, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                new Vector2d(centerPt.x, ymin),
                new Vector2d(centerPt.x + sashWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "21",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "30",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash4);

                    // Leaf 421 sits on the left inner panel, LeftPush with a negative value.
                    var sash5 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x - sashWidthM, ymin),
                      new Vector2d(centerPt.x, ymax),
                      this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "421",
                      LeafOpenWay.LeftPush,
                      -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash5);

                    // Leaf 522 sits on the right inner panel, RigthPush with a positive value.
                    var sash6 = new AnySashFixedLeaf(
                new Vector2d(centerPt.x, ymin),
                new Vector2d(centerPt.x + sashWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "522",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash6);
                }
                else if (this.sashInfo == "01-10-20-31-421-522")
                {
                    // Same geometry and extra inner leaves as "00-11-21-30-421-522", with the
                    // 01/10/20/31 panel codes.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25;
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "01",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(centerPt.x - sashWidthM, ymin),
                  new Vector2d(centerPt.x, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "10",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x, ymin),
                      new Vector2d(centerPt.x + sashWidthM, ymax),
                            this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "20",
                      LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "31",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash4);

                    var sash5 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x - sashWidthM, ymin),
                      new Vector2d(centerPt.x, ymax),
                      this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "421",
                      LeafOpenWay.LeftPush,
                      -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash5);

                    var sash6 = new AnySashFixedLeaf(
                      new Vector2d(centerPt.x, ymin),
                      new Vector2d(centerPt.x + sashWidthM, ymax),
                            this.ownFrame,
                      leafWidthM,
                      sashInfo,
                      "522",
                      LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash6);
                }
            }
            else if (sashCount == 6)
            {
                //六扇玻璃推拉扇
                var sashWidthM = (xmax - xmin + sealWidthM * 4) / 6;

                // For this code, six panels overlap at four joins and meet at one, so sashWidthM =
                // (W + 4 * seal) / 6. With W = 6.0 and a seal of 0.05 that is about 1.0333, giving
                // spans 0 to 1.0333, 0.9833 to 2.0167, 1.9667 to 3.0, 3.0 to 4.0333, 3.9833 to
                // 5.0167 and 4.9667 to 6.0.
                if (this.sashInfo == "01-10-21-31-40-51-621-724")
                {
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "01",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    // Panel two steps back one seal width from panel one's end and is created with
                    // LeafOpenWay.None.
                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "10",
                  LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    // Panel three steps back two seal widths in total, keeping the 0.05 overlap
                    // with panel two.
                    var sash3 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 2 - sealWidthM * 2, ymin),
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM * 2, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "21",
                LeafOpenWay.LeftPush,
                -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);

                    // Panel four uses the same two-seal offset as panel three, so the two meet
                    // edge to edge at 3.0 instead of overlapping.
                    var sash4 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM * 3 - sealWidthM * 2, ymin),
                  new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "31",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash4);

                    // Panel five steps back a third seal width, restoring the 0.05 overlap with
                    // panel four.
                    var sash5 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 3, ymin),
                new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 3, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "40",
                LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash5);

                    var sash6 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "51",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash6);

                    // Leaf 621 repeats panel two's rectangle and LeafOpenWay.None.
                    var sash7 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "621",
                  LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash7);

                    // Leaf 724 repeats panel five's rectangle, also with LeafOpenWay.None.
                    var sash8 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 3, ymin),
                new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 3, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "724",
                LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash8);
                }
                else if (this.sashInfo == "01-11-20-30-41-51-622-723")
                {
                    // This code overwrites the branch width with (W + 2 * seal) / 6, because only
                    // two joins overlap. W = 6.0 gives about 1.0167, and the panels span 0 to
                    // 1.0167, 1.0167 to 2.0333, 1.9833 to 3.0, 3.0 to 4.0167, 3.9667 to 4.9833 and
                    // 4.9833 to 6.0.
                    sashWidthM = (xmax - xmin + sealWidthM * 2) / 6;
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "01",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    // Panel two starts exactly where panel one ends, with no seal offset, and is
                    // RigthPush like panel one.
                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    // Panel three steps back one seal width, giving the first of the two 0.05
                    // overlaps.
                    var sash3 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "20",
                LeafOpenWay.LeftPush,
                -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "30",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash4);

                    // This panel is LeftPush, so its last argument is negated like the other
                    // LeftPush panels.
                    var sash5 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymin),
                  new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 2, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "41",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash5);

                    // The last panel is anchored at xmax and meets panel five edge to edge at
                    // 4.9833 in the worked example.
                    var sash6 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "51",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash6);

                    // Leaf 622 repeats panel three's rectangle with LeafOpenWay.None and a
                    // negative last argument.
                    var sash7 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "622",
                LeafOpenWay.None,
                -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash7);

                    // Leaf 723 repeats panel four's rectangle with LeafOpenWay.None and a positive
                    // last argument.
                    var sash8 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "723",
                LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash8);
                }
                else if (this.sashInfo == "01-11-22-32-41-51-602-703")
                {
                    // This code uses the same width and rectangles as "01-11-20-30-41-51-622-723";
                    // it differs in panel codes 22 and 32 and in the extra leaves 602 and 703.
                    sashWidthM = (xmax - xmin + sealWidthM * 2) / 6;
                    var sash1 = new AnySashFixedLeaf(
                  new Vector2d(xmin, ymin),
                  new Vector2d(xmin + sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "01",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash1);

                    var sash2 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM, ymin),
                  new Vector2d(xmin + 2 * sashWidthM, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "11",
                  LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash2);

                    var sash3 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "22",
                LeafOpenWay.LeftPush,
                -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash3);

                    var sash4 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "32",
                LeafOpenWay.RigthPush, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash4);

                    var sash5 = new AnySashFixedLeaf(
                  new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymin),
                  new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 2, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "41",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash5);

                    var sash6 = new AnySashFixedLeaf(
                  new Vector2d(xmax - sashWidthM, ymin),
                  new Vector2d(xmax, ymax),
                        this.ownFrame,
                  leafWidthM,
                  sashInfo,
                  "51",
                  LeafOpenWay.LeftPush,
                  -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash6);

                    // Leaf 602 takes panel three's rectangle and leaf 703 takes panel four's, with
                    // the same signs as 622 and 723.
                    var sash7 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "602",
                LeafOpenWay.None,
                -(sashWidthM - leafWidthM));
                    sashLeafList.Add(sash7);

                    var sash8 = new AnySashFixedLeaf(
                new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax),
                      this.ownFrame,
                leafWidthM,
                sashInfo,
                "703",
                LeafOpenWay.None, sashWidthM - leafWidthM);
                    sashLeafList.Add(sash8);
                }
            }
        }

        /// <summary>
        /// 重新计算
        /// </summary>
        public override void ReCal()
        {
            // The hole is looked up again, so corner points changed since Cal are picked up. If
            // the hole is no longer four-cornered, the early return leaves every leaf where it
            // was.
            var holeInfo = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);

            var barlist = holeInfo.BarList;
            var pts = holeInfo.PtList;
            var ptLen = pts.Count;

            //这里的玻璃推拉扇只适合于四角形
            if (ptLen != 4)
            {
                return;
            }

            var xmin = pts.Min(item => item.x);
            var xmax = pts.Max(item => item.x);

            var ymin = pts.Min(item => item.y);
            var ymax = pts.Max(item => item.y);
            area = (xmax - xmin) * (ymax - ymin);
            // Unlike Cal, which takes the centre from SashHelper, ReCal computes it as the
            // bounding-box midpoint; corners (0,0) and (4.0,1.5) give (2.0,0.75). The four-panel
            // branches below place their inner panels from this value.
            centerPt = 0.5 * new Vector2d(xmin + xmax, ymin + ymax);

            if (this.AttachObject != null)
            {
                // Moves the attached Unity object, when there is one, to DrawCenterPt3; this
                // happens after centerPt has been refreshed.
                this.AttachObject.transform.position = DrawCenterPt3;
            }

            //玻璃推拉扇类型数量（扇信息中"00，22"两个信息算作一个扇），00的数量除2即为玻璃推拉扇类型数量
            var sashCount = this.sashInfo.Split('-').ToList().Count(item => item.Length == 2);

            // The seal is the same one-profile overlap that Cal used, so the recomputed rectangles
            // line up with the ones Cal created.
            var sealWidthM = this.leafWidthM;

            Debug.Log("GlassSashCount:" + sashCount);
            // Each branch below reads the fixed indexes that Cal filled for the same code. If
            // SashInfo is changed after Cal to a code with more leaves, the higher indexes fall
            // outside the list.
            if (sashCount == 2)
            {
                //两扇玻璃推拉扇
                var sashWidthM = (xmax - xmin + sealWidthM) * .5f;
                // Only the two corner points are passed to Update. The code, open way and signed
                // value each leaf received in Cal are not passed again.
                if (this.sashInfo == "00-11")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "01-10")
                {
                    // Same rectangles as "00-11", matching Cal, where the two codes share
                    // geometry.
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "00-11-220")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Index 2 is the extra 220 leaf, kept on the left panel's rectangle.
                    sashLeafList[2].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                }
                else if (this.sashInfo == "00-11-221")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Index 2 is the 221 leaf, kept on the right panel's rectangle.
                    sashLeafList[2].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "01-10-221")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Index 2 is the 221 leaf here too, following the right panel.
                    sashLeafList[2].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
            }
            else if (sashCount == 3)
            {
                //三扇玻璃推拉扇
                var sashWidthM = (xmax - xmin + sealWidthM * 2) * .33333f;

                // The width uses the same .33333 factor as Cal, so a box that has not changed
                // yields the same rectangles Cal created.
                if (this.sashInfo == "00-11-20")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    // The middle panel starts one profile width before the left panel ends, as
                    // Cal places it.
                    sashLeafList[1].Update(
                        new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax));
                    sashLeafList[2].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "00-11-20-320")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                                new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                                new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax));
                    sashLeafList[2].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Index 3, the 320 leaf, follows the left panel.
                    sashLeafList[3].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                }
                else if (this.sashInfo == "00-11-20-320-422")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax));
                    sashLeafList[2].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    sashLeafList[3].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    // Index 4, the 422 leaf, follows the right panel.
                    sashLeafList[4].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
            }
            else if (sashCount == 4)
            {
                //四扇玻璃推拉扇

                if (this.sashInfo == "00-11-21-30")
                {
                    // The inner panels are placed from the midpoint computed above, so they always
                    // meet on the bounding-box centre line.
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25f;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[2].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                    sashLeafList[3].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "01-10-20-31")
                {
                    // Same positions as "00-11-21-30".
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25f;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[2].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                    sashLeafList[3].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "00-11-21-30-420-523")
                {
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25f;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[2].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                    sashLeafList[3].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Indexes 4 and 5 follow the left and right outer panels, matching 420 and 523
                    // in Cal.
                    sashLeafList[4].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[5].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                }
                else if (this.sashInfo == "00-11-21-30-421-522")
                {
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25f;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[2].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                    sashLeafList[3].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Indexes 4 and 5 follow the two inner panels, matching 421 and 522 in Cal.
                    sashLeafList[4].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[5].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                }
                else if (this.sashInfo == "01-10-20-31-421-522")
                {
                    var sashWidthM = (xmax - xmin + sealWidthM * 2) * .25f;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[2].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                    sashLeafList[3].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // As in the previous code, the last two leaves track the inner panels on
                    // either side of the centre.
                    sashLeafList[4].Update(
                        new Vector2d(centerPt.x - sashWidthM, ymin),
                        new Vector2d(centerPt.x, ymax));
                    sashLeafList[5].Update(new Vector2d(centerPt.x, ymin), new Vector2d(centerPt.x + sashWidthM, ymax));
                }
            }
            else if (sashCount == 6)
            {
                //六扇玻璃推拉扇
                var sashWidthM = (xmax - xmin + sealWidthM * 4) / 6;

                // Same six-panel positions as Cal for this code, with the four-seal width; indexes
                // 6 and 7 repeat panels two and five.
                if (this.sashInfo == "01-10-21-31-40-51-621-724")
                {
                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax));
                    sashLeafList[2].Update(
                        new Vector2d(xmin + sashWidthM * 2 - sealWidthM * 2, ymin),
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM * 2, ymax));
                    sashLeafList[3].Update(
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM * 2, ymin),
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymax));
                    sashLeafList[4].Update(
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 3, ymin),
                        new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 3, ymax));
                    sashLeafList[5].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    sashLeafList[6].Update(
                        new Vector2d(xmin + sashWidthM - sealWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM - sealWidthM, ymax));
                    sashLeafList[7].Update(
        new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 3, ymin),
        new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 3, ymax));
                }
                else if (this.sashInfo == "01-11-20-30-41-51-622-723")
                {
                    // As in Cal, this code switches to the two-overlap width (W + 2 * seal) / 6
                    // before any panel is placed.
                    sashWidthM = (xmax - xmin + sealWidthM * 2) / 6;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(xmin + sashWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM, ymax));
                    sashLeafList[2].Update(
                        new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax));
                    sashLeafList[3].Update(
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax));
                    sashLeafList[4].Update(
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymin),
                        new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 2, ymax));
                    sashLeafList[5].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Indexes 6 and 7 follow panels three and four, matching 622 and 723.
                    sashLeafList[6].Update(
                        new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax));
                    sashLeafList[7].Update(
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax));
                }
                else if (this.sashInfo == "01-11-22-32-41-51-602-703")
                {
                    // Same width and positions as the previous six-panel code.
                    sashWidthM = (xmax - xmin + sealWidthM * 2) / 6;

                    sashLeafList[0].Update(new Vector2d(xmin, ymin), new Vector2d(xmin + sashWidthM, ymax));
                    sashLeafList[1].Update(
                        new Vector2d(xmin + sashWidthM, ymin),
                        new Vector2d(xmin + 2 * sashWidthM, ymax));
                    sashLeafList[2].Update(
                        new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax));
                    sashLeafList[3].Update(
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax));
                    sashLeafList[4].Update(
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM * 2, ymin),
                        new Vector2d(xmin + sashWidthM * 5 - sealWidthM * 2, ymax));
                    sashLeafList[5].Update(new Vector2d(xmax - sashWidthM, ymin), new Vector2d(xmax, ymax));
                    // Indexes 6 and 7 track panels three and four, matching 602 and 703.
                    sashLeafList[6].Update(
                        new Vector2d(xmin + sashWidthM * 2 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymax));
                    sashLeafList[7].Update(
                        new Vector2d(xmin + sashWidthM * 3 - sealWidthM, ymin),
                        new Vector2d(xmin + sashWidthM * 4 - sealWidthM, ymax));
                }
            }

            // This loop runs for every leaf even when no layout branch matched, in which case the
            // leaves are recalculated at their old positions. HGT and VGT are copied onto each
            // leaf before its own ReCal; Cal does not copy them.
            sashLeafList.ForEach(item =>
            {
                item.HGT = this.HGT;
                item.VGT = this.VGT;
                item.ReCal();
            });
        }
        #endregion
    }
}
