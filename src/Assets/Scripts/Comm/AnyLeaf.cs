/*
 * Builds a leaf (sash) and its fittings for one hole of a frame. Cal finds the hole by guid in the
 * owning frame and copies its outline into an outer point list. It then insets each point by the
 * leaf width into an inner list, and from both lists creates one LeafBar per edge, the glass, the
 * opening-way marker, a lock, a door lock and two hinges. ReCal reruns the same geometry on the
 * existing objects, and only when the hole still has the same number of points. Setting
 * LeafOpenWay pushes the value to the child parts and then calls ReCal. The pivot used for
 * rotation is the hole's lower-left corner plus an offset chosen from the opening way.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 异形扇
    /// </summary>
    public class AnyLeaf : GALSARENDrawBase
    {
        #region 属性变量
        /// <summary>
        /// 玻璃所属孔洞Guid
        /// </summary>
        protected string holeIndexGuid = string.Empty;
        /// <summary>
        /// 扇料
        /// </summary>
        protected List<BarBase> anyLeafBarList;
        /// <summary>
        /// 隶属扇子料
        /// </summary>
        protected AnyGlass anyGlass;
        /// <summary>
        /// 下料宽（内）单位M)
        /// </summary>
        protected List<Vector2d> ptOutList;
        /// <summary>
        /// 下料宽(外)单位M
        /// </summary>
        protected List<Vector2d> ptInList;
        /// <summary>
        /// 下料宽(外)单位M
        /// </summary>
        protected List<List<Vector2d>> ptInPathListGroup;
        /// <summary>
        /// 扇料宽（单位M)
        /// </summary>
        protected double leafWidthM = 0.05f;
        /// <summary>
        /// 型材连接方式
        /// </summary>
        BarJoinType frameJoinType = BarJoinType.Straight45;
        /// <summary>
        /// 窗扇的内侧玻璃横向细分个数(适用四连杆龙骨)
        /// </summary>
        public int HGT { get; set; }
        /// <summary>
        /// 窗扇的内侧玻璃纵向细分个数(适用四连杆龙骨)
        /// </summary>
        public int VGT { get; set; }
        /// <summary>
        /// 玻璃方向角度
        /// </summary>
        private int angle = 0;

        #region 角度
        /// <summary>
        /// 门窗方式
        /// </summary>
        private LeafOpenWay leafOpenWay;
        /// <summary>
        /// 左下角点
        /// </summary>
        private Vector3d leafLeftDownPos;
        /// <summary>
        /// 偏移
        /// </summary>
        private Vector3d leafSelfOffset = new Vector3d();
        #endregion

        /// <summary>
        /// 开启方向
        /// </summary>
        private AnyLeafOpenWay anyLeafOpenWay = null;
        /// <summary>
        /// 锁
        /// </summary>
        private AnyLeafLock anyLeafLock;
        /// <summary>
        /// 合页
        /// </summary>
        private AnyLeafHinge anyLeafHinge0 = null;
        /// <summary>
        /// Second hinge; Cal creates the first with index 0 and this one with index 1, otherwise
        /// with the same arguments.
        /// </summary>
        private AnyLeafHinge anyLeafHinge1 = null;
        /// <summary>
        /// 门搭扣
        /// </summary>
        private AnyLeafDoorLock anyLeafDoorLock;

        /// <summary>
        /// 窗扇料列表
        /// </summary>
        public List<BarBase> LeafBarList
        {
            get
            {
                return anyLeafBarList;
            }
            set
            {
                anyLeafBarList = value;
            }
        }
        /// <summary>
        /// 玻璃
        /// </summary>
        public AnyGlass AnyGlass
        {
            get
            {
                return anyGlass;
            }
            set
            {
                anyGlass = value;
            }
        }
        /// <summary>
        /// 门窗方式
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            get
            {
                return leafOpenWay;
            }
            set
            {
                // Not a plain assignment: SetLeafOpenWay also updates the child parts and runs a
                // full ReCal, so the hole must still be found in ownFrame.
                SetLeafOpenWay(value);
            }
        }
        /// <summary>
        /// 扇料左下角点
        /// </summary>
        public Vector3d LeafLeftDownPos
        {
            get
            {
                return leafLeftDownPos;
            }
            set
            {
                leafLeftDownPos = value;
            }
        }
        /// <summary>
        /// 扇料自身坐标系偏移
        /// </summary>
        public Vector3d LeafSelfOffset
        {
            get
            {
                return leafSelfOffset;
            }
            set
            {
                leafSelfOffset = value;
            }
        }
        /// <summary>
        /// 开关方向控制
        /// </summary>
        public AnyLeafOpenWay AnyLeafOpenWayObject
        {
            get
            {
                return anyLeafOpenWay;
            }
            set
            {
                anyLeafOpenWay = value;
            }
        }
        /// <summary>
        /// 锁对象
        /// </summary>
        public AnyLeafLock AnyLeafLock
        {
            get
            {
                return anyLeafLock;
            }
            set
            {
                anyLeafLock = value;
            }
        }
        /// <summary>
        /// 合页
        /// </summary>
        public AnyLeafHinge AnyLeafHinge0
        {
            get
            {
                return anyLeafHinge0;
            }
            set
            {
                anyLeafHinge0 = value;
            }
        }
        /// <summary>
        /// 合页
        /// </summary>
        public AnyLeafHinge AnyLeafHinge1
        {
            get
            {
                return anyLeafHinge1;
            }
            set
            {
                anyLeafHinge1 = value;
            }
        }
        /// <summary>
        /// 扇料的连接工艺
        /// </summary>
        public BarJoinType BarJoinType
        {
            get
            {
                return frameJoinType;
            }
            set
            {
                frameJoinType = value;
            }
        }
        /// <summary>
        /// 方向角度
        /// </summary>
        public int Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }
        /// <summary>
        /// 组件图形世界坐标比例图片左下角点坐标 
        /// 参与旋转的中心点位置，考虑角度，即左下角点加上自身坐标系偏移
        /// </summary>
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // Pivot for rotating the model; e.g. lower-left (1, 2, 0) plus a right-opening
                // offset (1.2, 0, 0) gives (2.2, 2, 0).
                return LeafLeftDownPos + LeafSelfOffset;
            }
        }

        /// <summary>
        /// 下料宽（内）单位M)
        /// </summary>
        public List<Vector2d> PtOutList
        {
            get
            {
                return ptOutList;
            }
            set
            {
                ptOutList = value;
            }
        }
        /// <summary>
        /// 朔料门搭扣
        /// </summary>
        public AnyLeafDoorLock AnyLeafDoorLock
        {
            get
            {
                return anyLeafDoorLock;
            }
            set
            {
                anyLeafDoorLock = value;
            }
        }
        /// <summary>
        /// 计算面积 单位平方M
        /// </summary>
        public double Area
        {
            get
            {
                //根据实例化的下料点计算面积
                double minPtxIn = ptOutList.Min(item => item.x);
                // Min and Max throw on an empty sequence, so Area needs ptOutList filled by Cal
                // from a hole with at least one point.
                double minPtyIn = ptOutList.Min(item => item.y);

                double maxPtxIn = ptOutList.Max(item => item.x);
                double maxPtyIn = ptOutList.Max(item => item.y);

                // Bounding-box area of the outer points, not the polygon area: for (0,0), (1,0),
                // (0.5,2) it is 1 × 2 = 2 m².
                return (maxPtxIn - minPtxIn) * (maxPtyIn - minPtyIn);
            }
        }
        #endregion
        /// <summary>
        /// Every field Cal reads must be set before Cal runs: ownFrame, holeIndexGuid, leafWidthM
        /// and leafOpenWay. HGT and VGT are still 0 here, so the glass receives 0 until they are
        /// set and ReCal runs.
        /// </summary>
        public AnyLeaf(string _holeIndexGuid, FrameBase _frm, double _leafWidthM)
        {
            typeName = this.GetType().Name;
            DrawQuationType = QuationType.GlassLeaf;
            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            leafOpenWay = VirtualSunHouseHelper.ParaConfig.LeafDefaultOpenWay;
            // Cal builds all child parts, so the leaf is complete once the constructor returns.
            Cal();
        }
        

        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {
            ///初始化得到窗体的孔序列
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            // Requires a hole with this guid in ownFrame.HoleInfoGroup; bars and points are read
            // from it by the same index i.
            List<BarBase> barList = findHole.BarList;
            List<Vector2d> ptList = findHole.PtList;
            int pointCount = ptList.Count;

            anyLeafBarList = new List<BarBase>();
            ptOutList = new List<Vector2d>();
            ptInList = new List<Vector2d>();
            ptInPathListGroup = new List<List<Vector2d>>();
            // Both lists start as copies of the outline so that ptInList already has the right
            // length before its entries are replaced by index.
            ptList.ForEach(item =>
            {
                //形状线点集外侧集
                ptOutList.Add(item);
                ptInList.Add(item);
            });
            //计算点集
            for (int i = 0; i < pointCount; i++)
            {
                //点
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, barList, leafWidthM);
            }
            // Every inner point is computed before any bar is built, because each LeafBar receives
            // the whole outer and inner lists.
            for (int i = 0; i < pointCount; i++)
            {
                double inHeight = CalLinePressHeight(pointCount, i);
                // Bar i runs from point i to i+1, and the last one wraps to point 0: with 4 points
                // the bars are 0-1, 1-2, 2-3 and 3-0.
                anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, i, i == pointCount - 1 ? 0 : i + 1, inHeight, leafWidthM));
            }

            // Runs after the bars exist and before their Cal; the resulting path group is handed
            // to the glass below.
            CCMathHelper.GetArcPoint(anyLeafBarList, ptInList, ref ptInPathListGroup);

            anyLeafBarList.ForEach(item =>
            {
                item.Cal();
            });

            // The glass shares this leaf's bar list, inner point list and path group instances.
            anyGlass = new AnyGlass(anyLeafBarList, ptInList, ptInPathListGroup, ownFrame);


            // Each fitting receives only the guid, frame and opening way; the door lock shown
            // below looks up the hole itself from these.
            anyLeafOpenWay = new AnyLeafOpenWay(holeIndexGuid, ownFrame, leafOpenWay);

            anyLeafLock = new AnyLeafLock(holeIndexGuid, ownFrame, leafOpenWay);
            anyLeafDoorLock = new AnyLeafDoorLock(holeIndexGuid, ownFrame, leafOpenWay);

            anyLeafHinge0 = new AnyLeafHinge(holeIndexGuid, OwnFrame, leafOpenWay, 0);//扫料顶点上的合页
            anyLeafHinge1 = new AnyLeafHinge(holeIndexGuid, OwnFrame, leafOpenWay, 1);//扫料底点上的合页

            // GetLeafSelfOffset reads leafOpenWay, which must therefore be set before this step.
            leafLeftDownPos = VirtualSunHouseHelper.GetHoleLeftDown(ptList);
            leafSelfOffset = GetLeafSelfOffset();

            // Copied after the glass exists; ReCal copies them again, so later changes to HGT and
            // VGT reach the glass only through ReCal.
            anyGlass.HGT = HGT;
            anyGlass.VGT = VGT;
        }
        /// <summary>
        /// 重设
        /// </summary>
        public override void ReCal()
        {
            //由于直接在模型上操作旋转角度，
            //默认与窗体一致，reCal之前进行模型旋转操作
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, 0);

            // The model has already been rotated back to angle 0 before this lookup, and it is
            // rotated to Angle again at the end, so that position and geometry are applied
            // unrotated.
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<BarBase> barList = findHole.BarList;
            List<Vector2d> ptList = findHole.PtList;
            int pointCount = ptList.Count;

            // The bar list was built for the old point count, so a changed count would break the
            // index pairing; ReCal then stops with nothing updated.
            if (pointCount != ptOutList.Count)
            {
                Debug.LogError("扇料数量改变，退出处理");
                return;
            }
            //更新左下角点坐标
            leafLeftDownPos = VirtualSunHouseHelper.GetHoleLeftDown(ptList);
            // Recomputed from the current opening way, so that changing direction moves the pivot.
            leafSelfOffset = GetLeafSelfOffset();

            // Uses DrawCenterPt3, which is built from the two values just updated.
            if (AttachObject != null)
            {
                AttachObject.transform.position = DrawCenterPt3;
            }

            //内侧的形状改变
            for (int i = 0; i < pointCount; i++)
            {
                // Resets both lists to the new outline before the inset, in the same way as Cal.
                ptOutList[i] = ptInList[i] = ptList[i];
            }
            // The inset reads all outer points, so it runs only after the previous loop has
            // finished.
            for (int i = 0; i < pointCount; i++)
            {
                ptInList[i] = VirtualSunHouseHelper.CalPtIn(i, ptOutList, barList, leafWidthM);
            }
            // The existing bars are kept and only their section height is updated; they read the
            // point lists they already hold.
            for (int i = 0; i < pointCount; i++)
            {
                double inHeight = CalLinePressHeight(pointCount, i);
                anyLeafBarList[i].HeightM = inHeight;
            }
            anyGlass.HGT = HGT;
            anyGlass.VGT = VGT;
            // Refills the same path group the glass holds, before the glass recalculates.
            CCMathHelper.GetArcPoint(anyLeafBarList, ptInList, ref ptInPathListGroup);

            // Bars recalculate before the glass, which is built on them.
            anyLeafBarList.ForEach(item =>
            {
                item.ReCal();
            });

            // Runs after the bars and the arc points it depends on.
            anyGlass.ReCal();

            anyLeafOpenWay.ReCal();
            anyLeafLock.ReCal();
            // SetLeafOpenWay does not update the door lock, so it takes its direction from the
            // lock here before recalculating.
            anyLeafDoorLock.LeafOpenWay = anyLeafLock.LeafOpenWay;
            anyLeafDoorLock.ReCal();
            anyLeafHinge0.ReCal();
            // The hinges already received the new opening way through SetLeafOpenWay.
            anyLeafHinge1.ReCal();
            //方向改变后 重新旋转模型
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, Angle);
        }

        /// <summary>
        /// 设置 窗体方式
        /// </summary>
        /// <param name="_leafOpenWay"></param>
        private void SetLeafOpenWay(LeafOpenWay _leafOpenWay)
        {
            // The null checks matter because the child parts are only created by Cal.
            leafOpenWay = _leafOpenWay;
            if (anyLeafOpenWay != null)
            {
                anyLeafOpenWay.LeafOpenWay = leafOpenWay;
            }
            if (anyLeafLock != null)
            {
                anyLeafLock.LeafOpenWay = leafOpenWay;
            }
            if (anyLeafHinge0 != null)
            {
                anyLeafHinge0.LeafOpenWay = leafOpenWay;
            }
            if (anyLeafHinge1 != null)
            {
                anyLeafHinge1.LeafOpenWay = leafOpenWay;
            }
            // ReCal also moves the model and refreshes every part for the new direction.
            ReCal();
        }

        #region 自由扇偏移

        /// <summary>
        /// 获取当前窗体的偏移
        /// </summary>
        /// <returns></returns>
        private Vector2d GetLeafSelfOffset()
        {
            // Worked case: origin (0,0) and centre (0.6,1.0) give length 1.2 and width 2.0;
            // InwardRight then yields (1.2,0) and OutwardRightUp yields (1.2,2.0).
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<Vector2d> ptList = findHole.PtList;

            Vector2d origin = VirtualSunHouseHelper.GetHoleLeftDown(ptList);
            //中心点
            Vector2d diag = VirtualSunHouseHelper.GetHoleCenter(ptList);

            //整个空间长宽
            double length = 2 * (diag.x - origin.x);
            double width = 2 * (diag.y - origin.y);

            double wl = length * 0.5;
            double wh = width * 0.5;

            Vector2d selfOffset = Vector2d.zero;

            // Left, left-down and down opening ways keep the pivot at the lower-left corner.
            if (leafOpenWay == LeafOpenWay.InwardLeft ||
                leafOpenWay == LeafOpenWay.OutwardLeft ||
                leafOpenWay == LeafOpenWay.InwardLeftDown ||
                leafOpenWay == LeafOpenWay.InwardDown ||
               leafOpenWay == LeafOpenWay.OutwardDown)
            {
                selfOffset = Vector2d.zero;
            }
            else if (leafOpenWay == LeafOpenWay.InwardRight ||
                leafOpenWay == LeafOpenWay.OutwardRight ||
               leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                // Right-hand ways move the pivot to the lower-right corner.
                selfOffset = new Vector2d(length, 0);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardUp ||
               leafOpenWay == LeafOpenWay.OutwardLeftUp ||
              leafOpenWay == LeafOpenWay.InwardUp)
            {
                // Up-opening ways move the pivot to the upper-left corner.
                selfOffset = new Vector2d(0, width);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                selfOffset = new Vector2d(length, width);
            }
            else if (leafOpenWay == LeafOpenWay.None)
            {
                // None, and any way not listed, fall back to the lower-left corner.
                selfOffset = Vector2d.zero;
            }
            else
            {
                selfOffset = Vector2d.zero;
            }

            return selfOffset;
        }

        #endregion

        #region 折线窗计算辅助方法
        /// <summary>
        /// 计算扇料条平面截面高度
        /// </summary>
        /// <param name="PointCount">下料点集个数</param>
        /// <param name="i">当前料所处的位置序号</param>
        /// <returns></returns>
        private double CalLinePressHeight(int PointCount, int i)
        {
            // Starts from the hole bar's InHeightM; only arc frame bars are replaced by a measured
            // value.
            HoleInfo findHole = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<BarBase> barList = findHole.BarList;
            double inHeight = barList[i].InHeightM;

            // Both checks must hold; a bar whose TypeName differs keeps the default height even if
            // it is an arc.
            if (barList[i].IsArcBar() && barList[i].TypeName == "FrameBar")
            {
                FrameBar arcFrameBar = barList[i] as FrameBar;
                if (arcFrameBar != null)
                {
                    // Chord from outer point i to the next one, wrapping the last point to 0.
                    Line line = new Line(ptOutList[i], ptOutList[i + 1 >= PointCount ? 0 : i + 1]);
                    // The midpoint passes through a float Vector2, so it is rounded to single
                    // precision.
                    UnitPoint linecenterPt = new UnitPoint((Vector2)(0.5 * (ptOutList[i] + ptOutList[i + 1 >= PointCount ? 0 : i + 1])));
                    Vector2d linecenterPtFinal = new Vector2d(linecenterPt.X, linecenterPt.Y);
                    Vector2d pt1 = arcFrameBar.ArcCenterPtWorld;                 //圆心
                    // rr is the squared inner radius (outer radius minus bar width), as the
                    // intersection call expects.
                    double rr = (arcFrameBar.OutRadiusM - arcFrameBar.BarWidthM) * (arcFrameBar.OutRadiusM - arcFrameBar.BarWidthM); //圆半径
                    Vector2d intersectPt1 = Vector2d.zero, intersectPt2 = Vector2d.zero;

                    // The line runs from the chord midpoint along the chord normal; the second
                    // point sits 10 units away only to fix its direction.
                    VirtualSunHouseHelper.StraightLineInterCircle(linecenterPt, linecenterPt.Move(line.Normal * 10), pt1, rr, ref intersectPt1, ref intersectPt2);

                    // The nearer of the two circle crossings is used. For example, with inner
                    // radius 1.0 and a normal line through the centre at 0.6 from it, the
                    // crossings are 0.4 and 1.6 away.
                    Vector2d ptFinal = Vector2d.Distance(intersectPt1, linecenterPtFinal) < Vector2d.Distance(intersectPt2, linecenterPtFinal) ? intersectPt1 : intersectPt2;

                    // In that example the section height becomes 0.4.
                    inHeight = Vector2d.Distance(ptFinal, linecenterPtFinal);
                }
            }

            return inHeight;
        }


        #endregion

    }
}
