/*
 * Builds an arched glass panel and, on a first arc, the straight mullion bars that divide it. Cal
 * fans two or three AnyMullionBar pieces out from the top of minBar to points on a circle one bar
 * width inside maxBar's outer radius, then meshes the glass. The glass outline is the path point
 * groups flattened in order, while the region point list only supplies the mesh center. In 3D show
 * mode the glass becomes two opposite faces set twice halfZLength apart. MinBar, MaxBar and
 * PartCount must be set before Cal on a first arc; ReCal reruns Cal, then each stored bar's ReCal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Draw object for one arc; centerPt, vertices, normals, uvs, triangles and ownFrame belong to
    /// GALSARENDrawBase and are filled here by CalGlass.
    /// </summary>
    public class AnyArc : GALSARENDrawBase
    {
        /// <summary>
        /// Z坐标偏移
        /// </summary>
        double zPos = 0.0001;
        /// <summary>
        /// m，玻璃厚度为4cm
        /// </summary>
        double halfZLength = 0.02;
        /// <summary>
        /// 是否二次弧
        /// </summary>
        bool isSecondArc = false;

        /// <summary>
        /// 用户设置的分割路数
        /// </summary>
        int partCount = 0;

        /// <summary>
        /// 梃子条：最小梃子条
        /// </summary>
        BarBase minBar = null;

        /// <summary>
        /// 梃子条：最大梃子条
        /// </summary>
        BarBase maxBar = null;

        /// <summary>
        /// 梃子条宽
        /// </summary>
        double barWidth = 0.0;

        /// <summary>
        /// 构成弧形的N个任意梃子条
        /// </summary>
        List<AnyMullionBar> anyMullionBarList = null;

        /// <summary>
        /// 梃子条：最大梃子条存储
        /// </summary>
        protected List<BarBase> barList = null;


        /// <summary>
        /// 绘制区域点列表
        /// </summary>
        protected List<Vector2d> ptList = null;

        /// <summary>
        /// 路径上的点信息
        /// </summary>
        protected List<List<Vector2d>> ptPathListGroup = null;

        /// <summary>
        /// 当前路径上的点信息
        /// </summary>
        protected List<Vector2d> ptTotalPathList = null;

        /// <summary>
        /// The caller's lists are kept by reference, not copied, so later edits to the path groups
        /// are picked up when CalGlass flattens them again.
        /// </summary>
        public AnyArc(
            List<BarBase> _barGroup,
            List<Vector2d> _ptGroup,
            List<List<Vector2d>> _ptPathGroup,
            double _mullionWidthM,
            FrameBase _frm)
        {
            // Width given to every mullion bar that Cal builds; each bar's outer edge is its 0–1
            // line moved sideways by this amount.
            this.barWidth = _mullionWidthM;
            ownFrame = _frm;
            anyMullionBarList = new List<AnyMullionBar>();
            barList = _barGroup;
            ptList = _ptGroup;
            ptPathListGroup = _ptPathGroup;
            ptTotalPathList = new List<Vector2d>();
            // Flattens the groups in order, group after group, into one outline loop; for example
            // [[a,b],[c]] gives [a,b,c]. CalGlass repeats this step before meshing.
            ptPathListGroup.ForEach(item =>
            {
                item.ForEach(x =>
                {
                    ptTotalPathList.Add(x);
                });
            });
        }



        /// <summary>
        /// 是否第二道弧
        /// </summary>
        public bool IsSecondArc
        {
            get
            {
                return isSecondArc;
            }

            set
            {
                isSecondArc = value;
            }
        }

        /// <summary>
        /// 用户设置的分割路数
        /// </summary>
        public int PartCount
        {
            get
            {
                return partCount;
            }

            set
            {
                partCount = value;
            }
        }

        /// <summary>
        /// 梃子条：三元组构成一组，例如，最小梃子条，最大梃子条和路径任意点P
        /// </summary>
        public BarBase MinBar
        {
            get
            {
                return minBar;
            }

            set
            {
                minBar = value;
            }
        }

        /// <summary>
        /// 梃子条：三元组构成一组，例如，最小梃子条，最大梃子条和路径任意点P
        /// </summary>
        public BarBase MaxBar
        {
            get
            {
                return maxBar;
            }

            set
            {
                maxBar = value;
            }
        }

        /// <summary>
        /// 构成弧形的N个任意梃子条
        /// </summary>
        public List<AnyMullionBar> AnyMullionBarList
        {
            get
            {
                return anyMullionBarList;
            }

            set
            {
                anyMullionBarList = value;
            }
        }

        /// <summary>
        /// 先取屏幕左下角相对于Unity坐标系统中心点的偏移(m，m），再取窗框枢轴线交点的顶点相对于Unity坐标系统中心点的偏移（unity坐标）
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // centerPt is only set in CalGlass, so this reflects the last Cal; zPos offsets
                // the glass in depth.
                return new Vector3d(centerPt.x, centerPt.y, zPos);
            }
        }


        /// <summary>
        /// 绘制弧形窗
        /// </summary>
        public override void Cal()
        {
            // A second arc keeps whatever bars AnyMullionBarList already holds and only rebuilds
            // the glass; minBar and maxBar are read only on this branch.
            if (isSecondArc == false)
            {
                anyMullionBarList.Clear();
                Vector2d minBarCenter = 0.5 * (minBar.P1M + minBar.P2M);//不论水平垂直，中轴线P1和P2的中心都在组成此弧形的圆心角的角平分线上，例如P1是上侧，P2是下侧
                // Moved up by half of minBar's width from the midpoint of its centre line; every
                // bar built below starts at this height.
                Vector2d minMullionBarPt = minBarCenter + new Vector2d(0, minBar.BarWidthM * 0.5);//构成弧形的中轴线上某点，与最大弧中轴线垂足
                Vector2d arcCenter = maxBar.ArcCenterPtWorld;
                // This radius runs along maxBar's centre line, where the division points are
                // taken; the inner radius is maxBar's inner edge, where each mullion ends. For
                // example OutRadiusM 1.2 and BarWidthM 0.06 give 1.17 and 1.14.
                double minMullionOuterRadius = maxBar.OutRadiusM - maxBar.BarWidthM * 0.5;
                double minMullionInnerRadius = maxBar.OutRadiusM - maxBar.BarWidthM;
                // Returns partCount - 1 points strictly between maxBar.P1M and maxBar.P2M, so 3
                // parts give indices 0 and 1 and 4 parts give 0 to 2; only 3 and 4 build bars, and
                // any other value leaves the list empty.
                List<Vector2d> partPtList = GetArcPartPt(arcCenter, minMullionOuterRadius, maxBar.P1M, maxBar.P2M, partCount);
                //用户设置的任意梃子条个数
                if (partCount == 3)
                {
                    //创建第一个任意梃子条

                    //枢轴线上的垂足1
                    Vector2d point0 = minMullionBarPt;

                    //枢轴线的2号点
                    Vector2d point1 = partPtList[0];
                    // Ends of the bar's outer edge: the line from minMullionBarPt to the first
                    // division point, moved by barWidth to one side and taken through each end.
                    UnityEngine.Vector2 lineUpPt0 = VirtualCCHelper.GetLineUpPt((UnityEngine.Vector2)minMullionBarPt, (UnityEngine.Vector2)partPtList[0], (UnityEngine.Vector2)minMullionBarPt, (float)barWidth);
                    UnityEngine.Vector2 lineUpPt1 = VirtualCCHelper.GetLineUpPt((UnityEngine.Vector2)minMullionBarPt, (UnityEngine.Vector2)partPtList[0], (UnityEngine.Vector2)partPtList[0], (float)barWidth);
                    //第二个点1相对于点0的宽条的中线
                    Vector2d point3 = (Vector2d)VirtualCCHelper.GetIntersection(lineUpPt0, lineUpPt1,
                        new UnityEngine.Vector2(-100, (float)point0.y), new UnityEngine.Vector2(100, (float)point0.y));

                    // The helper writes the line's two crossings with the inner circle into these
                    // refs; it is passed the squared radius, not the radius.
                    UnityEngine.Vector2 ptIironBarW0 = Vector2.zero;
                    UnityEngine.Vector2 ptIironBarW1 = Vector2.zero;

                    //2号点的轮廓Sash线直线y=ax+b与半径为r的圆的两个交点，dcjs为交点个数
                    VirtualCCHelper.StraightLineInterCircle(lineUpPt0, lineUpPt1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarW0, ref ptIironBarW1);
                    //第三个点2是直线线0-1与1号点最终确定的Iiron线（窗玻璃）的交点，这个点距离1号点的距离要比其它一个点距离1号点近，所以控制筛选
                    Vector2 point2 = Vector2d.Distance(partPtList[0], (Vector2d)ptIironBarW0) < Vector2d.Distance(partPtList[0], (Vector2d)ptIironBarW1) ? ptIironBarW0 : ptIironBarW1;

                    // Second crossing pass, this time for the 0–1 centre line itself.
                    UnityEngine.Vector2 ptIironBarW00 = Vector2.zero;
                    UnityEngine.Vector2 ptIironBarW01 = Vector2.zero;

                    //第四个点3是1号点的轮廓sash线直线线0-1与其半径为r的圆的两个交点中最合理的一个，0号点和1号点相连的直线
                    VirtualCCHelper.StraightLineInterCircle((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarW00, ref ptIironBarW01);

                    // point1 moves from the division point on maxBar's centre line down to where
                    // the 0–1 line meets the inner circle; a line cuts a circle at two opposite
                    // points, and the nearer one is the one on this arc.
                    point1 = (Vector2d)(Vector2d.Distance(point1, (Vector2d)ptIironBarW00) < Vector2d.Distance(point1, (Vector2d)ptIironBarW01) ? ptIironBarW00 : ptIironBarW01);
                    // Corners in outline order: base on the 0–1 line, base on the offset edge,
                    // offset edge on the circle, 0–1 line on the circle.
                    AnyMullionBarPara ctr = new AnyMullionBarPara(ownFrame, minBar, maxBar)
                    {
                        Pt0 = point0,
                        Pt1 = point3,
                        Pt2 = (Vector2d)point2,
                        Pt3 = point1
                    };

                    // Each bar computes its own geometry here; ReCal later runs its ReCal again.
                    AnyMullionBar lb = new AnyMullionBar(ctr);
                    lb.Cal();


                    //第二个条对应的三个点
                    //第一个点0是任意梃子条对应枢轴线minMullionBarPt
                    point0 = new Vector2d(minMullionBarPt.x, minMullionBarPt.y);
                    //第二个点
                    point1 = partPtList[1];                    
                    // The second bar widens through GetLineDownPt, to the opposite side of its 0–1
                    // line from the first bar; both bars share the base point minMullionBarPt.
                    lineUpPt0 = VirtualCCHelper.GetLineDownPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point0, (float)barWidth);
                    lineUpPt1 = VirtualCCHelper.GetLineDownPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point1, (float)barWidth);
                    // Base corner where the offset edge reaches the height of point0, found
                    // against a horizontal through point0 spanning x from -100 to 100.
                    point3 = (Vector2d)VirtualCCHelper.GetIntersection(lineUpPt0, lineUpPt1,
                        new UnityEngine.Vector2(-100, (float)point0.y), new UnityEngine.Vector2(100, (float)point0.y));

                    UnityEngine.Vector2 ptIironBarWMR0 = Vector2.zero;
                    UnityEngine.Vector2 ptIironBarWMR1 = Vector2.zero;

                    //2号点的轮廓Sash线直线y=ax+b与半径为r的圆的两个交点，dcjs为交点个数
                    VirtualCCHelper.StraightLineInterCircle(lineUpPt0, lineUpPt1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarWMR0, ref ptIironBarWMR1);
                    //第三个点2是直线线0-1与1号点最终确定的Iiron线（窗玻璃）的交点，这个点距离1号点的距离要比其它一个点距离1号点近，所以控制筛选
                    Vector2 point22 = Vector2d.Distance(point1, (Vector2d)ptIironBarWMR0) < Vector2d.Distance(point1, (Vector2d)ptIironBarWMR1) ? ptIironBarWMR0 : ptIironBarWMR1;

                    // Reset before reuse, since the helper writes its results through these refs.
                    ptIironBarW00 = Vector2.zero;
                    ptIironBarW01 = Vector2.zero;

                    //第四个点3是1号点的轮廓sash线直线线0-1与其半径为r的圆的两个交点中最合理的一个，0号点和1号点相连的直线
                    VirtualCCHelper.StraightLineInterCircle((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarW00, ref ptIironBarW01);

                    // As for the first bar, point1 ends on the inner circle at the crossing nearer
                    // the division point.
                    point1 = (Vector2d)(Vector2d.Distance(point1, (Vector2d)ptIironBarW00) < Vector2d.Distance(point1, (Vector2d)ptIironBarW01) ? ptIironBarW00 : ptIironBarW01);

                    // Corners start from the offset base point, the reverse of the first bar,
                    // because the offset edge now lies on the other side of the 0–1 line.
                    AnyMullionBarPara ctr2 = new AnyMullionBarPara(ownFrame, minBar, maxBar)
                    {
                        Pt0 = point3,
                        Pt1 = point0,
                        Pt2 = point1,
                        Pt3 = (Vector2d)point22
                    };

                    AnyMullionBar lb2 = new AnyMullionBar(ctr2);
                    lb2.Cal();


                    // The list is cleared at the start of Cal, so each run holds only its own bars.
                    anyMullionBarList.Add(lb);
                    anyMullionBarList.Add(lb2);
                }//用户设置的任意梃子条个数
                else if (partCount == 4)
                {
                    //创建第一个任意梃子条，对应三个点
                    Vector2d point0 = minMullionBarPt + new Vector2d(-0.5 * barWidth, 0);
                    // The first bar's base is moved half a bar width left of minMullionBarPt,
                    // leaving room for the vertical middle bar; it aims at the first division
                    // point.
                    Vector2d point1 = partPtList[0];

                    UnityEngine.Vector2 lineUpPt0 = VirtualCCHelper.GetLineUpPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point0, (float)barWidth);//除了在上一个条中在以0-1为中线的垂线上选取了一点d1，然后在d1不是相对于1号点偏移过来的一个点d0，相对于d1偏移过一个梃子条宽
                    UnityEngine.Vector2 lineUpPt1 = VirtualCCHelper.GetLineUpPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point1, (float)barWidth);//然后创建第二条相对于0-1偏移过梃子条宽的直线0-1
                    // Base corner on the offset edge, at the height of point0.
                    Vector2d point3 = (Vector2d)VirtualCCHelper.GetIntersection(lineUpPt0, lineUpPt1,
                        new UnityEngine.Vector2(-100, (float)point0.y), new UnityEngine.Vector2(100, (float)point0.y));

                    // Crossings of the offset edge with the inner circle; the one nearer point1
                    // becomes the upper offset corner.
                    UnityEngine.Vector2 ptIironBarWLT0 = Vector2.zero;
                    UnityEngine.Vector2 ptIironBarWLT1 = Vector2.zero;

                    //用新创建的线0-1和半径为r的轮廓minMullionInnerRadius圆相交，返回一个相交点，这个线之所以半径为r的圆相交，是因为此线往两侧做梃子条，如果不和半径为r的圆相交，其它弧无法产生
                    VirtualCCHelper.StraightLineInterCircle(lineUpPt0, lineUpPt1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarWLT0, ref ptIironBarWLT1);
                    //交点1及交点2为相交于圆的两个Iiron线0-1上的两个垂足，挑选合理的一个Iiron线，此线为使用者设置的任意梃子条上侧的Iiron线
                    Vector2 point2 = Vector2d.Distance(point1, (Vector2d)ptIironBarWLT0) < Vector2d.Distance(point1, (Vector2d)ptIironBarWLT1) ? ptIironBarWLT0 : ptIironBarWLT1;

                    UnityEngine.Vector2 ptIironBarW0 = Vector2.zero;//0号点和1号点中Iiron线Ｉ０
                    UnityEngine.Vector2 ptIironBarW1 = Vector2.zero;//0号点和1号点中Iiron线Ｉ１

                    //Iiron线0-1与轮廓圆产生的垂足即圆的切线，两交点中，其中一个为垂足，但是另一个为和将0-1这个Iiron线的两侧梃子条Iiron线的交点和０－１Ｉｉｒｏｎ线的连线
                    VirtualCCHelper.StraightLineInterCircle((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarW0, ref ptIironBarW1
                                );
                    point1 = (Vector2d)(Vector2d.Distance(point1, (Vector2d)ptIironBarW0) < Vector2d.Distance(point1, (Vector2d)ptIironBarW1) ? ptIironBarW0 : ptIironBarW1);

                    // Same corner order as the first bar of the three-part case.
                    AnyMullionBarPara mb0 = new AnyMullionBarPara(ownFrame, minBar, maxBar)
                    {
                        Pt0 = point0,
                        Pt1 = point3,
                        Pt2 = (Vector2d)point2,
                        Pt3 = point1
                    };

                    AnyMullionBar lb = new AnyMullionBar(mb0);
                    lb.Cal();

                    //创建第二个任意梃子条，对应三个点
                    point0 = minMullionBarPt + new Vector2d(0.5 * barWidth, 0);
                    // The second bar starts half a bar width right of minMullionBarPt and aims at
                    // the last division point, index 2, mirroring the first bar.
                    point1 = partPtList[2];

                    lineUpPt0 = VirtualCCHelper.GetLineDownPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point0, (float)barWidth);//除了在上一个条中在以0-1为中线的垂线上选取了一点d1，然后在d1不是相对于1号点偏移过来的一个点d0，相对于d1偏移过一个梃子条宽
                    lineUpPt1 = VirtualCCHelper.GetLineDownPt((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1, (UnityEngine.Vector2)point1, (float)barWidth);//然后创建第二条相对于0-1偏移过梃子条宽的直线0-1
                    point3 = (Vector2d)VirtualCCHelper.GetIntersection(lineUpPt0, lineUpPt1,
                        new UnityEngine.Vector2(-100, (float)point0.y), new UnityEngine.Vector2(100, (float)point0.y));

                    // Circle crossings for the second bar's offset edge, on the GetLineDownPt side
                    // of its 0–1 line.
                    UnityEngine.Vector2 ptIironBarWRB0 = Vector2.zero;
                    UnityEngine.Vector2 ptIironBarWRB1 = Vector2.zero;

                    //用新创建的线0-1和半径为r的轮廓minMullionInnerRadius圆相交，返回一个相交点，这个线之所以半径为r的圆相交，是因为此线往两侧做梃子条，如果不和半径为r的圆相交，其它弧无法产生
                    VirtualCCHelper.StraightLineInterCircle(lineUpPt0, lineUpPt1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarWRB0, ref ptIironBarWRB1);
                    //交点1及交点2为相交于圆的两个Iiron线0-1上的两个垂足，挑选合理的一个Iiron线，此线为使用者设置的任意梃子条上侧的Iiron线
                    point2 = Vector2d.Distance(point1, (Vector2d)ptIironBarWRB0) < Vector2d.Distance(point1, (Vector2d)ptIironBarWRB1) ? ptIironBarWRB0 : ptIironBarWRB1;

                    ptIironBarW0 = Vector2.zero;//0号点和1号点中Iiron线Ｉ０
                    ptIironBarW1 = Vector2.zero;//0号点和1号点中Iiron线Ｉ１

                    //Iiron线0-1与轮廓圆产生的垂足即圆的切线，两交点中，其中一个为垂足，但是另一个为和将0-1这个Iiron线的两侧梃子条Iiron线的交点和０－１Ｉｉｒｏｎ线的连线
                    VirtualCCHelper.StraightLineInterCircle((UnityEngine.Vector2)point0, (UnityEngine.Vector2)point1,
                                (UnityEngine.Vector2)arcCenter,
                                minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarW0, ref ptIironBarW1
                                );

                    point1 = (Vector2d)(Vector2d.Distance(point1, (Vector2d)ptIironBarW0) < Vector2d.Distance(point1, (Vector2d)ptIironBarW1) ? ptIironBarW0 : ptIironBarW1);


                    // Corner order mirrors the first bar, as in the three-part case.
                    AnyMullionBarPara mainPara = new AnyMullionBarPara(ownFrame, minBar, maxBar)
                    {
                        Pt0 = point3,
                        Pt1 = point0,
                        Pt2 = point1,
                        Pt3 = (Vector2d)point2
                    };

                    AnyMullionBar lb2 = new AnyMullionBar(mainPara);
                    lb2.Cal();

                    // The second bar's end on the inner circle; used below to choose which
                    // crossing of each vertical line lies on the arc.
                    Vector2d arcPartPt = point1;

                    //创建第三个任意梃子条，对应三个点
                    //枢轴线上的2号点，由此点往两侧延长每路梃子条的宽度，得到两个端点，分别减去梃子条的一半宽度，得到的两个点，这两个点就是第三个梃子条的中轴线的两个端点
                    //第一个梃子条中轴线(0,1,2,3)第一个点往左边显示减去梃子条的一半宽度
                    point0 = minMullionBarPt + new Vector2d(0.5 * barWidth, 0);
                    // The middle bar is vertical and exactly barWidth wide, spanning the space
                    // between the two slanted bars' base points: point0 is its right base and
                    // point1 its left.
                    point1 = minMullionBarPt + new Vector2d(-0.5 * barWidth, 0);


                    //定义第一个信中轴线
                    UnityEngine.Vector2 ptIironBarWM0 = Vector2.zero;
                    // Each vertical line is given by two points at y = -100 and 100 and crossed
                    // with the inner circle; the crossing nearer arcPartPt is the one on the arc,
                    // not on the far side of the circle.
                    UnityEngine.Vector2 ptIironBarWM1 = Vector2.zero;

                    //创建第三个梃子条0中轴线的基础上。通过该直线与指定圆相交的交点，
                    VirtualCCHelper.StraightLineInterCircle(new UnityEngine.Vector2((float)point1.x, (float)-100), new UnityEngine.Vector2((float)point1.x, (float)100),
                                (UnityEngine.Vector2)arcCenter,
                                (float)minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarWM0, ref ptIironBarWM1);
                    //点2比较合理的点的选择
                    point2 = Vector2d.Distance(arcPartPt, (Vector2d)ptIironBarWM0) < Vector2d.Distance(arcPartPt, (Vector2d)ptIironBarWM1) ? ptIironBarWM0 : ptIironBarWM1;

                    //定义第二个信中轴线
                    ptIironBarWM0 = Vector2.zero;
                    // Reset before the right-hand vertical line is crossed with the circle.
                    ptIironBarWM1 = Vector2.zero;

                    //创建第三个梃子条1中轴线的基础上。通过该直线与指定圆相交的交点
                    VirtualCCHelper.StraightLineInterCircle(new UnityEngine.Vector2((float)point0.x, (float)-100), new UnityEngine.Vector2((float)point0.x, (float)100),
                                (UnityEngine.Vector2)arcCenter,
                                (float)minMullionInnerRadius * minMullionInnerRadius, ref ptIironBarWM0, ref ptIironBarWM1);
                    //点3比较合理的点的选择
                    point3 = (Vector2d)(Vector2d.Distance(arcPartPt, (Vector2d)ptIironBarWM0) < Vector2d.Distance(arcPartPt, (Vector2d)ptIironBarWM1) ? ptIironBarWM0 : ptIironBarWM1);


                    // Corners: right base, left base, left top, right top.
                    AnyMullionBarPara mbpr = new AnyMullionBarPara(ownFrame, minBar, maxBar)
                    {
                        Pt0 = point0,
                        Pt1 = point1,
                        Pt2 = (Vector2d)point2,
                        Pt3 = point3
                    };

                    AnyMullionBar lb3 = new AnyMullionBar(mbpr);
                    lb3.Cal();

                    // All three bars are added only after each has been computed, in creation
                    // order.
                    anyMullionBarList.Add(lb);
                    anyMullionBarList.Add(lb2);
                    anyMullionBarList.Add(lb3);
                }//用户设置的任意梃子条个数


            }// isSecondArc == false
            //完成每个弧面路径（两段或两段以上的）类似3d mesh的绘制
            CalGlass();
        }


        /// <summary>
        /// 计算弧形窗的玻璃路径
        /// </summary>
        private void CalGlass()
        {
            // Flattened again so that edits to the path groups since construction or the last Cal
            // are picked up.
            ptTotalPathList.Clear();
            ptPathListGroup.ForEach(item =>
            {
                item.ForEach(x =>
                {
                    ptTotalPathList.Add(x);
                });
            });
            // This local hides the ptList field: vertices come from the flattened path, while the
            // center below comes from the field's region points.
            List<Vector2d> ptList = ptTotalPathList;
            centerPt = VirtualSunHouseHelper.GetHoleCenter(this.ptList);
            List<Vector3d> vertices3 = VirtualSunHouseHelper.TransVectorList2To3(ptList, centerPt);

            vertices = vertices3.ToArray();
            normals = new Vector3d[vertices3.Count];//起始点设置为深度方向 定义三角形的时候用的三角法则要求是平面对象 假如正面朝前方，以左下角为起始点
            // The glass is flat, so every vertex gets the same normal, (0,0,-1).
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = new Vector3d(0, 0, -1);
            }
            uvs = new Vector2d[vertices3.Count];
            List<Vector3d> vertices3List = vertices.ToList<Vector3d>();
            List<int> indexList = new List<int>();
            List<Vector2d> uvsList = new List<Vector2d>();
            // Indices follow the outline order, and each texture coordinate equals the vertex's x
            // and y.
            for (int i = 0; i < vertices.Length; i++)
            {
                indexList.Add(i);
                uvsList.Add(new Vector2d(vertices[i].x, vertices[i].y));
            }
            uvs = uvsList.ToArray();
            // Triangulates the outline as one polygon over indices 0 to n-1 in path order.
            triangles = CCMathHelper.WidelyTriangleIndex(vertices3List, indexList).ToArray();
            //绘制立体玻璃
            if (VirtualSunHouseHelper.GALSARENShowMode == Assets.Scripts.ShowMode.ThreeDMode)
            {
                // 3D mode swaps the single face for two: a front copy at zPos - halfZLength and a
                // back copy at zPos + halfZLength, 4 cm apart; for example zPos 0.0001 gives z
                // -0.0199 and 0.0201.
                Vector3d[] vertices31 = (Vector3d[])vertices.Clone();
                int[] triangles1 = (int[])triangles.Clone();

                Vector3d[] vertices31Normals = new Vector3d[vertices31.Length];


                Vector2d[] vertices31UVs = new Vector2d[vertices31.Length];
                // The front face keeps the 2D triangles and their winding, with normals pointing
                // to -z.
                for (int i = 0; i < vertices31.Length; i++)
                {
                    vertices31UVs[i] = new Vector2d(vertices31[i].x, vertices31[i].y);


                    var temp = vertices31[i];
                    vertices31Normals[i] = Vector3d.back;
                    vertices31[i] = new Vector3d(temp.x, temp.y, zPos - halfZLength);
                }
                //====================分割线===================================
                List<Vector3d> vertices32 = vertices.ToList<Vector3d>();
                // The back face is triangulated from the reversed outline, which turns its winding
                // against the front face's.
                vertices32.Reverse();
                Vector3d[] vertices33 = vertices32.ToArray();
                List<int> indexList1 = new List<int>();

                for (int i = 0; i < vertices33.Length; i++)
                {
                    indexList1.Add(i);
                }
                uvs = uvsList.ToArray();
                var tempTriangles = CCMathHelper.WidelyTriangleIndex(vertices33.ToList<Vector3d>(), indexList1).ToArray();

                // Back vertices are appended after the front ones, so the back triangle indices
                // shift by the front count; for example 5 outline points give front indices 0–4
                // and back indices 5–9.
                int vlb = vertices31.Length;
                for (int i = 0; i < tempTriangles.Length; i++)
                {
                    tempTriangles[i] += vlb;
                }
                //重新计算法线
                Vector3d[] vertices33Normals = new Vector3d[vertices33.Length];
                Vector2d[] vertices33UVs = new Vector2d[vertices33.Length];

                // Back normals point to +z, and the back face sits at zPos + halfZLength.
                for (int i = 0; i < vertices33.Length; i++)
                {
                    vertices33UVs[i] = new Vector2d(vertices33[i].x, vertices33[i].y);

                    var temp = vertices33[i];
                    vertices33Normals[i] = Vector3d.forward;
                    vertices33[i] = new Vector3d(temp.x, temp.y, zPos + halfZLength);
                }


                // All four arrays are joined front then back, so vertex, normal and uv entries
                // stay aligned by index.
                vertices = vertices31.Concat<Vector3d>(vertices33).ToArray();
                triangles = triangles1.Concat<int>(tempTriangles).ToArray();
                normals = vertices31Normals.Concat<Vector3d>(vertices33Normals).ToArray();
                uvs = vertices31UVs.Concat<Vector2d>(vertices33UVs).ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the bars and the glass, then runs each bar's ReCal on top of the Cal it already
        /// received inside Cal; on a second arc these are the bars kept from before.
        /// </summary>
        public override void ReCal()
        {
            Cal();

            anyMullionBarList.ForEach(item =>
            {
                item.ReCal();
            });
        }

        /// <summary>
        /// Splits the arc from startPt to endPt into count equal angular steps and returns the
        /// count - 1 inner points on a circle of the given radius; bContinesSide adds startPt first
        /// and endPt last, giving count + 1 points.
        /// </summary>
        private List<Vector2d> GetArcPartPt(Vector2d arcCenter, double radius, Vector2d startPt, Vector2d endPt, int count, bool bContinesSide = false)
        {
            List<Vector2d> ptList = new List<Vector2d>();
            int part = count;//分割碎块数
            //设置基准方向的起始向量
            UnityEngine.Vector2 begin = new UnityEngine.Vector2(1, 0);
            // Both end directions are measured about arcCenter from the +x axis, and the resulting
            // angles are used as degrees.
            UnityEngine.Vector2 temp1 = (UnityEngine.Vector2)(startPt - arcCenter);

            UnityEngine.Vector2 temp2 = (UnityEngine.Vector2)(endPt - arcCenter);

            float angleStart = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(begin, temp1));
            float angleEnd = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(begin, temp2));


            // For example, start 150 and end 30 with count 3 give span 120 and step 40, so the
            // points lie at 110 and 70 degrees.
            float span = Math.Abs(angleStart - angleEnd);
            float spanPart = span / part;
            // Points step from angleStart toward smaller angles; a count of 0 or 1 skips the loop
            // and returns no inner points.
            for (int i = 1; i < part; i++)
            {
                double x11 = VirtualSunHouseHelper.ConvertDegreesToRadians(angleStart - i * spanPart);
                // Point on the circle at that angle, shifted by arcCenter.
                Vector2d ptCenter = new Vector2d(radius * Math.Cos(x11), radius * Math.Sin(x11));
                ptList.Add(ptCenter + arcCenter);

            }
            if (bContinesSide)
            {
                ptList.Insert(0, (startPt));
                ptList.Add((endPt));
            }
            return ptList;
        }
    }
}
