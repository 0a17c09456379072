/*
 * Models one bar of a frame outline. The bar runs between two point indices of its owning frame's
 * outer and inner point lists. From those points it derives endpoints, chord and arc lengths, a
 * label rotation, hit and snap tests, and mesh data: vertices, triangles, normals, UVs and an
 * outline. The mesh is either a straight quad or a 32-segment arc, and in three-dimensional show
 * mode each is extruded into a six-faced slab. Cal must run before anything that reads p1M, p2M or
 * centerPt, because the vertex builders subtract centerPt. The arc length properties read the arc
 * centre and radius that the arc builders store on the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DestMath;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 框体框条,框体的分析产物 不可删除
    /// </summary>
    public class FrameBar : BarBase
    {

        /// <summary>
        /// Indices into the owning frame's point lists. startIndex and endIndex bound this bar;
        /// preIndex and nextIndex are the points just outside it, wrapping around the closed
        /// outline.
        /// </summary>
        protected int startIndex;//开始点号
        protected int endIndex;//结束点号
        protected int preIndex;//开始点前一个点号
        protected int nextIndex;//结束点后一个点号

        /// <summary>
        /// 扣条Z方向的半厚度
        /// </summary>
        private double halfZLength = 0.05;
        /// <summary>
        /// 扣条的Z高度
        /// </summary>
        private double zPos;
        /// <summary>
        /// ownFrame is assigned before preIndex and nextIndex are computed because PtCount reads
        /// the frame's point list. With four outer points, a bar from 0 to 3 gets preIndex 3 and
        /// nextIndex 0, so neighbours wrap around the closed frame outline.
        /// </summary>
        public FrameBar(FrameBase _frameBase, int _startIndex, int _endIndex, double _heightM, double _barWidthM)
            : base(_heightM, _barWidthM)
        {
            // Uses the runtime type, so a subclass records its own name rather than this class's.
            this.typeName = this.GetType().Name;
            this.ownFrame = _frameBase;
            this.startIndex = _startIndex;
            this.endIndex = _endIndex;

            // A start of 0 has no previous point in the list, so it wraps to the last index.
            this.preIndex = _startIndex - 1;
            if (preIndex < 0)
            {
                preIndex = PtCount - 1;
            }
            // An end on the last index wraps to 0 for the same reason.
            this.nextIndex = _endIndex + 1;
            if (nextIndex >= PtCount)
            {
                nextIndex = 0;
            }
        }
        /// <summary>
        /// Counts the outer points of the owning frame. Both the constructor's wrap-around and
        /// SetLapVertices depend on this count, so the inner lists are assumed to have at least as
        /// many entries.
        /// </summary>
        public int PtCount
        {
            get
            {
                return ownFrame.PtOutGroup.Count;
            }
        }

        /// <summary>
        /// True when the chord between the outer endpoints is shorter than twice heightM. The arc
        /// builders place the arc top heightM away from the chord midpoint, so this means the bulge
        /// is deeper than half the chord, which makes the arc more than a semicircle. Example: a
        /// chord of 1.0 with heightM 0.6 gives true, and heightM 0.4 gives false. A zero or
        /// negative heightM always gives false.
        /// </summary>
        public bool IsBigArc
        {
            get
            {
                // The ternary only restates the comparison; the comparison alone is the result.
                return Vector2.Distance(GetOutPosition(this.startIndex), GetOutPosition(this.endIndex)) < heightM * 2 ? true : false;
            }
        }
        /// <summary>
        /// 开始世界点
        /// </summary>
        public Vector2 StartPtWorld
        {
            get
            {
                // Out-of-range indices give the origin, as GetOutPosition does.
                return GetOutPosition(this.startIndex);
            }
        }
        /// <summary>
        /// 结束世界点
        /// </summary>
        public Vector2 EndPtWorld
        {
            get
            {
                return GetOutPosition(this.endIndex);
            }
        }
        /// <summary>
        /// 条高度
        /// </summary>
        public override double HeightM
        {
            // Reads the stored field directly. Writes go through SetHeightM, which may clamp the
            // value and change the joint types of both endpoints.
            get { return heightM; }
            set
            {
                // Every assignment, including one with the current value, re-runs the clamp and
                // the joint-type update.
                SetHeightM(value);

            }

        }

        /// <summary>
        /// 开始外结构点
        /// </summary>
        public Vector2d OutPtStart
        {
            get
            {
                // Same point as StartPtWorld, kept in double precision.
                return GetOutPosition(this.startIndex);
            }
        }


        /// <summary>
        /// 结束外结构点
        /// </summary>
        public Vector2d OutPtEnd
        {
            get
            {
                return GetOutPosition(this.endIndex);
            }
        }

        /// <summary>
        /// 开始万能尺的点
        /// </summary>
        public Vector2d OutAnyInfoLabelPtStart
        {
            get
            {
                // Uses the same offset helper that the arc code uses to lift the chord midpoint by
                // heightM. Here it is applied at the start point, so the label point sits heightM
                // off the chord line at the bar's start.
                Vector2d pOut1 = GetOutPosition(startIndex);
                Vector2d pOut2 = GetOutPosition(endIndex);
                return VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pOut1, heightM);
            }
        }

        /// <summary>
        /// 结束万能尺的点
        /// </summary>
        public Vector2d OutAnyInfoLabelPtEnd
        {
            get
            {
                // Mirror of the start label point, offset from the end point.
                Vector2d pOut1 = GetOutPosition(startIndex);
                Vector2d pOut2 = GetOutPosition(endIndex);
                return VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pOut2, heightM);
            }
        }

        /// <summary>
        /// 外弧长度
        /// </summary>
        public double ArcOutLengthM
        {
            // Arc length is pi times radius times the angle in degrees, divided by 180. Example:
            // outRadiusM 2 with a 90 degree angle between the two radius vectors gives pi, about
            // 3.1416 m. The centre and radius come from the last arc build (GetArcBarOutPt or
            // ReCalVertices_Arc), so those must have run for this bar.
            get
            {
                Vector2d pt1 = GetOutPosition(startIndex);
                Vector2d centerPt = arcCenterPtWorld;
                Vector2d pt2 = GetOutPosition(endIndex);
                // The angle is measured between the radius vectors to the two outer endpoints.
                // Only its magnitude is used, so the direction of travel does not matter.
                float angle = VirtualSunHouseHelper.AngleBetween((pt1 - centerPt), (pt2 - centerPt));

                double lM = Math.PI * this.outRadiusM * Math.Abs(angle) / 180.0;//弧长
                return lM;
            }
        }

        /// <summary>
        /// 内弧长度
        /// </summary>
        public double ArcInLengthM
        {
            get
            {
                Vector2d pt1 = GetInPosition(startIndex);
                Vector2d centerPt = arcCenterPtWorld;
                Vector2d pt2 = GetInPosition(endIndex);
                float angle = VirtualSunHouseHelper.AngleBetween((pt1 - centerPt), (pt2 - centerPt));

                // The inner arc uses the outer radius minus the bar width. Example: radius 2,
                // width 0.1 and a 90 degree angle give pi times 1.9 times 90 over 180, about 2.985
                // m.
                double lM = Math.PI * (this.outRadiusM - this.barWidthM) * Math.Abs(angle) / 180.0;//弧长
                return lM;
            }
        }
        /// <summary>
        /// 外弧长度 毫米
        /// </summary>
        public double ArcOutLengthMM
        {
            get
            {
                // Metres to millimetres. For example, 3.1416 m becomes 3141.6 mm.
                return ArcOutLengthM * 1000.0;
            }
        }
        /// <summary>
        /// 内弧长度 毫米
        /// </summary>
        public double ArcInLengthMM
        {
            get
            {
                return ArcInLengthM * 1000.0;
            }
        }
        /// <summary>
        /// 最大弧长 毫米
        /// </summary>
        public double MaxArcLengthMM
        {
            get
            {
                // The larger of the outer and inner arc lengths, both in millimetres.
                return Math.Max(ArcOutLengthMM, ArcInLengthMM);
            }
        }
        /// <summary>
        /// 最大弧长
        /// </summary>
        public double MaxArcLengthM
        {
            get
            {
                // Same comparison in metres.
                return Math.Max(ArcOutLengthM, ArcInLengthM);
            }
        }
        /// <summary>
        /// Z轴旋转的角度
        /// </summary>
        public double ZRotation
        {
            get
            {
                // Measures the chord from start to end against the positive X axis.
                Vector2d zeroPt = GetOutPosition(startIndex);
                Vector2d onePt = GetOutPosition(endIndex);
                Vector2d sourcePt = new Vector2d(1, 0);
                // Angles below -90 or above 90 are shifted by 180 degrees, so a chord and its
                // reverse give the same rotation. Example: 135 becomes -45, and -120 becomes 60. A
                // horizontal chord drawn right to left (180) becomes 0.
                float angle = VirtualSunHouseHelper.AngleBetween(sourcePt, onePt - zeroPt);
                if (angle < -90)
                {
                    angle += 180;
                }
                else if (angle > 90)
                {
                    angle -= 180;
                }
                return angle;
            }
        }
        /// <summary>
        /// 获取外点号
        /// </summary>
        /// <param name="_index"></param>
        /// <returns></returns>
        public override Vector2d GetOutPosition(int _index)
        {
            // An index outside the outer list returns the origin instead of throwing. A bad index
            // therefore shows up as geometry collapsing to (0,0), not as an exception.
            if (_index < 0 || _index >= ownFrame.PtOutGroup.Count)
            {
                return Vector2d.zero;
            }
            return ownFrame.PtOutGroup[_index];
        }

        /// <summary>
        /// 获取里点
        /// </summary>
        /// <param name="_index"></param>
        /// <returns></returns>
        public override Vector2d GetInPosition(int _index)
        {
            // Same guard for the inner list, which is checked against its own count.
            if (_index < 0 || _index >= ownFrame.PtInGroup.Count)
            {
                return Vector2d.zero;
            }
            return ownFrame.PtInGroup[_index];
        }

        /// <summary>
        /// Only the touch point's X and Y are used; Z is ignored.
        /// </summary>
        public override bool CheckIn(Vector3d _touchPt)
        {
            // The polygon is the bar's outline as produced by the base class's double-side point
            // list.
            var allPt = GetBarDoubleSidePt();
            List<Vector2d> allPt2 = VirtualSunHouseHelper.WorldToScrren(allPt);
            bool isIn = VirtualSunHouseHelper.IsInPolygon(new Vector2d(_touchPt.x, _touchPt.y), allPt);

            return isIn;
        }

        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            // Cal fills the bar's derived state and then rebuilds the mesh. It must run after the
            // frame's point lists change, because every later vertex builder subtracts the
            // centerPt set here.
            Vector2d OutStart = GetOutPosition(startIndex);
            Vector2d OutEnd = GetOutPosition(endIndex);
            Vector2d InStart = GetInPosition(startIndex);
            Vector2d InEnd = GetInPosition(endIndex);


            // p1M and p2M are the midpoints across the bar's width at each end, so p1M to p2M is
            // the bar's centre line. Example: outer start (0,0) with inner start (0,0.1), and
            // outer end (2,0) with inner end (2,0.1), give p1M (0,0.05), p2M (2,0.05) and centerPt
            // (1,0.05).
            this.p1M = 0.5 * (GetOutPosition(this.startIndex) + GetInPosition(this.startIndex));
            this.p2M = 0.5 * (GetOutPosition(this.endIndex) + GetInPosition(this.endIndex));
            this.centerPt = 0.5 * (this.p1M + this.p2M);

            // The inner chord gives the minimum length and the outer chord gives the maximum.
            this.minLengthM = Vector2.Distance(GetInPosition(this.startIndex), GetInPosition(this.endIndex));
            this.maxLengthM = Vector2.Distance(GetOutPosition(this.startIndex), GetOutPosition(this.endIndex));


            // For an arc, the inner rise is the outer rise minus the bar width plus how far the
            // inner start point lies from the outer chord. Example: heightM 0.5, barWidthM 0.08
            // and a distance of 0.08 give InHeightM 0.5.
            if (IsArcBar())//弧
            {
                Line fs = new Line(GetOutPosition(this.startIndex), GetOutPosition(this.endIndex));//方向线段
                UnitPoint pin = new UnitPoint(GetInPosition(this.startIndex));//内点
                double dis = Math.Abs(fs.DistanceTo(pin));
                this.InHeightM = this.heightM - this.barWidthM + dis;

            }

            // Chooses the mesh builder. Both builders read centerPt, so this step must stay after
            // the midpoint calculation above.
            if (IsArcBar())
            {
                ReCalVertices_Arc();
            }
            else
            {
                ReCalVertices_Rectangle();
            }
        }

        /// <summary>
        /// For an arc, returns the sampled arc points. For a straight bar, returns just the two
        /// outer endpoints, start first.
        /// </summary>
        public override List<Vector2d> GetBarOutSidePt()
        {
            List<Vector2d> pts = new List<Vector2d>();
            if (IsArcBar())
            {
                List<Vector2d> outPt = GetArcBarOutPt();
                pts.AddRange(outPt);
            }
            else
            {
                pts.Add(GetOutPosition(startIndex));
                pts.Add(GetOutPosition(endIndex));
            }
            return pts;
        }

        /// <summary>
        /// Straight bars list the inner points end first, the opposite of GetBarOutSidePt.
        /// Appending this list to the outside list therefore walks once around the bar.
        /// </summary>
        public override List<Vector2d> GetBarInSidePt()
        {
            List<Vector2d> pts = new List<Vector2d>();
            if (IsArcBar())
            {
                List<Vector2d> inPt = GetArcBarInPt();
                if (this.heightM > 0)
                {
                    // The positive-height inner arc is sampled in the same direction as the outer
                    // arc, so it is reversed here to keep the loop order. The non-positive branch
                    // is left as sampled.
                    inPt.Reverse();
                }
                pts.AddRange(inPt);
            }
            else
            {
                pts.Add(GetInPosition(endIndex));
                pts.Add(GetInPosition(startIndex));
            }
            return pts;
        }

        /// <summary>
        /// Returns a snap point for a line p1 to p2 drawn across this bar, or the origin when
        /// nothing snaps.
        /// </summary>
        public override Vector2d AutoUpdateAdsorptiveRange(Vector2d _p1, Vector2d _p2)
        {

            Vector2d rec = Vector2d.zero;
            if (IsArcBar())
            {
                // The circle tested is the arc's centre line at radius outRadiusM minus half the
                // bar width. The helper takes the squared radius, hence the product.
                int interCount = VirtualSunHouseHelper.GetLineInterCircleCount(_p1, _p2, arcCenterPtWorld, (outRadiusM - 0.5 * barWidthM) * (outRadiusM - 0.5 * barWidthM));
                Vector2d p1Out = Vector2d.zero, p2Out = Vector2d.zero;
                VirtualSunHouseHelper.LineInterCircle(_p1, _p2, arcCenterPtWorld, (outRadiusM - 0.5 * barWidthM) * (outRadiusM - 0.5 * barWidthM), ref p1Out, ref p2Out);
                // With one hit, the candidate nearer the origin is taken. With two hits, the one
                // farther from p1 is taken. With zero hits, rec stays at the origin.
                if (interCount == 1)
                {
                    rec = (p1Out.magnitude < p2Out.magnitude ? p1Out : p2Out);
                }
                else if (interCount == 2)
                {
                    rec = (Vector2d.Distance(_p1, p1Out) > Vector2d.Distance(_p1, p2Out) ? p1Out : p2Out);
                }
            }
            else
            {
                // For a straight bar, each inner endpoint is projected onto the line p1 to p2 to
                // see how close that line passes to the bar's inner corners.
                Line fs = new Line(_p1, _p2);//方向线段
                UnitPoint pIn2 = new UnitPoint(GetInPosition(endIndex).x, GetInPosition(endIndex).y);//内点
                UnitPoint pIn2Invert = fs.GetProjectction(pIn2);//内点投影点
                UnitPoint pIn1 = new UnitPoint(GetInPosition(startIndex).x, GetInPosition(startIndex).y);//内点
                UnitPoint pIn1Invert = fs.GetProjectction(pIn1);//内点投影点

                // If the line passes within AdsorptiveRange of the inner end corner, K is that
                // corner moved toward the line by 0.501 of the frame's mullion width. The result
                // is where a line through K, parallel to p1 to p2, crosses the bar's centre line
                // p1M to p2M. Example: a mullion width of 0.06 shifts K by about 0.03006, just
                // over half a mullion.
                if (Vector2d.Distance(pIn2Invert.ToVector2d(), GetInPosition(endIndex)) < VirtualSunHouseHelper.AdsorptiveRange)
                {
                    Vector2d K = GetInPosition(endIndex) +
                    ((pIn2Invert.ToVector2d() - GetInPosition(endIndex)).normalized * 0.501f * ownFrame.MullionWidthM);
                    rec = VirtualSunHouseHelper.GetIntersection(p1M, p2M, K, K + (_p2 - _p1));
                }




                // The start corner is tested after the end corner and overwrites rec, so when both
                // corners are in range the start corner wins.
                if (Vector2d.Distance(pIn1Invert.ToVector2d(), GetInPosition(startIndex)) < VirtualSunHouseHelper.AdsorptiveRange)
                {

                    Vector2d K = GetInPosition(startIndex) +
                    ((pIn1Invert.ToVector2d() - GetInPosition(startIndex)).normalized * 0.501f * ownFrame.MullionWidthM);
                    rec = VirtualSunHouseHelper.GetIntersection(p1M, p2M, K, K + (_p2 - _p1));

                }
            }
            return rec;
        }

        /// <summary>
        /// Arcs never report a snap here, even though AutoUpdateAdsorptiveRange has an arc branch.
        /// </summary>
        public override bool IsAdsorptiveRange(Vector2d _p1, Vector2d _p2)
        {
            if (IsArcBar())
                return false;

            // Uses the same projection test as the straight branch of AutoUpdateAdsorptiveRange.
            // Either inner corner being within AdsorptiveRange of the line is enough.
            Line fs = new Line(_p1, _p2);//方向线段
            UnitPoint pIn2 = new UnitPoint(GetInPosition(endIndex).x, GetInPosition(endIndex).y);//内点
            UnitPoint pIn2Invert = fs.GetProjectction(pIn2);//内点投影点
            UnitPoint pIn1 = new UnitPoint(GetInPosition(startIndex).x, GetInPosition(startIndex).y);//内点
            UnitPoint pIn1Invert = fs.GetProjectction(pIn1);//内点投影点

            if (Vector2d.Distance(pIn2Invert.ToVector2(), GetInPosition(endIndex)) < VirtualSunHouseHelper.AdsorptiveRange)
            {

                return true;
            }

            if (Vector2d.Distance(pIn1Invert.ToVector2(), GetInPosition(startIndex)) < VirtualSunHouseHelper.AdsorptiveRange)
            {

                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取弧形的外点
        /// </summary>
        /// <returns></returns>
        protected List<Vector2d> GetArcBarOutPt()
        {
            // Straight bars have no arc points and get null, so callers must check IsArcBar first.
            if (!IsArcBar())
                return null;

            List<Vector2d> pts = new List<Vector2d>();
            Vector2d pOut1 = GetOutPosition(startIndex);
            Vector2d pOut2 = GetOutPosition(endIndex);
            Vector2d pIn1 = GetInPosition(startIndex);
            Vector2d pIn2 = GetInPosition(endIndex);

            // The arc is the circle through both outer endpoints and the point heightM above the
            // chord midpoint. This call stores topPtWorld, arcCenterPtWorld and outRadiusM on the
            // object, and the arc length properties later read those values.
            Vector2d pLine = 0.5 * (pOut1 + pOut2);
            this.topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM);
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pOut1, topPtWorld, pOut2);
            this.outRadiusM = Vector2d.Distance(arcCenterPtWorld, topPtWorld);
            double inRad = outRadiusM - barWidthM;

            Vector2 ori0 = new Vector2(1, 0);
            #region 外点计算

            // Positive height: the outer arc is sampled at 33 points, from i = 32 down to 0,
            // stepping 1/32 of the sweep.
            if (heightM > 0)
            {
                Vector2 l1 = pOut1 - arcCenterPtWorld, l2 = pOut2 - arcCenterPtWorld;
                float angle1 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l1));
                float angle2 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l2));
                // If the start angle is below the end angle, 360 is added so the sweep is
                // positive. Example: start 10 and end 350 give 370 minus 350, a 20 degree sweep
                // with 0.625 degree steps. Points then run from 370 down to 350, which is start to
                // end.
                if (angle1 < angle2)
                {
                    angle1 = angle1 + 360;
                }
                float angle11 = Math.Abs(angle1 - angle2);
                float angle0 = angle11 / 32.0f;//弧度差

                Vector2 l3 = (pIn1 - arcCenterPtWorld), l4 = (pIn2 - arcCenterPtWorld);
                float angle3 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l3));
                float angle4 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l4));
                if (angle3 < angle4)
                {
                    angle3 = angle3 + 360;
                }
                float angle33 = Math.Abs(angle3 - angle4);
                float angle22 = angle33 / 32.0f;//弧度差

                // i = 32 gives the end angle plus the whole sweep, which is the start angle. The
                // list therefore runs from the start endpoint to the end endpoint.
                for (int i = 32; i >= 0; i--)
                {
                    double tempx1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle2 + i * angle0);
                    Vector2d pOut3 = new Vector2d(outRadiusM * Math.Cos(tempx1), outRadiusM * Math.Sin(tempx1));
                    pts.Add(pOut3 + arcCenterPtWorld);
                }
                return pts;
            }

            #endregion
            // Non-positive height: the circle passes through a point offset by heightM plus
            // barWidthM. The radius is then measured from that centre to the point offset by
            // heightM alone.
            Vector2d pt = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM + barWidthM);
            this.topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM);
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pOut1, pt, pOut2);
            this.outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            inRad = outRadiusM - barWidthM;



            // The sweep here is the plain absolute difference of the two endpoint angles, with no
            // 360 adjustment.
            Vector2 l5 = (pOut1 - arcCenterPtWorld), l6 = (pOut2 - arcCenterPtWorld);
            float angle5 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l5));
            float angle6 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l6));
            float ang1 = Math.Abs(angle5 - angle6);
            float angle01 = ang1 / 32.0f;//弧度差

            // Thirty-two points (i = 0 to 31) at radius inRad, starting at the start endpoint's
            // angle.
            for (int i = 0; i < 32; i++)
            {
                double tempx1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle5 + i * angle01);
                Vector2d pOut3 = new Vector2d(inRad * Math.Cos(tempx1), inRad * Math.Sin(tempx1));
                pts.Add(pOut3 + arcCenterPtWorld);
            }

            return pts;


        }

        /// <summary>
        /// 获取弧形的内点
        /// </summary>
        /// <returns></returns>
        protected List<Vector2d> GetArcBarInPt()
        {
            // Returns null for straight bars, as GetArcBarOutPt does.
            if (!IsArcBar())
                return null;

            List<Vector2d> pts = new List<Vector2d>();
            Vector2d pOut1 = GetOutPosition(startIndex);
            Vector2d pOut2 = GetOutPosition(endIndex);
            Vector2d pIn1 = GetInPosition(startIndex);
            Vector2d pIn2 = GetInPosition(endIndex);

            // Rebuilds the same circle as GetArcBarOutPt but keeps the centre and radius in local
            // variables. Calling this does not change the stored arc fields.
            Vector2d pLine = 0.5 * (pOut1 + pOut2);
            Vector2d pttOut = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM);
            Vector2d arcCenterPtWorldInner = VirtualSunHouseHelper.GetArcCenterPt(pOut1, pttOut, pOut2);
            float outRadiusInner = Vector2.Distance(arcCenterPtWorldInner, pttOut);
            double inRad = outRadiusInner - barWidthM;

            Vector2 ori0 = new Vector2(1, 0);
            #region 外点计算

            // Positive height: 33 points at the inner radius (outer radius minus bar width),
            // stepping from the inner end angle plus the full inner sweep down to the inner end
            // angle.
            if (heightM > 0)
            {
                Vector2 l1 = pOut1 - arcCenterPtWorldInner, l2 = pOut2 - arcCenterPtWorldInner;
                float angle1 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l1));
                float angle2 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l2));
                // Same 360 wrap as the outer arc, applied to the angles of the two inner
                // endpoints.
                if (angle1 < angle2)
                {
                    angle1 = angle1 + 360;
                }
                float angle11 = Math.Abs(angle1 - angle2);
                float angle0 = angle11 / 32.0f;//弧度差

                Vector2 l3 = (pIn1 - arcCenterPtWorldInner), l4 = (pIn2 - arcCenterPtWorldInner);
                float angle3 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l3));
                float angle4 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l4));
                if (angle3 < angle4)
                {
                    angle3 = angle3 + 360;
                }
                float angle33 = Math.Abs(angle3 - angle4);
                float angle22 = angle33 / 32.0f;//弧度差

                // Angles come from the inner endpoints rather than the outer ones, so the inner
                // arc spans the inner corners.
                for (int i = 32; i >= 0; i--)
                {
                    double tempx1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle4 + i * angle22);
                    Vector2d pIn3 = new Vector2d(inRad * Math.Cos(tempx1), inRad * Math.Sin(tempx1));
                    pts.Add(pIn3 + arcCenterPtWorldInner);
                }
                return pts;
            }

            #endregion
            // Non-positive height uses the same lifted-centre construction as GetArcBarOutPt.
            Vector2d pt = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM + barWidthM);
            pttOut = VirtualSunHouseHelper.GetLineUpPt(pOut1, pOut2, pLine, heightM);
            arcCenterPtWorldInner = VirtualSunHouseHelper.GetArcCenterPt(pOut1, pt, pOut2);
            outRadiusInner = Vector2.Distance(arcCenterPtWorldInner, pttOut);
            inRad = outRadiusInner - barWidthM;

            // Here the sweep starts at the inner start point's angle and uses the plain absolute
            // difference of the inner angles.
            Vector2 l5 = (pIn1 - arcCenterPtWorldInner), l6 = (pIn2 - arcCenterPtWorldInner);
            float angle5 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l5));
            float angle6 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori0, l6));
            float ang1 = Math.Abs(angle5 - angle6);
            float angle01 = ang1 / 32.0f;//弧度差

            // Thirty-two points (i = 0 to 31) placed at radius outRadiusInner around the local
            // centre.
            for (int i = 0; i < 32; i++)
            {
                double tempx1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle5 + i * angle01);
                Vector2d pOut3 = new Vector2d(outRadiusInner * Math.Cos(tempx1), outRadiusInner * Math.Sin(tempx1));
                pts.Add(pOut3 + arcCenterPtWorldInner);
            }

            return pts;

        }

        /// <summary>
        /// 构造矩形
        /// </summary>
        protected void ReCalVertices_Rectangle()
        {
            // Builds the flat quad first. In three-dimensional mode every array is then replaced
            // by the slab version below.
            this.vertices = new Vector3d[4];
            this.outLineVertices = new Vector3d[4];
            this.normals = new Vector3d[4];

            //扣条 左侧正方向是出，右侧负方向是入
            //triangles 矩形由的两个三角形索引下标
            this.triangles = new int[6] { 0, 1, 2,
                                                    3, 0, 2};


            this.uvs = new Vector2d[4];//顶点的贴图坐标
            // Vertices are stored relative to the bar centre set in Cal, so the mesh is positioned
            // by centerPt elsewhere.
            Vector3d offset = new Vector3d(this.centerPt.x, this.centerPt.y, 0);

            // Corners come from the frame's lap-adjusted point groups, not the raw outer and inner
            // points, so joint trimming at the ends is already applied. startIndex and endIndex
            // must be valid indices into all four groups.
            this.vertices[0] = this.outLineVertices[0] = ownFrame.PtOutLapStartGroup[startIndex] - offset;//左上
            this.vertices[1] = this.outLineVertices[1] = ownFrame.PtOutLapEndGroup[endIndex] - offset;//右上
            this.vertices[2] = this.outLineVertices[2] = ownFrame.PtInLapEndGroup[endIndex] - offset;//右下
            this.vertices[3] = this.outLineVertices[3] = ownFrame.PtInLapStartGroup[startIndex] - offset;//左下

            DestMath.UnitPoint pTL = new DestMath.UnitPoint(vertices[0].x, vertices[0].y);
            DestMath.UnitPoint pTR = new DestMath.UnitPoint(vertices[1].x, vertices[1].y);
            DestMath.UnitPoint pDR = new DestMath.UnitPoint(vertices[2].x, vertices[2].y);
            DestMath.UnitPoint pDL = new DestMath.UnitPoint(vertices[3].x, vertices[3].y);
            // The outer edge is used as the reference line for UV lengths.
            var line = new DestMath.Line(pTL, pTR);


            //贴图坐标
            this.uvs = new Vector2d[] {
                                                                                                                                                                                                                                                             new Vector2d(0, 0),
                                                                                                                                                                                                                                                             new Vector2d(0, Vector2d.Distance(vertices[0],vertices[1])),
                                                                                                                                                                                                                                                             new Vector2d(1, Vector2d.Distance(vertices[0],new Vector2d( line.GetProjectction(pDR).X,line.GetProjectction(pDR).Y))),
                                                                                                                                                                                                                                                             new Vector2d(1, Vector2d.Distance(vertices[0],new Vector2d( line.GetProjectction(pDL).X,line.GetProjectction(pDL).Y)))
                                                                                                                                                                                                                                                           };
            // Three-dimensional mode extrudes the quad into 6 faces of 4 vertices each: 24
            // vertices and 36 triangle indices.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {

                int polyNum2 = 4 * 9;
                this.vertices = new Vector3d[6 * 4];//6个面上的4个顶点

                this.normals = new Vector3d[6 * 4];
                this.uvs = new Vector2d[6 * 4];//6个面顶点的贴图坐标

                this.triangles = new int[polyNum2];//扣条
                int tempTriangle = 0;
                // Every face gets the same two-triangle pattern, offset by 4 vertices per face.
                for (int i = 0; i < polyNum2; i += 6)
                {
                    this.triangles[i] = tempTriangle;
                    this.triangles[i + 1] = tempTriangle + 1;
                    this.triangles[i + 2] = tempTriangle + 2;

                    this.triangles[i + 3] = tempTriangle + 3;
                    this.triangles[i + 4] = tempTriangle;
                    this.triangles[i + 5] = tempTriangle + 2;

                    tempTriangle += 4;
                }
                // Subtracting offset1 and offset2 puts the two Z faces at -(zPos + halfZLength)
                // and -(zPos - halfZLength). With zPos at 0 they sit at z = -0.05 and +0.05.
                Vector3d offset1 = new Vector3d(this.centerPt.x, this.centerPt.y, zPos + halfZLength);
                Vector3d offset2 = new Vector3d(this.centerPt.x, this.centerPt.y, zPos - halfZLength);

                this.vertices[0] = ownFrame.PtOutLapStartGroup[startIndex] - offset1;//左前
                this.vertices[1] = ownFrame.PtOutLapEndGroup[endIndex] - offset1;//右前
                this.vertices[2] = ownFrame.PtInLapEndGroup[endIndex] - offset1;//右后
                this.vertices[3] = ownFrame.PtInLapStartGroup[startIndex] - offset1;//左后

                // The second face lists its corners in the opposite order to the first, so its
                // triangles face the other way.
                this.vertices[4] = ownFrame.PtOutLapEndGroup[endIndex] - offset2;//右前
                this.vertices[5] = ownFrame.PtOutLapStartGroup[startIndex] - offset2;//左前
                this.vertices[6] = ownFrame.PtInLapStartGroup[startIndex] - offset2;//左后
                this.vertices[7] = ownFrame.PtInLapEndGroup[endIndex] - offset2;//右后

                // Vertices 8 to 23 reuse corners of the two Z faces to form the four side faces.
                // Each side face pairs an edge of the first Z face with the matching edge of the
                // second.
                this.vertices[8] = vertices[5];
                this.vertices[9] = vertices[4];
                this.vertices[10] = vertices[1];
                this.vertices[11] = vertices[0];

                this.vertices[12] = vertices[3];
                this.vertices[13] = vertices[2];
                this.vertices[14] = vertices[7];
                this.vertices[15] = vertices[6];

                this.vertices[16] = vertices[1];
                this.vertices[17] = vertices[4];
                this.vertices[18] = vertices[7];
                this.vertices[19] = vertices[2];

                this.vertices[20] = vertices[5];
                this.vertices[21] = vertices[0];
                this.vertices[22] = vertices[3];
                this.vertices[23] = vertices[6];

                // Each face's four vertices share one fixed axis normal: back, forward, left,
                // right, up and down for faces 0 to 5.
                for (int i = 0; i < this.normals.Length; i += 4)
                {
                    this.normals[i] = Vector3d.zero;
                }
                this.normals[0] = Vector3.back;
                this.normals[1] = Vector3.back;
                this.normals[2] = Vector3.back;
                this.normals[3] = Vector3.back;

                this.normals[4] = Vector3.forward;
                this.normals[5] = Vector3.forward;
                this.normals[6] = Vector3.forward;
                this.normals[7] = Vector3.forward;

                this.normals[8] = Vector3.left;
                this.normals[9] = Vector3.left;
                this.normals[10] = Vector3.left;
                this.normals[11] = Vector3.left;

                this.normals[12] = Vector3.right;
                this.normals[13] = Vector3.right;
                this.normals[14] = Vector3.right;
                this.normals[15] = Vector3.right;

                this.normals[16] = Vector3.up;
                this.normals[17] = Vector3.up;
                this.normals[18] = Vector3.up;
                this.normals[19] = Vector3.up;

                this.normals[20] = Vector3.down;
                this.normals[21] = Vector3.down;
                this.normals[22] = Vector3.down;
                this.normals[23] = Vector3.down;

                // All six faces start from the flat quad's UVs. The U values of selected vertices
                // are then overwritten so the faces unroll side by side.
                uvs[0] = uvs[4] = uvs[8] = uvs[12] = uvs[16] = uvs[20] = new Vector2d(0, 0);
                uvs[1] = uvs[5] = uvs[9] = uvs[13] = uvs[17] = uvs[21] = new Vector2d(0, Vector2d.Distance(vertices[0], vertices[1]));
                uvs[2] = uvs[6] = uvs[10] = uvs[14] = uvs[18] = uvs[22] = new Vector2d(1, Vector2d.Distance(vertices[0], new Vector2d(line.GetProjectction(pDR).X, line.GetProjectction(pDR).Y)));
                uvs[3] = uvs[7] = uvs[11] = uvs[15] = uvs[19] = uvs[23] = new Vector2d(1, Vector2d.Distance(vertices[0], new Vector2d(line.GetProjectction(pDL).X, line.GetProjectction(pDL).Y)));

                // tt1 is the bar's width across, measured from the inner-left corner to its
                // projection on the outer edge. tt2 is the total unrolled width: two widths plus
                // the full thickness. Example: tt1 0.1 and halfZLength 0.05 give tt2 0.3 and U
                // steps of 0, 0.333, 0.5, 0.833 and 1.
                double tt1 = Vector2d.Distance(vertices[3], new Vector2d(line.GetProjectction(pDL)));
                double tt2 = tt1 * 2 + halfZLength * 2;

                uvs[0].x = uvs[1].x = 0;
                uvs[2].x = uvs[3].x = uvs[12].x = uvs[13].x = tt1 / tt2;
                uvs[6].x = uvs[7].x = uvs[14].x = uvs[15].x = (tt1 + halfZLength) / tt2;
                uvs[4].x = uvs[5].x = uvs[8].x = uvs[9].x = (tt1 * 2 + halfZLength) / tt2;
                uvs[10].x = uvs[11].x = 1f;
            }
        }

        /// <summary>
        /// 构造弧形
        /// </summary>
        protected void ReCalVertices_Arc()
        {
            //弧杆 左侧正方向是出，右侧负方向是入
            int vertexCount = 4 * 32;//面上的顶点数
            this.normals = new Vector3d[vertexCount];

            this.triangles = new int[6 * 32];//扣条
            this.uvs = new Vector2d[vertexCount];//顶点的贴图坐标

            #region 做顶部弧形的杆

            #region 计算俯视图的贴图映射
            // outVertices holds the flat 32-quad arc relative to centerPt. It feeds both the
            // two-dimensional mesh and the three-dimensional extrusion.
            Vector3d[] outVertices = new Vector3d[vertexCount];
            Vector2d pOut11 = GetOutPosition(startIndex);
            Vector2d pOut22 = GetOutPosition(endIndex);
            Vector2d pIn11 = GetInPosition(startIndex);
            Vector2d pIn22 = GetInPosition(endIndex);

            Vector2d pLine = 0.5 * (pOut11 + pOut22);
            // Stores the same arc centre, top point and radius as GetArcBarOutPt, so the arc
            // length properties stay valid after a rebuild.
            this.topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pOut11, pOut22, pLine, heightM);
            arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pOut11, topPtWorld, pOut22);
            this.outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
            double inRad = outRadiusM - barWidthM;

            // Positive height: segments run from i = 32 down to 1, each joining the angle for i to
            // the angle for i - 1.
            if (heightM > 0)
            {
                Vector2 ori11 = new Vector2(1, 0);
                Vector2 l11 = pOut11 - arcCenterPtWorld, l22 = pOut22 - arcCenterPtWorld;
                float angle11 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l11));
                float angle22 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l22));
                // Same 360 wrap as in GetArcBarOutPt, so the outer and inner sweeps are positive
                // even when the endpoints straddle 0 degrees.
                if (angle11 < angle22)
                {
                    angle11 = angle11 + 360;
                }
                float angle111 = Math.Abs(angle11 - angle22);
                float angle05 = angle111 / 32.0f;//弧度差

                Vector2 l33 = (pIn11 - arcCenterPtWorld), l44 = (pIn22 - arcCenterPtWorld);
                float angle33 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l33));
                float angle44 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l44));
                if (angle33 < angle44)
                {
                    angle33 = angle33 + 360;
                }
                float angle333 = Math.Abs(angle33 - angle44);
                float angle055 = angle333 / 32.0f;//弧度差

                int counts1 = 0;
                for (int i = 32; i > 0; i--)
                {
                    double temp1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle22 + i * angle05);
                    double temp2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle22 + (i-1) * angle05);

                    double tempx2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle44 + i * angle055);
                    double tempx22 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle44 + (i-1) * angle055);


                    // The local names do not match their radii. Each quad is stored as inner
                    // radius at i, outer radius at i, outer radius at i - 1, and inner radius at i
                    // - 1.
                    Vector2d pOut33 = new Vector2d(outRadiusM * Math.Cos(temp1), outRadiusM * Math.Sin(temp1));
                    Vector2d pIn33 = new Vector2d(inRad * Math.Cos(tempx2), inRad * Math.Sin(tempx2));


                    Vector2d pOut44 = new Vector2d(inRad * Math.Cos(tempx22), inRad * Math.Sin(tempx22));
                    Vector2d pIn44 = new Vector2d(outRadiusM * Math.Cos(temp2), outRadiusM * Math.Sin(temp2));

                    outVertices[counts1] = pIn33 + arcCenterPtWorld-centerPt;
                    outVertices[counts1 + 1] = pOut33 + arcCenterPtWorld - centerPt;
                    outVertices[counts1 + 2] = pIn44 + arcCenterPtWorld - centerPt;
                    outVertices[counts1 + 3] = pOut44 + arcCenterPtWorld - centerPt;

                    // V is arc length from the start endpoint: radius times the angle in radians
                    // between the corner and the start radius vector. U is 1 on inner-radius
                    // corners and 0 on outer ones. Example: a corner 45 degrees from the start on
                    // radius 2 gets V of about 1.571.
                    Vector2 touvs = (pOut11 - arcCenterPtWorld);
                    float uvs1 = (float)(inRad * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1].x,outVertices[counts1].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs2 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1 + 1].x, outVertices[counts1 + 1].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs3 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1+2].x,outVertices[counts1 + 2].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs4 = (float)(inRad * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1 + 3].x, outVertices[counts1 + 3].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    uvs[counts1] = new Vector2d(1, uvs1);
                    uvs[counts1 + 1] = new Vector2d(0, uvs2);
                    uvs[counts1 + 2] = new Vector2d(0, uvs3);
                    uvs[counts1 + 3] = new Vector2d(1, uvs4);
                    counts1 += 4;
                }

                // The outline walks slot 1 of each quad (33 points with the last quad's slot 2),
                // then slot 3 of each quad back to the first, plus that quad's slot 0. This gives
                // 66 points around the arc.
                List<Vector3d> lForOut = new List<Vector3d>();
                int nextCount = 0;
                for (int i = 0; i < 32; i++)
                {
                    lForOut.Add(outVertices[nextCount + 1]);
                    if (i == 32 - 1)
                    {
                        lForOut.Add(outVertices[nextCount + 2]);
                     }
                    nextCount += 4;
                }
                int tempCert = 32 - 1;
                int nextCert = outVertices.Length - 4;
                for (int i = tempCert; i >= 0; i--)
                {
                    lForOut.Add(outVertices[nextCert + 3]);
                    if (i == 0)
                    {
                        lForOut.Add(outVertices[nextCert]);
                    }
                    nextCert -= 4;
                }
                outLineVertices = lForOut.ToArray();
            }
            else
            {
                // Non-positive height uses the lifted centre through heightM plus barWidthM. It
                // reassigns the same stored fields that the positive branch sets.
                Vector2d pt = VirtualSunHouseHelper.GetLineUpPt(pOut11, pOut22, pLine, heightM + barWidthM);
                topPtWorld = VirtualSunHouseHelper.GetLineUpPt(pOut11, pOut22, pLine, heightM);
                arcCenterPtWorld = VirtualSunHouseHelper.GetArcCenterPt(pOut11, pt, pOut22);
                this.outRadiusM = Vector2.Distance(arcCenterPtWorld, topPtWorld);
                inRad = outRadiusM - barWidthM;

                Vector2 ori11 = new Vector2(1, 0);
                Vector2 l55 = (pOut11 - arcCenterPtWorld), l66 = (pOut22 - arcCenterPtWorld);
                float angle55 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l55));
                float angle66 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l66));
                // Plain absolute sweeps are used for both the outer and inner angle pairs, with no
                // 360 wrap.
                float ang1 = Math.Abs(angle55 - angle66);
                float angle015 = ang1 / 32.0f;//弧度差


                Vector2 l555 = (pIn11 - arcCenterPtWorld), l666 = (pIn22 - arcCenterPtWorld);
                float angle555 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l555));
                float angle666 = VirtualSunHouseHelper.CalAngle(VirtualSunHouseHelper.AngleBetween(ori11, l666));
                float ang1222 = Math.Abs(angle555 - angle666);
                float angle0455 = ang1222 / 32.0f;//弧度差

                int counts1 = 0;
                // Segments run from i = 0 to 31, each joining angle i to angle i + 1.
                for (int i = 0; i < 32; i++)
                {
                    double temp1 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle55 + i * angle015);
                    double temp2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle55 + (i + 1) * angle015);

                    double tempx2 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle555 + i * angle0455);
                    double tempx22 = VirtualSunHouseHelper.ConvertDegreesToRadians(angle555 + (i + 1) * angle0455);


                    // Quads here are stored as outer radius at the inner angle i, inner radius at
                    // the outer angle i, inner radius at i + 1, and outer radius at i + 1.
                    Vector2d pOut33 = new Vector2d(outRadiusM * Math.Cos(tempx2), outRadiusM * Math.Sin(tempx2));
                    Vector2d pIn33 = new Vector2d(inRad * Math.Cos(temp1), inRad * Math.Sin(temp1));


                    Vector2d pOut44 = new Vector2d(outRadiusM * Math.Cos(tempx22), outRadiusM * Math.Sin(tempx22));
                    Vector2d pIn44 = new Vector2d(inRad * Math.Cos(temp2), inRad * Math.Sin(temp2));

                    outVertices[counts1] = pOut33 + arcCenterPtWorld - centerPt;
                    outVertices[counts1 + 1] = pIn33 + arcCenterPtWorld - centerPt;
                    outVertices[counts1 + 2] = pIn44 + arcCenterPtWorld - centerPt;
                    outVertices[counts1 + 3] = pOut44 + arcCenterPtWorld - centerPt;
                    // The UV rule is the same as in the positive branch, applied by slot: U is 1
                    // for slots 0 and 3, 0 for slots 1 and 2, and V is radius times the angle to
                    // the start radius vector.
                    Vector2 touvs = (pOut11 - arcCenterPtWorld);
                    float uvs1 = (float)(inRad * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1].x, outVertices[counts1].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs2 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1 + 1].x, outVertices[counts1 + 1].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs3 = (float)(outRadiusM * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1 + 2].x, outVertices[counts1 + 2].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    float uvs4 = (float)(inRad * VirtualSunHouseHelper.ConvertDegreesToRadians(
                        VirtualSunHouseHelper.AngleBetween(new Vector2d(outVertices[counts1 + 3].x, outVertices[counts1 + 3].y) + centerPt - arcCenterPtWorld, touvs)
                        ));
                    uvs[counts1] = new Vector2d(1, uvs1);
                    uvs[counts1 + 1] = new Vector2d(0, uvs2);
                    uvs[counts1 + 2] = new Vector2d(0, uvs3);
                    uvs[counts1 + 3] = new Vector2d(1, uvs4);

                    counts1 += 4;
                }
                // Uses the same 66-point outline walk as the positive branch.
                List<Vector3d> lForOut = new List<Vector3d>();
                int nextCount = 0;
                for (int i = 0; i < 32; i++)
                {
                    lForOut.Add(outVertices[nextCount + 1]);
                    if (i == 32 - 1)
                    {
                        lForOut.Add(outVertices[nextCount + 2]);
                    }
                    nextCount += 4;
                }
                int tempCert = 32 - 1;
                int nextCert = outVertices.Length - 4;
                for (int i = tempCert; i >= 0; i--)
                {
                    lForOut.Add(outVertices[nextCert + 3]);
                    if (i == 0)
                    {
                        lForOut.Add(outVertices[nextCert]);
                    }
                    nextCert -= 4;
                }
                outLineVertices = lForOut.ToArray();
            }
            #endregion

            // Three-dimensional mode turns each of the 32 quads into 6 faces of 4 vertices: 768
            // vertices and 1152 triangle indices in total.
            if (VirtualSunHouseHelper.GALSARENShowMode == ShowMode.ThreeDMode)
            {

                vertexCount = 6 * 32 * 4;//面上的顶点数
                this.vertices = new Vector3d[vertexCount];
                this.normals = new Vector3d[vertexCount];
                this.triangles = new int[6 * 32 * 6];//扣条

                #region 计算立体图的贴图映射


                Vector3d[] verticesAll = new Vector3d[vertexCount];
                Vector2d[] uvsAll = new Vector2d[vertexCount];

                // Unlike the rectangle builder, these offsets are added, so the two Z faces sit at
                // zPos minus and plus halfZLength.
                Vector3d offset1 = new Vector3d(0, 0, zPos - halfZLength);
                Vector3d offset2 = new Vector3d(0, 0, zPos + halfZLength);
                int counts1 = 0;
                int counts11 = 0;
                // Steps through the flat quads 4 at a time, writing 24 slab vertices per quad.
                // Faces come in the same order as the rectangle slab: two Z faces, then four side
                // faces built from their corners.
                for (int i = 0; i < outVertices.Length; i += 4)
                {
                    verticesAll[counts11] = outVertices[i] + offset1;
                    verticesAll[counts11 + 1] = outVertices[i + 1] + offset1;
                    verticesAll[counts11 + 2] = outVertices[i + 2] + offset1;
                    verticesAll[counts11 + 3] = outVertices[i + 3] + offset1;

                    verticesAll[counts11 + 4] = outVertices[i + 1] + offset2;
                    verticesAll[counts11 + 5] = outVertices[i] + offset2;
                    verticesAll[counts11 + 6] = outVertices[i + 3] + offset2;
                    verticesAll[counts11 + 7] = outVertices[i + 2] + offset2;


                    verticesAll[counts11 + 8] = verticesAll[counts11 + 5];
                    verticesAll[counts11 + 9] = verticesAll[counts11 + 4];
                    verticesAll[counts11 + 10] = verticesAll[counts11 + 1];
                    verticesAll[counts11 + 11] = verticesAll[counts11 + 0];

                    verticesAll[counts11 + 12] = verticesAll[counts11 + 3];
                    verticesAll[counts11 + 13] = verticesAll[counts11 + 2];
                    verticesAll[counts11 + 14] = verticesAll[counts11 + 7];
                    verticesAll[counts11 + 15] = verticesAll[counts11 + 6];


                    verticesAll[counts11 + 16] = verticesAll[counts11 + 1];
                    verticesAll[counts11 + 17] = verticesAll[counts11 + 4];
                    verticesAll[counts11 + 18] = verticesAll[counts11 + 7];
                    verticesAll[counts11 + 19] = verticesAll[counts11 + 2];

                    verticesAll[counts11 + 20] = verticesAll[counts11 + 5];
                    verticesAll[counts11 + 21] = verticesAll[counts11 + 0];
                    verticesAll[counts11 + 22] = verticesAll[counts11 + 3];
                    verticesAll[counts11 + 23] = verticesAll[counts11 + 6];

                    // The flat UVs of each quad are copied onto all six faces. The second Z face
                    // swaps pairs to match its reversed corner order.
                    uvsAll[counts11] = uvs[counts1];
                    uvsAll[counts11 + 1] = uvs[counts1 + 1];
                    uvsAll[counts11 + 2] = uvs[counts1 + 2];
                    uvsAll[counts11 + 3] = uvs[counts1 + 3];

                    uvsAll[counts11 + 4] = uvs[counts1 + 1];
                    uvsAll[counts11 + 5] = uvs[counts1];
                    uvsAll[counts11 + 6] = uvs[counts1 + 3];
                    uvsAll[counts11 + 7] = uvs[counts1 + 2];


                    uvsAll[counts11 + 8] = uvs[counts1];
                    uvsAll[counts11 + 9] = uvs[counts1 + 1];
                    uvsAll[counts11 + 10] = uvs[counts1 + 2];
                    uvsAll[counts11 + 11] = uvs[counts1 + 3];

                    uvsAll[counts11 + 12] = uvs[counts1 + 0];
                    uvsAll[counts11 + 13] = uvs[counts1 + 1];
                    uvsAll[counts11 + 14] = uvs[counts1 + 2];
                    uvsAll[counts11 + 15] = uvs[counts1 + 3];

                    uvsAll[counts11 + 16] = uvs[counts1 + 0];
                    uvsAll[counts11 + 17] = uvs[counts1 + 1];
                    uvsAll[counts11 + 18] = uvs[counts1 + 2];
                    uvsAll[counts11 + 19] = uvs[counts1 + 3];

                    uvsAll[counts11 + 20] = uvs[counts1 + 0];
                    uvsAll[counts11 + 21] = uvs[counts1 + 1];
                    uvsAll[counts11 + 22] = uvs[counts1 + 2];
                    uvsAll[counts11 + 23] = uvs[counts1 + 3];
                    counts1 += 4;
                    counts11 += 24;
                }

                // Clones are assigned so the mesh arrays are separate from the working buffers.
                this.vertices = verticesAll.Clone() as Vector3d[];
                uvs = uvsAll.Clone() as Vector2d[];





                // Every segment gets the same six fixed axis normals, in face order back, forward,
                // left, right, up, down.
                for (int i = 0; i < this.vertices.Length; i += 4 * 6)
                {
                    this.normals[i] = Vector3d.back;
                    this.normals[i + 1] = Vector3d.back;
                    this.normals[i + 2] = Vector3d.back;
                    this.normals[i + 3] = Vector3d.back;

                    this.normals[i + 4] = Vector3d.forward;
                    this.normals[i + 5] = Vector3d.forward;
                    this.normals[i + 6] = Vector3d.forward;
                    this.normals[i + 7] = Vector3d.forward;

                    this.normals[i + 8] = Vector3d.left;
                    this.normals[i + 9] = Vector3d.left;
                    this.normals[i + 10] = Vector3d.left;
                    this.normals[i + 11] = Vector3d.left;

                    this.normals[i + 12] = Vector3d.right;
                    this.normals[i + 13] = Vector3d.right;
                    this.normals[i + 14] = Vector3d.right;
                    this.normals[i + 15] = Vector3d.right;

                    this.normals[i + 16] = Vector3d.up;
                    this.normals[i + 17] = Vector3d.up;
                    this.normals[i + 18] = Vector3d.up;
                    this.normals[i + 19] = Vector3d.up;

                    this.normals[i + 20] = Vector3d.down;
                    this.normals[i + 21] = Vector3d.down;
                    this.normals[i + 22] = Vector3d.down;
                    this.normals[i + 23] = Vector3d.down;
                }
                #endregion
            }
            else
            {
                // Two-dimensional mode uses the flat quads directly, and every normal points back.
                this.vertices = outVertices.Clone() as Vector3d[];
                this.uvs = uvs.Clone() as Vector2d[];
                for (int i = 0; i < outVertices.Length; i++)
                {
                    normals[i] = Vector3.back;
                }
            }
            // Shared triangle fill for both modes. The array length set earlier (192 or 1152)
            // decides how many quads get the two-triangle pattern, offset 4 vertices per quad.
            int polyNum = this.triangles.Length;

            int tempTriangle = 0;
            for (int i = 0; i < polyNum; i += 6)
            {
                this.triangles[i] = tempTriangle;
                this.triangles[i + 1] = tempTriangle + 1;
                this.triangles[i + 2] = tempTriangle + 2;

                this.triangles[i + 3] = tempTriangle + 3;
                this.triangles[i + 4] = tempTriangle;
                this.triangles[i + 5] = tempTriangle + 2;
                tempTriangle += 4;
            }
            #endregion
        }
        /// <summary>
        /// 检查段线是否交叉
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public bool IsIntersection(Vector2d p1, Vector2d p2)
        {
            // Tests the input against the bar's centre line from p1M to p2M, so Cal must have run
            // first.
            Vector2d p1_2 = this.p1M;
            Vector2d p2_2 = this.p2M;


            if (IsArcBar())
            {
                // Arc bars are tested against the centre-line circle at radius outRadiusM minus
                // half the bar width. With no hit the answer is false.
                int interCount = VirtualSunHouseHelper.GetLineInterCircleCount(p1, p2, arcCenterPtWorld, (outRadiusM - 0.5 * barWidthM) * (outRadiusM - 0.5 * barWidthM));
                if (interCount == 0)
                {
                    return false;
                }

                Vector2d p1Out = Vector2d.zero, p2Out = Vector2d.zero;
                VirtualSunHouseHelper.LineInterCircle(p1, p2, arcCenterPtWorld, (outRadiusM - 0.5 * barWidthM) * (outRadiusM - 0.5 * barWidthM), ref p1Out, ref p2Out);
                Vector2d outPt = Vector2d.zero;
                // Picks a crossing point with the same rule as AutoUpdateAdsorptiveRange: nearer
                // the origin for one hit, farther from p1 for two.
                if (interCount == 1)
                {
                    outPt = (p1Out.magnitude < p2Out.magnitude ? p1Out : p2Out);
                }
                else if (interCount == 2)
                {
                    outPt = (Vector2d.Distance(p1, p1Out) > Vector2d.Distance(p1, p2Out) ? p1Out : p2Out);
                }
                // The full circle extends beyond the bar. A crossing counts only if it lies on the
                // same side of the chord p1M to P2M as the arc's top point, which places it on the
                // drawn arc.
                if (!VirtualSunHouseHelper.IsSameSide(this.p1M, this.P2M, topPtWorld, outPt))
                {
                    return false;
                }
                return true;
            }

            // For straight bars, an intersection result at the origin is treated as no
            // intersection.
            Vector2d vec = VirtualSunHouseHelper.GetIntersection(p1, p2, p1_2, p2_2);
            if (Vector2d.Distance(vec, Vector2d.zero) < VirtualSunHouseHelper.FloatEpsilon)
            {
                return false;

            }
            //如果 不相交
            if (Math.Abs(Vector2d.Distance(p1_2, p2_2) - (Vector2d.Distance(p1_2, vec) + Vector2d.Distance(p2_2, vec))) > VirtualSunHouseHelper.FloatEpsilon)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 高度设定器
        /// </summary>
        /// <param name="value"></param>
        private void SetHeightM(double value)
        {

            Vector2d pOut1 = GetOutPosition(startIndex);
            Vector2d pOut2 = GetOutPosition(endIndex);

            // Half the outer chord is the largest rise that still gives a semicircle.
            double tempHeight = Vector2d.Distance(pOut1, pOut2) * 0.5;

            // A requested height at or above half the chord (within 1e-5) is clamped to half the
            // chord, rounded by CCMathHelper.RoundM. Example: chord 1.2 with value 0.8 gives
            // RoundM(0.6), while value 0.3 is kept. Negative values pass through unchanged.
            if (value - tempHeight > -0.00001f)
            {
                heightM = CCMathHelper.RoundM(tempHeight);
            }
            else
            {
                heightM = value;
            }

            //设定converJoinType
            if (value > 0.00001f)
            {
                ownFrame.PosPointList[startIndex].AnyBarJoinType = AnyBarJoinType.Straight45;
                ownFrame.PosPointList[endIndex].AnyBarJoinType = AnyBarJoinType.Straight45;
            }
        }

        /// <summary>
        /// 框扣条的生成

        /// </summary>
        private void SetLapVertices()
        {
            // Builds the bar quad with joint trimming applied. The trimmed corners are written
            // straight into vertices and outLineVertices, so both arrays must already hold at
            // least 4 entries.
            Vector3d pOut1 = ownFrame.PtOutGroup[startIndex];
            Vector3d pIn1 = ownFrame.PtInGroup[startIndex];

            Vector3d pOut2 = ownFrame.PtOutGroup[endIndex];
            Vector3d pIn2 = ownFrame.PtInGroup[endIndex];

            Vector3d offset = new Vector3d(this.centerPt.x, this.centerPt.y, 0);

            // Neighbour indices wrap around the outline. The local nextIndex hides the field of
            // the same name, and here it always means the point after startIndex.
            int lastIndex = startIndex - 1 < 0 ? this.PtCount - 1 : startIndex - 1;
            int currIndex = startIndex;
            int nextIndex = startIndex + 1 >= this.PtCount ? 0 : startIndex + 1;
            int nextnextIndex = nextIndex + 1 >= this.PtCount ? 0 : nextIndex + 1;



            // Trimming is skipped at an end whose neighbouring bar is an arc. FrameBarGroup is
            // indexed by point index, so it must have one bar per point.
            bool bFlag1 = ownFrame.FrameBarGroup[lastIndex].IsArcBar();
            bool bFlag2 = ownFrame.FrameBarGroup[nextIndex].IsArcBar();



            var PtOutGroup = ownFrame.PtOutGroup;
            var PtInGroup = ownFrame.PtInGroup;

            // Only the current point's joint type (posPt2) decides the trimming at both ends.
            var posPt1 = ownFrame.PosPointList[lastIndex];
            var posPt2 = ownFrame.PosPointList[currIndex];
            var posPt3 = ownFrame.PosPointList[nextIndex];
            // Vertical bar (equal X within 1e-5). StraightH moves an outer corner to where the
            // outer edge meets the neighbour's inner edge. Straight45 moves the inner corner to
            // where the inner edge meets the neighbour's outer edge.
            if (Math.Abs(PtOutGroup[currIndex].x - PtOutGroup[nextIndex].x) < 0.00001f)
            {//x相同 说明是竖线

                if (!bFlag1)
                {
                    if (posPt2.AnyBarJoinType == AnyBarJoinType.StraightH)
                    {
                        pOut1 = VirtualSunHouseHelper.GetIntersection(PtOutGroup[currIndex], PtOutGroup[nextIndex], PtInGroup[lastIndex], PtInGroup[currIndex]);
                    }
                    else if (posPt2.AnyBarJoinType == AnyBarJoinType.Straight45)
                    {
                        pIn1 = VirtualSunHouseHelper.GetIntersection(PtInGroup[currIndex], PtInGroup[nextIndex], PtOutGroup[lastIndex], PtOutGroup[currIndex]);
                    }

                }

                // The far end uses the same rule against the bar that follows, built from the next
                // and next-next points.
                if (!bFlag2)
                {
                    if (posPt2.AnyBarJoinType == AnyBarJoinType.StraightH)
                    {
                        pOut2 = VirtualSunHouseHelper.GetIntersection(PtOutGroup[currIndex], PtOutGroup[nextIndex], PtInGroup[nextIndex], PtInGroup[nextnextIndex]);
                    }
                    else if (posPt2.AnyBarJoinType == AnyBarJoinType.Straight45)
                    {
                        pIn2 = VirtualSunHouseHelper.GetIntersection(PtInGroup[currIndex], PtInGroup[nextIndex], PtOutGroup[nextIndex], PtOutGroup[nextnextIndex]);
                    }

                }


            }
            else if (Math.Abs(PtOutGroup[currIndex].y - PtOutGroup[nextIndex].y) < 0.00001f)
            {//y相同 说明是横线
                if (!bFlag1)
                {
                    if (posPt2.AnyBarJoinType == AnyBarJoinType.StraightH)
                    {
                        pIn1 = VirtualSunHouseHelper.GetIntersection(PtInGroup[currIndex], PtInGroup[nextIndex], PtOutGroup[lastIndex], PtOutGroup[currIndex]);
                    }
                    else if (posPt2.AnyBarJoinType == AnyBarJoinType.Straight45)
                    {
                        pOut1 = VirtualSunHouseHelper.GetIntersection(PtOutGroup[currIndex], PtOutGroup[nextIndex], PtInGroup[lastIndex], PtInGroup[currIndex]);
                    }
                }
                if (!bFlag2)
                {
                    if (posPt2.AnyBarJoinType == AnyBarJoinType.StraightH)
                    {
                        pIn2 = VirtualSunHouseHelper.GetIntersection(PtInGroup[currIndex], PtInGroup[nextIndex], PtOutGroup[nextIndex], PtOutGroup[nextnextIndex]);
                    }
                    else if (posPt2.AnyBarJoinType == AnyBarJoinType.Straight45)
                    {
                        pOut2 = VirtualSunHouseHelper.GetIntersection(PtOutGroup[currIndex], PtOutGroup[nextIndex], PtInGroup[nextIndex], PtInGroup[nextnextIndex]);
                    }
                }
            }

            // Corners are stored relative to centerPt in the same top-left, top-right,
            // bottom-right, bottom-left order as ReCalVertices_Rectangle. The triangle indices
            // from that builder therefore still apply.
            this.vertices[0] = this.outLineVertices[0] = pOut1 - offset;//左上
            this.vertices[1] = this.outLineVertices[1] = pOut2 - offset;//右上
            this.vertices[2] = this.outLineVertices[2] = pIn2 - offset;//右下
            this.vertices[3] = this.outLineVertices[3] = pIn1 - offset;//左下
        }
    }
}
