/*
 * Abstract base for straight and arc bars inside a frame, giving the frame code shared geometry
 * helpers. A bar is straight when heightM is near zero and an arc otherwise, and the intersection
 * helpers branch on that test. For an arc they intersect with the circle through the bar's width
 * centre, and for a straight bar with the p1M–p2M line. Bars attached at this bar's start or end
 * are kept in subMinList and subMaxList. UpdateVector drags their touching ends along when this
 * bar moves, and ReCal rebuilds them after this bar.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>扇形梃梁类型(简化构件类，为外框提供计算函数)</summary>
    public abstract class BarBase: GALSARENDrawBase
    {
        #region 成员
        /// <summary>梃梁宽度(m)</summary>
        protected double barWidthM;
        /// <summary>梃梁高度(m)</summary>
        protected double heightM;
        /// <summary>内侧边长高度(m)</summary>
        protected double inHeightM;
        /// <summary>扇形弧分段数(个)</summary>
        protected const int segments = 32;
        /// <summary>梃梁类型</summary>
        protected AnyBarType barType;
        /// <summary>上点，专门用于计算中折线的中点玻璃</summary>
        protected Vector2d topPtWorld;
        /// <summary>弧心坐标(m)</summary>
        protected Vector2d arcCenterPtWorld;
        /// <summary>弧外圆半径(m)</summary>
        protected double outRadiusM;
        protected BarBase minBar;
        protected BarBase maxBar;
        /// <summary>
        /// Bars whose start end (p1MVector) lies on this bar; UpdateVector moves that end when this
        /// bar's vectors change.
        /// </summary>
        protected List<BarBase> subMinList;
        /// <summary>
        /// Bars whose end (p2MVector) lies on this bar; UpdateVector moves that end when this bar's
        /// vectors change.
        /// </summary>
        protected List<BarBase> subMaxList;

        #endregion

        #region 属性
        public BarBase(double heightM, double barWidthM)
        {
            this.barWidthM = barWidthM;
            this.heightM = heightM;
            // Both lists start empty rather than null, so UpdateVector and ReCal can iterate them
            // without checks.
            subMinList = new List<BarBase>();
            subMaxList = new List<BarBase>();
        }
        /// <summary>梃梁高度(m)</summary>
        virtual public double HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }
        /// <summary>构件宽（m）</summary>
        public double BarWidthM
        {
            get { return barWidthM; }
            set { barWidthM = value; }
        }
        /// <summary>构件宽(mm)</summary>
        public double BarWidthMM
        {
            get { return barWidthM * 1000; }
            // The factor is a float literal, so the stored metres carry float rounding; for
            // example, 60 mm stores about 0.06 m.
            set { barWidthM = value * 0.001f; }
        }
        /// <summary>靠近起点梃</summary>
        public BarBase MinBar
        {
            get { return minBar; }
            set { minBar = value; }
        }
        /// <summary>靠近终点梃</summary>
        public BarBase MaxBar
        {
            get { return maxBar; }
            set { maxBar = value; }
        }
        /// <summary>靠近起点端的连接梃,最大值应大于等于3</summary>
        public List<BarBase> SubMinList
        {
            get { return subMinList; }
        }
        /// <summary>靠近终点端的连接梃,最大值应大于等于3</summary>
        public List<BarBase> SubMaxList
        {
            get { return subMaxList; }
        }
        /// <summary>弧心坐标(m)</summary>
        public Vector2d ArcCenterPtWorld
        {
            get { return arcCenterPtWorld; }
            set { arcCenterPtWorld = value; }
        }
        /// <summary>上点坐标</summary>
        public Vector2d TopPtWorld
        {
            get { return topPtWorld; }
            set { topPtWorld = value; }
        }
        /// <summary>弧外圆半径(m)</summary>
        public double OutRadiusM
        {
            get { return outRadiusM; }
            set { outRadiusM = value; }
        }
        /// <summary>内侧边长高度(m)</summary>
        public double InHeightM
        {
            get { return inHeightM; }
            set { inHeightM = value; }
        }
        #endregion

        #region 方法

        /// <summary>获取弧外型线上的序号点（世界坐标系）</summary>
        /// <param name="_index">序号</param>
        virtual public Vector2d GetOutPosition(int _index)
        { return Vector2d.zero; }
        /// <summary>获取弧内型线上的序号点（世界坐标系）</summary>
        /// <param name="_index">序号</param>
        virtual public Vector2d GetInPosition(int _index)
        { return Vector2d.zero; }

        /// <summary>获取梃梁边线坐标点(m)，按顺时针逐点输出</summary>
        virtual public List<Vector2d> GetBarDoubleSidePt()
        {
            List<Vector2d> _vertices = new List<Vector2d>();
            // Both helpers must be overridden, since the base versions return null and AddRange
            // rejects a null collection; outer points come first, then inner points, giving one
            // closed outline.
            List<Vector2d> _outpts = GetBarOutSidePt(); List<Vector2d> _inpts = GetBarInSidePt();
            _vertices.AddRange(_outpts);
            _vertices.AddRange(_inpts);
            return _vertices;
        }
        /// <summary>获取梃梁外边线坐标点(m)，顺时针</summary>
        virtual public List<Vector2d> GetBarOutSidePt() { return null; }
        /// <summary>获取梃梁内边线坐标点(m)，逆时针</summary>
        virtual public List<Vector2d> GetBarInSidePt() { return null; }

        /// <summary>根据端点新1_p1到p2的直线得到在构件上截线段，该线段用于分弧内外侧，构件</summary>
        virtual public Vector2d GetIntersection(Vector2d _p1, Vector2d _p2)
        {
            Vector2d _result = Vector2d.zero;
            if (IsArcBar())
            {
                // The radius is the outer radius minus half the bar width, i.e. the circle through
                // the middle of the bar, and it is passed squared. For example, outRadiusM 2 and
                // barWidthM 0.1 give radius 1.95, passed as 3.8025.
                int _count = VirtualSunHouseHelper.GetLineInterCircleCount(_p1, _p2, arcCenterPtWorld, (outRadiusM - 0.5f * barWidthM) * (outRadiusM - 0.5f * barWidthM));
                Vector2d _interP1 = Vector2d.zero; Vector2d _interP2 = Vector2d.zero;
                VirtualSunHouseHelper.LineInterCircle(_p1, _p2, arcCenterPtWorld, (outRadiusM - 0.5f * barWidthM) * (outRadiusM - 0.5f * barWidthM), ref _interP1, ref _interP2);
                // With a single crossing, the output point nearer the world origin is taken; with
                // two, the one farther from _p1. With no crossing the result stays Vector2d.zero.
                if (_count == 1)
                {
                    _result = _interP1.magnitude < _interP2.magnitude ? _interP1 : _interP2;
                }
                else if (_count == 2)
                {
                    _result = Vector2d.Distance(_p1, _interP1) > Vector2d.Distance(_p1, _interP2) ? _interP1 : _interP2;
                }
            }
            else
            {
                // A straight bar intersects the input line with its own p1M–p2M line.
                _result = VirtualSunHouseHelper.GetIntersection(p1M, p2M, _p1, _p2);
            }

            return _result;
        }
        /// <summary>输入一条线段，判断是否吸附选中了该构件</summary>
        virtual public bool IsAdsorptiveRange(Vector2d _p1, Vector2d _p2)
        {
            // The base bar never reports a snap; subclasses decide the range.
            return false;
        }
        /// <summary>输入一条线段，判断是否吸附选中了该构件并自动调整p1m和p2m到合适位置</summary>
        virtual public Vector2d AutoUpdateAdsorptiveRange(Vector2d _p1, Vector2d _p2)
        {
            // Computes the same circle or line intersection as GetIntersection and returns it as
            // the snap point.
            Vector2d _result = Vector2d.zero;
            if (IsArcBar())
            {
                int _count = VirtualSunHouseHelper.GetLineInterCircleCount( _p1, _p2, arcCenterPtWorld, (outRadiusM - 0.5f * barWidthM) * (outRadiusM - 0.5f * barWidthM));
                Vector2d _interP1 = Vector2d.zero; Vector2d _interP2 = Vector2d.zero;
                VirtualSunHouseHelper.LineInterCircle( _p1,  _p2, arcCenterPtWorld, (outRadiusM - 0.5f * barWidthM) * (outRadiusM - 0.5f * barWidthM), ref _interP1, ref _interP2);
                if (_count == 1)
                {
                    _result = _interP1.magnitude < _interP2.magnitude ? _interP1 : _interP2;
                }
                else if (_count == 2)
                {
                    _result = Vector2d.Distance(_p1, _interP1) > Vector2d.Distance(_p1, _interP2) ? _interP1 : _interP2;
                }
            }
            else
            {
                _result = VirtualSunHouseHelper.GetIntersection(p1M, p2M, _p1, _p2);
            }
            return _result;
        }

        public virtual void UpdateVector(Vector2d _p1Vector, Vector2d _p2Vector)
        {
            // The new vectors are stored first, because the intersections below are taken against
            // this bar's updated line.
            p1MVector = _p1Vector;
            p2MVector = _p2Vector;

            // Each start-attached bar gets its p1 end moved to where its own line crosses this
            // bar's new line, keeping its p2 end. Calling UpdateVector on it passes the change on
            // to its own attached bars in turn.
            subMinList.ForEach(it =>
            {
                Vector2d _p = VirtualSunHouseHelper.GetIntersection(it.p1MVector, it.p2MVector, p1MVector, p2MVector);
                it.UpdateVector(_p, it.p2MVector);
            });
            // End-attached bars keep p1 and move their p2 end to the crossing with this bar's new
            // line.
            subMaxList.ForEach(it =>
            {
                Vector2d _p = VirtualSunHouseHelper.GetIntersection(it.p1MVector, it.p2MVector, p1MVector, p2MVector);
                it.UpdateVector(it.p1MVector, _p);
            });
        }

        public override void ReCal()
        {
            // This bar is recalculated and redrawn before its attached bars, so they are rebuilt
            // after it.
            base.ReCal();
            subMinList.ForEach(it => it.ReCal());
            subMaxList.ForEach(it => it.ReCal());
        }

        /// <summary>判断该构件是否为弧形构件</summary>
        public bool IsArcBar()
        {
            // A height within FloatEpsilon of zero, of either sign, marks a straight bar; any
            // larger magnitude marks an arc.
            return Math.Abs(heightM) > VirtualSunHouseHelper.FloatEpsilon ? true : false;
        }

        #endregion
    }
}
