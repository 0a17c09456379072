/*
 * Builds an offset copy of a frame's outer outline, moved by outValue, together with a sampled
 * path around it. ReCal reads the frame's PtOutGroup corner points and the matching BarList
 * entries by index, so both must hold the same count in the same order. OwnFrame and OutValue must
 * be set before ReCal, because the constructor sets only the bars and a new guid. A first pass
 * computes each offset corner from the straight or arc bars on either side. A second pass turns
 * each edge into path points, with 20 samples for arcs and one for straight edges, and finally
 * flattens them into PtOutPathList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 外型信息
    /// </summary>
    public class OutHoleInfo
    {
        /// <summary>
        /// Every instance gets a fresh guid string, which callers can overwrite through Guid.
        /// </summary>
        public OutHoleInfo(List<BarBase> barList)
        {
            BarList = barList;
            guid = Guid.NewGuid().ToString();
        }

        private List<BarBase> barList;
        /// <summary>
        /// 边框集合
        /// </summary>
        public List<BarBase> BarList { get => barList; set => barList = value; }

        private List<Vector2d> ptList;
        /// <summary>
        /// 交点集合
        /// </summary>
        public List<Vector2d> PtList { get => ptList; set => ptList = value; }

        /// <summary>
        /// The PtInPathListGroup property exposes this group of per-edge outer path points.
        /// </summary>
        private List<List<Vector2d>> ptOutPathListGroup;
        /// <summary>
        /// 外点集合对应的路径点
        /// </summary>
        public List<List<Vector2d>> PtInPathListGroup { get => ptOutPathListGroup; set => ptOutPathListGroup = value; }

        private List<Vector2d> ptOutPathList;
        /// <summary>
        /// 外点集合对应的路径点
        /// </summary>
        public List<Vector2d> PtOutPathList { get => ptOutPathList; set => ptOutPathList = value; }

        private string guid = string.Empty;
        public string Guid { get => guid; set => guid = value; }

        private double outValue;
        public double OutValue { get => outValue; set => outValue = value; }

        private FrameBase ownFrame;
        public FrameBase OwnFrame { get => ownFrame; set => ownFrame = value; }

        /// <summary>
        /// 重新计算处理数据
        /// </summary>
        public void ReCal()
        {
            // Lists are created lazily and then cleared, so repeated ReCal calls rebuild the same
            // list instances rather than replacing them.
            if (this.ptList == null)
            {
                this.ptList = new List<Vector2d>();
            }
            if (this.ptOutPathListGroup == null)
            {
                this.ptOutPathListGroup = new List<List<Vector2d>>();
            }
            if (this.ptOutPathList == null)
            {
                this.ptOutPathList = new List<Vector2d>();
            }

            ptList.Clear();
            ptOutPathListGroup.Clear();
            ptOutPathList.Clear();

            for (int i = 0; i < BarList.Count; i = i + 1)
            {
                Vector2d ptTemp = Vector2d.zero; // 临时点
                Vector2d ptMidTemp = Vector2d.zero; // 用于计算扇顶点的价格处理

                int tempI = i;
                // Indices wrap, so corner 0 pairs with the last bar as its previous edge, and the
                // last corner pairs with corner 0 as its next.
                int preI = tempI - 1 < 0 ? BarList.Count - 1 : tempI - 1;
                int nextI = tempI + 1 >= BarList.Count ? 0 : tempI + 1;

                Vector2d prePt = (Vector2d)this.ownFrame.PtOutGroup[preI];
                Vector2d currentPt = (Vector2d)this.ownFrame.PtOutGroup[tempI];
                Vector2d nextPt = (Vector2d)this.ownFrame.PtOutGroup[nextI];

                int flagSmall = 1;

                Vector2d vec1 = prePt - currentPt;
                Vector2d vec2 = nextPt - currentPt;
                // The z of (prev - cur) x (next - cur) gives the turn direction at the corner. A
                // positive value flips the offset sign to -1, and a negative value keeps +1. When
                // the three points are collinear, ptMidTemp stays at zero and the sign stays +1.
                double crossSign = vec1.x * vec2.y - vec1.y * vec2.x;
                if (crossSign > 0)
                {
                    // The triangle centroid of the three corners is passed as the reference point
                    // to GetLineMovePt in both turn directions.
                    ptMidTemp = (prePt + currentPt + nextPt) / 3;
                    flagSmall = -1;
                }
                else if (crossSign < 0)
                {
                    ptMidTemp = (prePt + currentPt + nextPt) / 3;
                    flagSmall = 1;
                }

                // ptMove1 and ptMove2 are the previous edge's endpoints shifted by the signed
                // outValue. ptMove3 and ptMove4 are the next edge's endpoints. These shifted lines
                // meet at the new corner when neither bar is an arc.
                Vector2d ptMove1 = VirtualSunHouseHelper.GetLineMovePt(prePt, currentPt, prePt, ptMidTemp, flagSmall * outValue);
                Vector2d ptMove2 = VirtualSunHouseHelper.GetLineMovePt(prePt, currentPt, currentPt, ptMidTemp, flagSmall * outValue);
                Vector2d ptMove3 = VirtualSunHouseHelper.GetLineMovePt(currentPt, nextPt, currentPt, ptMidTemp, flagSmall * outValue);
                Vector2d ptMove4 = VirtualSunHouseHelper.GetLineMovePt(currentPt, nextPt, nextPt, ptMidTemp, flagSmall * outValue);

                // Tests bar preI and bar tempI. When both are arcs, the corner is where the two
                // offset circles meet.
                bool isCurOB = BarList[preI].IsArcBar();
                bool isPreOB = BarList[tempI].IsArcBar();

                // 上一个
                double preHeight = BarList[preI].HeightM;
                Vector2d preArcCenter = BarList[preI].ArcCenterPtWorld;
                double preArcOutRadiusM = BarList[preI].OutRadiusM;
                double preArcInRadiusM = BarList[preI].OutRadiusM - BarList[preI].BarWidthM;

                // 当前
                double currentHeight = BarList[tempI].HeightM;
                Vector2d currentArcCenter = BarList[tempI].ArcCenterPtWorld;
                double currentArcOutRadiusM = BarList[tempI].OutRadiusM;
                double currentArcInRadiusM = BarList[tempI].OutRadiusM - BarList[tempI].BarWidthM;

                // 情况1
                if (isCurOB)
                {
                    if (isPreOB)
                    {
                        // Both bars are arcs. A positive bar height grows the outer radius by
                        // outValue, and otherwise the inner radius shrinks by outValue. The new
                        // corner is the crossing of the two circles nearest the original corner.
                        double preR = preHeight > 0.0 ? preArcOutRadiusM + outValue : preArcInRadiusM - outValue;
                        double curR = currentHeight > 0.0 ? currentArcOutRadiusM + outValue : currentArcInRadiusM - outValue;
                        ptTemp = GetCircleInterNear(preArcCenter, preR, currentArcCenter, curR, (Vector2d)this.ownFrame.PtOutGroup[tempI]);
                    }
                    else if (preHeight > 0.0)
                    {
                        // 圆弧外拓
                        Vector2d ptDes1 = Vector2d.zero; Vector2d ptDes2 = Vector2d.zero;
                        // Only the previous bar is an arc. The shifted next straight edge is cut
                        // against the grown circle, with the radius passed squared. The crossing
                        // nearer the original corner is kept.
                        VirtualSunHouseHelper.StraightLineInterCircle(ptMove4, ptMove3, preArcCenter,
                                (preArcOutRadiusM + outValue) * (preArcOutRadiusM + outValue), ref ptDes1, ref ptDes2);
                        ptTemp = Vector2d.Distance(ptDes1, (Vector2d)this.ownFrame.PtOutGroup[tempI]) < Vector2d.Distance(ptDes2, (Vector2d)this.ownFrame.PtOutGroup[tempI]) ? ptDes1 : ptDes2;
                    }
                    else
                    {
                        // 圆弧内拓
                        Vector2d ptDes1 = Vector2d.zero; Vector2d ptDes2 = Vector2d.zero;
                        VirtualSunHouseHelper.StraightLineInterCircle(ptMove4, ptMove3, preArcCenter,
                                (preArcInRadiusM - outValue) * (preArcInRadiusM - outValue), ref ptDes1, ref ptDes2);
                        ptTemp = Vector2d.Distance(ptDes1, (Vector2d)this.ownFrame.PtOutGroup[tempI]) < Vector2d.Distance(ptDes2, (Vector2d)this.ownFrame.PtOutGroup[tempI]) ? ptDes1 : ptDes2;
                    }
                }
                else if (isPreOB)
                {
                    // 情况2
                    if (currentHeight > 0.0)
                    {
                        // 圆弧外拓
                        Vector2d ptDes1 = Vector2d.zero; Vector2d ptDes2 = Vector2d.zero;
                        // Only the current bar is an arc. The shifted previous straight edge is
                        // cut against the current bar's circle.
                        VirtualSunHouseHelper.StraightLineInterCircle(ptMove1, ptMove2, currentArcCenter,
                                (currentArcOutRadiusM + outValue) * (currentArcOutRadiusM + outValue), ref ptDes1, ref ptDes2);
                        ptTemp = Vector2d.Distance(ptDes1, (Vector2d)this.ownFrame.PtOutGroup[tempI]) < Vector2d.Distance(ptDes2, (Vector2d)this.ownFrame.PtOutGroup[tempI]) ? ptDes1 : ptDes2;
                    }
                    else
                    {
                        // 圆弧内拓
                        Vector2d ptDes1 = Vector2d.zero; Vector2d ptDes2 = Vector2d.zero;
                        VirtualSunHouseHelper.StraightLineInterCircle(ptMove1, ptMove2, currentArcCenter,
                                (currentArcInRadiusM - outValue) * (currentArcInRadiusM - outValue), ref ptDes1, ref ptDes2);
                        ptTemp = Vector2d.Distance(ptDes1, (Vector2d)this.ownFrame.PtOutGroup[tempI]) < Vector2d.Distance(ptDes2, (Vector2d)this.ownFrame.PtOutGroup[tempI]) ? ptDes1 : ptDes2;
                    }
                }
                else
                {
                    // Both sides are straight, so the corner is the intersection of the two
                    // shifted lines.
                    ptTemp = VirtualSunHouseHelper.GetIntersection(ptMove1, ptMove2, ptMove3, ptMove4);
                }

                ptList.Add(ptTemp);

            }

            for (int i = 0; i < BarList.Count; i = i + 1)
            {
                List<Vector2d> ptInPathList = new List<Vector2d>();

                int tempI = i;
                int preI = tempI - 1 < 0 ? BarList.Count - 1 : tempI - 1;
                int nextI = tempI + 1 >= BarList.Count ? 0 : tempI + 1;

                Vector2d currentPt = ptList[tempI];
                Vector2d nextPt = ptList[nextI];

                // The arc radius is the distance from the bar's centre to the offset corner, not
                // the bar's stored radius.
                if (BarList[i].IsArcBar())
                {
                    Vector2d center = BarList[tempI].ArcCenterPtWorld;
                    double radius = Vector2d.Distance(center, currentPt);
                    int ptCount = 20;

                    // GetFX is given the corner, the centre and the next corner. A negative or
                    // zero cross product selects the clockwise sweep.
                    bool crossBigger = GetFX(currentPt, center, nextPt);

                    if (crossBigger)
                    {
                        //顺时针 弧度顺序
                        Vector2 ptZ = new Vector2(1, 0);
                        Vector2 ptA = (Vector2)(currentPt - center);
                        Vector2 ptB = (Vector2)(nextPt - center);
                        float radZA = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ptZ, ptA));
                        float radZB = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ptZ, ptB));
                        // Angles are in degrees. Adding 360 keeps the start above the end for a
                        // downward sweep. Example: start 10 and end 350 become 370 and 350, giving
                        // a range of 20 and a step of 1.
                        if (radZA < radZB) { radZA += 360; }
                        float radRang = Math.Abs(radZA - radZB);
                        float radStep = radRang / ptCount;

                        // Only j = 0 to 19 are sampled, so the end corner itself is left out. It
                        // appears as the first point of the next edge's path.
                        for (int j = 0; j < ptCount; j = j + 1)
                        {
                            var rad = VirtualSunHouseHelper.ConvertDegreesToRadians(radZA - j * radStep);
                            Vector2d reCalPt = new Vector2d(radius * Math.Cos(rad), radius * Math.Sin(rad));
                            ptInPathList.Add(reCalPt + center);
                        }

                    }
                    else
                    {
                        //逆时针 弧度顺序
                        Vector2 ptZ = new Vector2(1, 0);
                        Vector2 ptA = (Vector2)(currentPt - center);
                        Vector2 ptB = (Vector2)(nextPt - center);
                        float radZA = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ptZ, ptA));
                        float radZB = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ptZ, ptB));
                        // This branch sweeps upward from A, keeping the end angle above the start.
                        if (radZB < radZA) { radZB += 360; }
                        float radRang = Math.Abs(radZA - radZB);
                        float radStep = radRang / ptCount;

                        for (int j = 0; j < ptCount; j = j + 1)
                        {
                            var rad = VirtualSunHouseHelper.ConvertDegreesToRadians(radZA + j * radStep);
                            Vector2d reCalPt = new Vector2d(radius * Math.Cos(rad), radius * Math.Sin(rad));
                            ptInPathList.Add(reCalPt + center);
                        }
                    }
                }
                else
                {
                    // 平边
                    ptInPathList.Add(currentPt);
                }
                // One list is kept per edge, in bar order, matching the corner indices.
                ptOutPathListGroup.Add(ptInPathList);
            }

            // The per-edge lists are concatenated in order, so the flat path traces the whole
            // outline once.
            ptOutPathListGroup.ForEach(list =>
            {
                list.ForEach(item => ptOutPathList.Add(item));
            });

        }
        /// <summary>
        /// 两圆交点中离near较近的点
        /// </summary>
        private Vector2d GetCircleInterNear(Vector2d c1, double r1, Vector2d c2, double r2, Vector2d near)
        {
            double d = Vector2d.Distance(c1, c2);
            // In the degenerate cases, the point near is projected radially onto circle 1 and
            // returned. These cases are coincident centres, circles too far apart, and one circle
            // inside the other. If near is exactly c1, near itself is returned.
            if (d < VirtualSunHouseHelper.FloatEpsilon || d > r1 + r2 || d < Math.Abs(r1 - r2))
            {
                double dn = Vector2d.Distance(near, c1);
                return dn > 0.0 ? c1 + (near - c1) * (r1 / dn) : near;
            }
            // a is the distance from c1 to the chord of intersection, and h is half that chord's
            // length. Example: c1 (0,0) r1 5 and c2 (8,0) r2 5 give d = 8, a = 4 and h = 3. The
            // two points are (4,3) and (4,-3).
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            double h = Math.Sqrt(Math.Max(0.0, r1 * r1 - a * a));
            Vector2d dir = (c2 - c1) / d;
            Vector2d mid = c1 + dir * a;
            Vector2d perp = new Vector2d(-dir.y, dir.x);
            Vector2d p1 = mid + perp * h;
            Vector2d p2 = mid - perp * h;
            return Vector2d.Distance(p1, near) < Vector2d.Distance(p2, near) ? p1 : p2;
        }

        /// <summary>
        /// 叉积
        /// </summary>
        /// <param name="prePt"></param>
        /// <param name="currentPt"></param>
        /// <param name="nextPt"></param>
        /// <returns></returns>
        private bool GetFX(Vector2d prePt, Vector2d currentPt, Vector2d nextPt)
        {
            /// <summary>
            /// 向量1
            /// </summary>
            Vector2d vec1 = prePt - currentPt;
            /// <summary>
            /// 向量2
            /// </summary>
            Vector2d vec2 = nextPt - currentPt;
            /// <summary>
            /// 叉积
            /// </summary>
            double crossSign = vec1.x * vec2.y - vec1.y * vec2.x;

            // A positive cross product returns false. Negative and zero both return true, so
            // collinear input counts as the clockwise case.
            if (crossSign > 0)
                return false;

            if (crossSign < 0)
                return true;

            return true;
        }
    }
}
