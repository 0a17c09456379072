/*
 * Builds one line-press bar for each edge of a closed outline. Cal copies the outer points, insets
 * each by lineWidthM with CalPtIn, then creates a bar from point i to point i+1 (the last edge
 * wraps back to point 0) with a height from CalLinePressHeight. ReCal reuses the existing bars and
 * only refreshes their points and heights. barList is indexed by point index, so it needs at least
 * as many bars as there are outline points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Comm
{
    public class AnyLinePress : GALSARENDrawBase
    {
        /// <summary>
        /// Cal runs immediately, so both lists must be populated before construction.
        /// </summary>
        public AnyLinePress(List<BarBase> _barList, List<Vector2d> _outPtList, FrameBase _frm)
        {
            ownFrame = _frm;
            barList = _barList;
            ptOutList = _outPtList;
            this.Cal();
        }

        #region Members
        protected List<LinePressBar> linePressBarList;
        protected List<Vector2d> ptOutList;
        protected List<Vector2d> ptInList;
        protected List<BarBase> barList;

        /// <summary>
        /// Inset distance used both for computing the inner points and as each bar's width.
        /// </summary>
        protected double lineWidthM = 0.02f;
        #endregion
        #region Properties
        public List<LinePressBar> LinePressBarList
        {
            get { return linePressBarList; }
            set { linePressBarList = value; }
        }
        #endregion
        public override void Cal()
        {
            var _barList = barList;
            var _outPtList = ptOutList;
            var ptCount = _outPtList.Count;
            //计算内侧顶点坐标
            linePressBarList = new List<LinePressBar>();

            ptInList = new List<Vector2d>();
            _outPtList.ForEach(item => { ptInList.Add(item); });
            for (int i = 0; i < ptCount; i++)
            {
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, _barList, lineWidthM);
            }
            //构建不规则压线条
            for (int i = 0; i < ptCount; i++)
            {
                var mHeightM = CalLinePressHeight(ptCount, i);
                linePressBarList.Add(new LinePressBar(ownFrame, ptOutList, ptInList, i, i == ptCount - 1 ? 0 : i + 1, mHeightM, lineWidthM));
            }

            linePressBarList.ForEach(item => { item.Cal(); });
        }

        /// <summary>
        /// Only works when the outline point count still equals the bar count; otherwise it logs an
        /// error and leaves the bars unchanged.
        /// </summary>
        public override void ReCal()
        {
            var _barList = barList;
            var _outPtList = ptOutList;
            var ptCount = _outPtList.Count;
            //首先检查压线条数是否改变，如果改变则退出
            if (ptCount != linePressBarList.Count)
            {
                Debug.LogError("压线数量改变，退出处理");
                return;
            }
            for (int i = 0; i < ptCount; i++)
            {
                // Resets every inner point to its outer point, so CalPtIn below starts again from
                // the current outline.
                ptOutList[i] = ptInList[i] = _outPtList[i];
            }
            for (int i = 0; i < ptCount; i++)
            {
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, _barList, lineWidthM);
            }
            for (int i = 0; i < ptCount; i++)
            {
                var mHeightM = CalLinePressHeight(ptCount, i);
                linePressBarList[i].HeightM = mHeightM;
            }
            linePressBarList.ForEach(item => { item.ReCal(); });
        }

        /// <summary>
        /// Straight bars give 0 and arc bars start from InHeightM. For FrameBar and LeafBar arcs, a
        /// line is cast along the chord normal through the chord midpoint and intersected with the
        /// inner arc circle (radius OutRadiusM minus BarWidthM, passed squared). The intersection
        /// nearer the midpoint is used, and its distance from the midpoint is returned. With an
        /// inner radius of 1 and the midpoint 0.6 from the centre, the hits lie 0.4 and 1.6 away,
        /// giving 0.4.
        /// </summary>
        private double CalLinePressHeight(int PointCount, int i)
        {
            var heightM = barList[i].InHeightM;
            if (barList[i].IsArcBar())
            {
                if (barList[i].TypeName == "FrameBar")
                {
                    var bar = barList[i] as FrameBar;
                    if (bar != null)
                    {
                        var line = new Line(ptOutList[i], ptOutList[((i + 1) >= PointCount) ? (0) : (i + 1)]);
                        var ptUnitArc = new UnitPoint(0.5 * (ptOutList[i] + ptOutList[((i + 1) >= PointCount) ? (0) : (i + 1)]));
                        var ptArc = new Vector2d(ptUnitArc.X, ptUnitArc.Y);
                        var ptArcCenter = bar.ArcCenterPtWorld;
                        var R = bar.OutRadiusM - bar.BarWidthM;
                        Vector2d _ptA = Vector2d.zero, _ptB = Vector2d.zero;
                        VirtualSunHouseHelper.StraightLineInterCircle(ptUnitArc, ptUnitArc.Move(line.Normal * 10), ptArcCenter, R * R, ref _ptA, ref _ptB);
                        var _ptCross = Vector2d.Distance(_ptA, ptArc) < Vector2d.Distance(_ptB, ptArc) ? _ptA : _ptB;
                        heightM = Vector2d.Distance(_ptCross, ptArc);
                    }
                }
                else if (barList[i].TypeName == "LeafBar")
                {
                    // Same geometry as the FrameBar branch, but the midpoint and final distance
                    // are computed with Unity's single-precision Vector2.
                    var bar = barList[i] as LeafBar;
                    if (bar != null)
                    {
                        var line = new Line(ptOutList[i], ptOutList[((i + 1) >= PointCount) ? (0) : (i + 1)]);
                        var ptUnitArc = new UnitPoint(0.5 * (ptOutList[i] + ptOutList[((i + 1) >= PointCount) ? (0) : (i + 1)]));
                        var ptArc = new Vector2(((float)ptUnitArc.X), ((float)ptUnitArc.Y));
                        var ptArcCenter = bar.ArcCenterPtWorld;
                        var R = bar.OutRadiusM - bar.BarWidthM;
                        Vector2d _ptA = Vector2d.zero, _ptB = Vector2d.zero;
                        VirtualSunHouseHelper.StraightLineInterCircle(ptUnitArc, ptUnitArc.Move(line.Normal * 10), ptArcCenter, R * R, ref _ptA, ref _ptB);
                        var _ptCross = Vector2.Distance(_ptA, ptArc) < Vector2.Distance(_ptB, ptArc) ? _ptA : _ptB;
                        heightM = Vector2.Distance(_ptCross, ptArc);
                    }
                }
            }
            else
            {
                heightM = 0;
            }
            return heightM;
        }
        
    }
}
