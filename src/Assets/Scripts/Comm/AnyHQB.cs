/*
 * Builds a leaf (sash) outline and its glass for one hole of a frame. The hole is found by guid in
 * the owning frame's HoleInfoGroup, and its corner points become the outer outline. An inner
 * outline is offset inward by the leaf width, and one LeafBar is made per edge. Arc path points
 * are then filled, each bar computes itself, and an AnyGlass is built over the same data. Cal
 * builds everything from scratch. ReCal reuses the existing bars and glass and only works while
 * the hole keeps the same point count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意扇料绘制
    /// </summary>
    public class AnyHQB : GALSARENDrawBase
    {
        /// <summary>
        /// 玻璃体
        /// </summary>
        protected AnyGlass anyGlass;
        
        /// <summary>
        /// 扇框料集合
        /// </summary>
        protected List<BarBase> anyLeafBarList;

        /// <summary>
        /// PT Out 集合
        /// </summary>
        protected List<Vector2d> ptOutList = null;

        /// <summary>
        /// PT  In 集合
        /// </summary>
        protected List<Vector2d> ptInList = null;

        /// <summary>
        /// PT  In  路径点集合
        /// </summary>
        protected List<List<Vector2d>> ptInPathListGroup = null;

        /// <summary>
        /// 空心指定的GUID
        /// </summary>
        protected string holeIndexGuid = string.Empty;

        /// <summary>
        /// 扇框宽度M
        /// </summary>
        protected double leafWidthM = 0.1f; // 100宽度
        /// <summary>
        /// Stores the hole guid, frame and leaf width, then runs Cal at once, so the bar list and
        /// glass exist as soon as the object does. The default 0.1f is a float literal widened to
        /// double.
        /// </summary>
        public AnyHQB(string _holeIndexGuid, FrameBase _frm, double _leafWidthM = 0.1f)
        {
            typeName = this.GetType().Name;
            DrawQuationType = QuationType.HQB;

            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;

            Cal();
        }
        
        /// <summary>
        /// 扇料集合
        /// </summary>
        public List<BarBase> LeafBarList { get => anyLeafBarList; set => anyLeafBarList = value; }
        public AnyGlass AnyGlass { get => anyGlass; set => anyGlass = value; }


        private BarJoinType frameJoinType = BarJoinType.Straight45;
        public BarJoinType BarJoinType { get => frameJoinType; set => frameJoinType = value; }
        public override Vector3d DrawCenterPt3 { get => Vector3d.zero; }
        public List<Vector2d> PtOutList { get => ptOutList; set => ptOutList = value; }
        /// <summary>
        /// This is the axis-aligned bounding-box area of the outer points, not the polygon area.
        /// For example, the points (0,0), (2,0) and (1,3) give (2-0)*(3-0) = 6. It needs ptOutList
        /// to be non-empty.
        /// </summary>
        public double Area { 
            get {
                double minX = ptOutList.Min(item => item.x);
                double minZ = ptOutList.Min(item => item.y);
                double maxX = ptOutList.Max(item => item.x);
                double maxZ = ptOutList.Max(item => item.y);

                return (maxX - minX) * (maxZ - minZ);
            } 
        }

        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            // A hole with holeIndexGuid must exist in the frame's HoleInfoGroup, because subHole
            // is dereferenced with no check.
            HoleInfo subHole = this.ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);

            List<BarBase> barList = subHole.BarList;
            List<Vector2d> myPtOutList = subHole.PtList;
            int count = myPtOutList.Count;

            anyLeafBarList = new List<BarBase>();
            ptOutList = new List<Vector2d>();
            ptInList = new List<Vector2d>();
            ptInPathListGroup = new List<List<Vector2d>>();

            // Both lists start as copies of the outer points, so ptInList already has count slots
            // before the indexed writes below replace them.
            myPtOutList.ForEach(item => { ptOutList.Add(item); ptInList.Add(item); }); // 对外点集合赋值

            for (int i = 0; i < count; i += 1)
            {
                // Each inner point is derived from the whole outer list and bar list at vertex i,
                // offset by leafWidthM.
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, barList, leafWidthM);
            }

            for (int q = 0; q < count; q++)
            {
                double heightM = CalLinePressHeight(count, q);
                // Bar q runs from point q to point q+1, and the last bar wraps back to point 0 to
                // close the loop.
                anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, q, ((q == count - 1) ? 0 : q + 1), heightM, leafWidthM)); // 玻璃间隙高度等于扇料宽度

            }
            // Arc path points are filled only after every bar exists, and before each bar's own
            // Cal runs.
            CCMathHelper.GetArcPoint(anyLeafBarList, ptInList, ref ptInPathListGroup);

            anyLeafBarList.ForEach(item => item.Cal());

            anyGlass = new AnyGlass(anyLeafBarList, ptInList, ptInPathListGroup, this.ownFrame)
            {
                HalfZLength = 0.005f,
            };

        }
        /// <summary>
        /// Updates the existing bars and glass in place instead of rebuilding them, so their
        /// identities survive the change.
        /// </summary>
        public override void ReCal()
        {
            HoleInfo subHole = this.ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);

            List<BarBase> barList = subHole.BarList;
            List<Vector2d> myPtOutList = subHole.PtList;
            int count = myPtOutList.Count;

            // A changed point count aborts the update. Only Cal rebuilds the lists at a new size.
            if (count != ptOutList.Count)
            {
                Debug.LogError("扇料数量改变，退出处理");
                return;
            }

            if (AttachObject != null)
            {
                AttachObject.transform.position = DrawCenterPt3;
            }

            for (int i = 0; i < count; i += 1)
            {
                // This copies the new outer points. The inner slot is only a placeholder that the
                // next loop overwrites.
                ptOutList[i] = ptInList[i] = myPtOutList[i];
            }

            for (int i = 0; i < count; i += 1)
            {
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, barList, leafWidthM);
            }

            for (int i = 0; i < count; i += 1)
            {
                double heightM = CalLinePressHeight(count, i);
                // Only the height is pushed to each bar here. The bars recalculate after
                // GetArcPoint has refreshed the arc paths.
                anyLeafBarList[i].HeightM = heightM;
                
            }
            CCMathHelper.GetArcPoint(anyLeafBarList, ptInList, ref ptInPathListGroup);

            anyLeafBarList.ForEach(item => item.ReCal());

            anyGlass.ReCal();
        }
        
        /// <summary>
        /// 计算扇料压线和框料压线之间的高度差 - 中间插到圆弧时处理
        /// </summary>
        /// <param name="PointCount"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private double CalLinePressHeight(int PointCount, int i)
        {
            HoleInfo subHole = this.ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);

            List<BarBase> barList = subHole.BarList;

            // The default is the frame bar's InHeightM. For an arc FrameBar, the height is the
            // distance from the chord midpoint, along the chord normal, to the nearer crossing
            // with the bar's inner circle. Example: centre (0,0), inner radius 1, chord (-0.6,0.8)
            // to (0.6,0.8). The midpoint is (0,0.8), the crossings are (0,1) and (0,-1), and the
            // result is 0.2.
            double ret = barList[i].InHeightM;
            if (barList[i].IsArcBar() && barList[i].TypeName == "FrameBar")
            {
                FrameBar bar = barList[i] as FrameBar;
                if (bar != null)
                {
                    Line line = new Line(ptOutList[i], ptOutList[((i + 1) >= PointCount ? 0 : (i + 1))]);
                    UnitPoint midPT = new UnitPoint(0.5 * (ptOutList[i] + ptOutList[((i + 1) >= PointCount ? 0 : (i + 1))]));
                    Vector2d myPT = new Vector2d(midPT.X, midPT.Y);

                    Vector2d center = bar.ArcCenterPtWorld;
                    // The inner radius is the outer radius minus the bar width.
                    double radiusM = bar.OutRadiusM - bar.BarWidthM;
                    Vector2d ptDes1 = Vector2d.zero;
                    Vector2d ptDes2 = Vector2d.zero;

                    // The second line point lies 10 units along the normal from the midpoint. The
                    // radius is passed squared.
                    VirtualSunHouseHelper.StraightLineInterCircle(midPT, midPT.Move(line.Normal * 10), center, radiusM * radiusM, ref ptDes1, ref ptDes2);
                    Vector2d desPt = Vector2d.Distance(ptDes1, myPT) < Vector2d.Distance(ptDes2, myPT) ? ptDes1 : ptDes2;
                    ret = Vector2d.Distance(desPt, myPT);
                }
            }

            return ret;
        }

    }
}
