/*
 * Describes a closed opening bounded by an ordered ring of bars. ReCal intersects each bar with
 * the one before it, handling line-line, line-arc and arc-arc cases. It converts those points into
 * PtList through VirtualSunHouseHelper.CalPtIn. Next it picks the left, right, top and bottom bars
 * from the midpoints of consecutive points in PtList. Finally it builds per-edge point paths,
 * including arc points from CCMathHelper.GetArcPoint, and joins them into one PtInPathList.
 * BarList must be set, non-empty and ordered so that neighbouring bars meet, and the last bar
 * wraps to the first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 孔洞信息
    /// </summary>
    public class HoleInfo
    {
        /// <summary>
        /// 孔洞虚拟区域绘制类
        /// </summary>
        private GALSARENDrawBase galsarenDrawBase;

        /// <summary>
        /// 边类集合
        /// </summary>
        private List<BarBase> barList;

        /// <summary>
        /// 是否使用
        /// </summary>
        private bool isUse;

        /// <summary>
        /// 左边类
        /// </summary>
        private BarBase leftBar;

        /// <summary>
        /// 右边类
        /// </summary>
        private BarBase rightBar;

        /// <summary>
        /// 顶部边类
        /// </summary>
        private BarBase topBar;

        /// <summary>
        /// 底部边类
        /// </summary>
        private BarBase bottomBar;

        /// <summary>
        /// 计算的坐标点
        /// </summary>
        private List<Vector2d> ptList;

        /// <summary>
        /// 孔洞内侧集合Barlist
        /// </summary>
        private List<Vector2d> ptInPathList;

        /// <summary>
        /// 线条的点位 左边 上边 右边 下边
        /// </summary>
        private List<List<Vector2d>> ptInPathListGroup;

        /// <summary>
        /// 编号 内部使用
        /// </summary>
        private string guid = string.Empty;

        /// <summary>
        /// X 轴Y轴使用 
        /// </summary>
        /// <param name="barList"></param>
        /// <param name="isUse"></param>
        public HoleInfo(List<BarBase> barList, bool isUse = false)
        {
            // isUse defaults to false; the Guid string is new for every instance unless it is
            // later overwritten through the Guid property.
            BarList = barList;
            IsUse = isUse;
            guid = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 左边BAR
        /// </summary>
        public BarBase LeftBar
        {
            get { return leftBar; }
            set { leftBar = value; }
        }

        /// <summary>
        /// 右边BAR
        /// </summary>
        public BarBase RightBar
        {
            get { return rightBar; }
            set { rightBar = value; }
        }

        /// <summary>
        /// 上边BAR
        /// </summary>
        public BarBase TopBar
        {
            get { return topBar; }
            set { topBar = value; }
        }

        /// <summary>
        /// 下边BAR
        /// </summary>
        public BarBase BottomBar
        {
            get { return bottomBar; }
            set { bottomBar = value; }
        }


        /// <summary>
        /// BarList组合
        /// </summary>
        public List<BarBase> BarList
        {
            get { return barList; }
            set { barList = value; }
        }

        /// <summary>
        /// 孔洞类型
        /// </summary>
        public bool IsUse
        {
            get { return isUse; }
            set { isUse = value; }
        }

        /// <summary>
        /// 计算的内部点
        /// </summary>
        public List<Vector2d> PtList
        {
            get { return ptList; }
            set { ptList = value; }
        }

        /// <summary>
        /// 绘制类
        /// </summary>
        public GALSARENDrawBase GalsarenDrawBase
        {
            get { return galsarenDrawBase; }
            set { galsarenDrawBase = value; }
        }
        /// <summary>
        /// 线条的点位
        /// </summary>
        public List<List<Vector2d>> PtInPathListGroup
        {
            get { return ptInPathListGroup; }
            set { ptInPathListGroup = value; }
        }
        /// <summary>
        /// 孔洞内侧集合Barlist
        /// </summary>
        public List<Vector2d> PtInPathList
        {
            get { return ptInPathList; }
            set { ptInPathList = value; }
        }

        /// <summary>
        /// 编号 默认存储没有的状态
        /// </summary>
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public void ReCal()
        {
            // Existing lists are reused and cleared rather than replaced, so callers holding them
            // see the new contents after each ReCal.
            if (ptList == null)
            {
                ptList = new List<Vector2d>();
            }
            if (ptInPathListGroup == null)
            {
                ptInPathListGroup = new List<List<Vector2d>>();
            }
            if (ptInPathList == null)
            {
                ptInPathList = new List<Vector2d>();
            }
            ptList.Clear();
            ptInPathListGroup.Clear();
            ptInPathList.Clear();
            //求解边界限
            List<Vector2d> ptInSect = new List<Vector2d>();
            for (int i = 0; i < BarList.Count; i++)
            {
                Vector2d Xinersect = Vector2d.zero;
                int index = i;
                // Index 0 pairs with the last bar, so ptInSect[i] is always the meeting point of
                // bar i and bar i-1 around the ring.
                int lIndex = i - 1 < 0 ? BarList.Count - 1 : i - 1;
                Vector2d l_p1m = BarList[index].P1M;
                Vector2d l_p2m = BarList[index].P2M;
                Vector2d l_p1m_1 = BarList[lIndex].P1M;
                Vector2d l_p2m_1 = BarList[lIndex].P2M;

                Vector2d lastTopPtWorld = BarList[lIndex].TopPtWorld;
                Vector2d lastarcCenter = BarList[lIndex].ArcCenterPtWorld;
                // Arc bars are intersected along their centre line: outer radius minus half the
                // bar width. For example, 1.0 - 0.06 × 0.5 = 0.97.
                double radius = BarList[lIndex].OutRadiusM - BarList[lIndex].BarWidthM * 0.5f;

                Vector2d topPtWorld = BarList[index].TopPtWorld;
                Vector2d arcCenter = BarList[index].ArcCenterPtWorld;
                double curRadius = BarList[index].OutRadiusM - BarList[index].BarWidthM * 0.5f;

                bool lastIsArcBar = BarList[lIndex].IsArcBar();
                bool isArcBar = BarList[index].IsArcBar();

                if (lastIsArcBar)
                {
                    if (isArcBar)
                    {
                        //弧弧相交
                        Circle lCirlce = new Circle(arcCenter, curRadius);
                        Circle circle = new Circle(lastarcCenter, radius);
                        // Two identical circles have no single intersection, so the current bar's
                        // P1M is used instead. Otherwise that point is passed along to the circle
                        // intersection helper.
                        if (lCirlce == circle)
                        {
                            Xinersect = l_p1m;
                        }
                        else
                        {
                            Xinersect = VirtualSunHouseHelper.CircleIntersectCircle(lCirlce, circle, l_p1m);
                        }
                    }
                    else
                    {
                        //线段和圆
                        Xinersect = CCMathHelper.LineCrossCircle(l_p1m, l_p2m, l_p1m_1, l_p2m_1, lastarcCenter, lastTopPtWorld, radius, isArcBar);
                    }
                }
                else
                {
                    // The argument order is chosen so that the arc bar's centre, top point and
                    // radius go with its own line ends. Here the current bar is the arc.
                    if (isArcBar)
                    {
                        //圆和线段
                        Xinersect = CCMathHelper.LineCrossCircle(l_p1m_1, l_p2m_1, l_p1m, l_p2m, arcCenter, topPtWorld, curRadius, isArcBar);
                    }
                    else
                    {
                        //获取当前交点
                        Xinersect = VirtualSunHouseHelper.GetIntersection(l_p1m, l_p2m, l_p1m_1, l_p2m_1);
                    }
                }
                // One point is added per bar, so ptInSect has the same count and order as BarList.
                ptInSect.Add(Xinersect);
            }
            for (int i = 0; i < BarList.Count; i++)
            {
                // PtList is built in bar order, which the bar selection below relies on: midpoint
                // i is taken to belong to BarList[i].
                ptList.Add(VirtualSunHouseHelper.CalPtIn(i, BarList, ptInSect));
            }
            //存储 left right top bottom
            SetLeftBar();
            SetRightBar();
            SetTopBar();
            SetBottomBar();

            ///Arc中点
            CCMathHelper.GetArcPoint(barList, ptList, ref ptInPathListGroup);
            ///自动连接
            ptInPathListGroup.ForEach(list =>
            {
                // The per-edge paths are joined in group order into one point list, with no
                // duplicate removal at the joins.
                list.ForEach(item =>
                    ptInPathList.Add(item)
);
            });
        }



        /// <summary>
        /// Finds the bar whose midpoint has the smallest x. Because the comparison is strict, ties
        /// keep the lower index.
        /// </summary>
        private void SetLeftBar()
        {
            int currentIndex = 0;
            var currentV2 = GetCenter(currentIndex).x;
            for (int i = 0; i < PtList.Count; i++)
            {
                var point = GetCenter(i).x;
                if (point < currentV2)
                {
                    currentV2 = point;
                    currentIndex = i;
                }
            }
            // Example: PtList (0,0), (0,2), (1,2), (1,0) gives midpoints (0,1), (0.5,2), (1,1),
            // (0.5,0), so the left bar is 0, top 1, right 2 and bottom 3.
            leftBar = BarList[currentIndex];
        }

        private void SetRightBar()
        {

            int currentIndex = 0;
            var currentV2 = GetCenter(currentIndex).x;
            for (int i = 0; i < PtList.Count; i++)
            {
                var point = GetCenter(i).x;
                if (point > currentV2)
                {
                    currentV2 = point;
                    currentIndex = i;
                }
            }
            rightBar = BarList[currentIndex];
        }


        /// <summary>
        /// Same scan on y, keeping the largest; ties again keep the first index found.
        /// </summary>
        private void SetTopBar()
        {
            int currentIndex = 0;
            var currentV2 = GetCenter(currentIndex).y;
            for (int i = 0; i < PtList.Count; i++)
            {
                var point = GetCenter(i).y;
                if (point > currentV2)
                {
                    currentV2 = point;
                    currentIndex = i;
                }
            }
            topBar = BarList[currentIndex];
        }

        private void SetBottomBar()
        {
            int currentIndex = 0;
            var currentV2 = GetCenter(currentIndex).y;
            for (int i = 0; i < PtList.Count; i++)
            {
                var point = GetCenter(i).y;
                if (point < currentV2)
                {
                    currentV2 = point;
                    currentIndex = i;
                }
            }
            bottomBar = BarList[currentIndex];
        }

        /// <summary>
        /// Returns the midpoint of PtList[i] and the next point, wrapping the last to the first, as
        /// a float Vector2. An empty PtList throws on index 0.
        /// </summary>
        private Vector2 GetCenter(int _index)
        {
            int idx = _index;
            int idxp = _index + 1 >= PtList.Count ? 0 : _index + 1;
            Vector2 center = 0.5f * (PtList[idx] + PtList[idxp]);
            return center;
        }
    }
}
