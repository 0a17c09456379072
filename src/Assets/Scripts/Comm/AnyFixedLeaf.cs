/*
 * Models an opening sash as a rectangle from two corners. Its parts are four frame bars between an
 * outer rectangle and an inner one inset by leafWidthM, plus a glass pane filling the inner
 * rectangle. The open-way indicator sits on the inner rectangle, while the lock, door lock and two
 * hinges use the outer one. The open direction combines the open method (In/Out) with leafPos (0
 * left, 1 right), and the pivot is placed at x of the left or right edge and y 0, so rotation by
 * Angle swings around that side. The constructor runs Cal, which creates every child. Update
 * stores new corners, method and angle, and ReCal rewrites the corner lists in place, pushes them
 * to the children, recalculates each one and finally applies the rotation.
 */
using Assets.Scripts.Comm;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 固定扇
    /// </summary>
    public class AnyFixedLeaf : GALSARENDrawBase
    {
        /// <summary>
        /// 扇窗框厚度
        /// </summary>
        private double leafWidthM = 0.05f;
        /// <summary>
        /// 玻璃对象
        /// </summary>
        private AnyFixedGlass anyGlass;
        /// <summary>
        /// 开启面对象
        /// </summary>
        private AnyFixedLeafOpenWay anyLeafOpenWay;
        /// <summary>
        /// 锁对象
        /// </summary>
        private AnyFixedLeafLock anyLeafLock;
        /// <summary>
        /// 门锁
        /// </summary>
        private AnyFixedLeafDoorLock anyLeafDoorLock;
        /// <summary>
        /// 铰链
        /// </summary>
        private AnyFixedLeafHinge anyLeafHinge0, anyLeafHinge1;
        /// <summary>
        /// Four frame bars, one per side, built in Cal.
        /// </summary>
        private List<LeafBar> anyLeafBarList;//锁框 具体构成对象
        /// <summary>
        /// Outer corners in the order (p1.x,p1.y), (p1.x,p2.y), (p2.x,p2.y), (p2.x,p1.y).
        /// </summary>
        private List<Vector2d> ptOutList;//小扇框外 点位
        /// <summary>
        /// Inner corners in the same order as the outer list, each moved leafWidthM toward the
        /// inside.
        /// </summary>
        private List<Vector2d> ptInList;//小扇框内 点位
        private BarJoinType frameJoinType = BarJoinType.Straight45;      //边立柱 连接模式
        /// <summary>
        /// Stored by Update and applied only at the end of ReCal.
        /// </summary>
        private int angle;                        //小扇旋转角度      
        /// <summary>
        /// Chooses the hinge side for the pivot and the open way; any value other than 0 is treated
        /// as the right side.
        /// </summary>
        private int leafPos;                        //扇位置  0左 1右
        private LeafOpenMethod leafOpenMethod;

        public AnyFixedLeaf(Vector2d _p1M, Vector2d _p2M, FrameBase _frm, double _leafWidthM, LeafOpenMethod _leafOpenMethod, int _leafPos = 0)
        {
            this.typeName = this.GetType().Name;
            //
            p1M = _p1M;
            p2M = _p2M;
            leafPos = _leafPos;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            leafOpenMethod = _leafOpenMethod;
            //
            Cal();
        }
        /// <summary>
        /// 锁框 具体构成对象
        /// </summary>
        public List<LeafBar> LeafBarList { get => anyLeafBarList; set => anyLeafBarList = value; }
        /// <summary>
        /// 扇玻璃
        /// </summary>
        public AnyFixedGlass AnyGlass { get => anyGlass; set => anyGlass = value; }
        /// <summary>
        /// 开启方式
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            // Example: In with leafPos 1 gives InwardRight, and Out with leafPos 0 gives
            // OutwardLeft. Any open method that is neither In nor Out falls back to InwardLeft.
            get
            {
                if (this.leafOpenMethod == LeafOpenMethod.In)
                {
                    if (leafPos == 0)
                    {
                        return LeafOpenWay.InwardLeft;
                    }
                    else
                    {
                        return LeafOpenWay.InwardRight;
                    }
                }

                else if (this.leafOpenMethod == LeafOpenMethod.Out)
                {
                    if (leafPos == 0)
                    {
                        return LeafOpenWay.OutwardLeft;
                    }
                    else
                    {
                        return LeafOpenWay.OutwardRight;
                    }
                }

                return LeafOpenWay.InwardLeft;
            }
        }
        /// <summary>
        /// 扇窗自身平移方向
        /// </summary>
        public Vector2d LeafSelfOffset
        {
            get
            {
                // Horizontal offset from centerPt to the edge selected by leafPos. Right after Cal
                // or ReCal the centre's x equals that same edge's x, so the result is (0,0) until
                // Update changes p1M or p2M.
                switch (leafPos)
                {
                    case 0:
                        return new Vector2d(p1M.x - centerPt.x, 0);
                    case 1:
                        return new Vector2d(p2M.x - centerPt.x, 0);
                    default:
                        return new Vector2d(p2M.x - centerPt.x, 0);
                }
            }
        }
        /// <summary>
        /// 开启视图
        /// </summary>
        public AnyFixedLeafOpenWay AnyLeafOpenWayObject { get => anyLeafOpenWay; set => anyLeafOpenWay = value; }
        /// <summary>
        /// 锁
        /// </summary>
        public AnyFixedLeafLock AnyLeafLock { get => anyLeafLock; set => anyLeafLock = value; }
        /// <summary>
        /// 铰链
        /// </summary>
        public AnyFixedLeafHinge AnyLeafHinge0 { get => anyLeafHinge0; set => anyLeafHinge0 = value; }
        public AnyFixedLeafHinge AnyLeafHinge1 { get => anyLeafHinge1; set => anyLeafHinge1 = value; }
        /// <summary>
        /// 目框连接方式
        /// </summary>
        public BarJoinType BarJoinType { get => frameJoinType; set => frameJoinType = value; }
        /// <summary>
        /// 角度
        /// </summary>
        public int Angle { get => angle; set => angle = value; }

        /// <summary>
        /// 绘制中心
        /// </summary>
        /// <returns></returns>
        public override Vector3d DrawCenterPt3 { get { return leafPos == 0 ? (Vector3d)new Vector2d(p1M.x, 0) : (Vector3d)new Vector2d(p2M.x, 0); } }

        /// <summary>
        /// 门锁
        /// </summary>

        public AnyFixedLeafDoorLock AnyLeafDoorLock { get => anyLeafDoorLock; set => anyLeafDoorLock = value; }
        /// <summary>
        /// HGT
        /// </summary>
        public int HGT
        {
            get; set;
        }
        /// <summary>
        /// VGT
        /// </summary>
        public int VGT
        {
            get; set;
        }
        /// <summary>
        /// 计算
        /// </summary>
        public override void Cal()
        {

            // The centre sits on the hinge-side edge, so the leaf rotates about that edge rather
            // than about its middle.
            centerPt = new Vector2d(leafPos == 0 ? p1M.x : p2M.x, 0);
            //
            anyLeafBarList = new List<LeafBar>();
            ptOutList = new List<Vector2d>();
            ptInList = new List<Vector2d>();
            ptOutList.Add(p1M);
            ptOutList.Add(new Vector2d(p1M.x, p2M.y));
            ptOutList.Add(p2M);
            ptOutList.Add(new Vector2d(p2M.x, p1M.y));
            //
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM));
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM));
            //锁框外部四根
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 0, 1, 0, leafWidthM));
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 1, 2, 0, leafWidthM));
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 2, 3, 0, leafWidthM));
            anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, 3, 0, 0, leafWidthM));
            anyLeafBarList.ForEach(item => { item.Cal(); });
            //---------建立玻璃---------//
            anyGlass = new AnyFixedGlass(ptInList[0], ptInList[2], ownFrame);
            //---------建立打开---------//
            anyLeafOpenWay = new AnyFixedLeafOpenWay(ptInList[0], ptInList[2], ownFrame, this.LeafOpenWay);
            //---------锁---------//
            anyLeafLock = new AnyFixedLeafLock(ptOutList[0], ptOutList[2], ownFrame, this.LeafOpenWay);
            //---------门锁---------//
            anyLeafDoorLock = new AnyFixedLeafDoorLock(ptOutList[0], ptOutList[2], ownFrame, this.LeafOpenWay);
            //---------铰链---------//
            anyLeafHinge0 = new AnyFixedLeafHinge(ptOutList[0], ptOutList[2], this.OwnFrame, this.LeafOpenWay, 0);
            anyLeafHinge1 = new AnyFixedLeafHinge(ptOutList[0], ptOutList[2], this.OwnFrame, this.LeafOpenWay, 1);
            // The glass constructor has already run its Cal with its own HGT/VGT, so these copied
            // counts take effect when the glass's ReCal calls CalGT.
            anyGlass.HGT = HGT;
            anyGlass.VGT = VGT;
        }

        public override void ReCal()
        {
            anyGlass.HGT = HGT;
            anyGlass.VGT = VGT;
            // The rotation is reset to 0 first, so the repositioning and part updates below happen
            // in the unrotated pose before Angle is applied at the end.
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, 0);
            //
            centerPt = new Vector2d(leafPos == 0 ? p1M.x : p2M.x, 0);

            // The lists always hold 4 points after Cal. If they did not, ReCal would return here,
            // leaving the leaf at rotation 0 with its parts not updated.
            if (ptOutList.Count != 4 || ptInList.Count != 4)
                return;

            // The lists are rewritten element by element instead of being replaced, using the same
            // corner order and inset as Cal.
            ptOutList[0] = p1M;
            ptOutList[1] = new Vector2d(p1M.x, p2M.y);
            ptOutList[2] = p2M;
            ptOutList[3] = new Vector2d(p2M.x, p1M.y);
            //
            ptInList[0] = new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM);
            ptInList[1] = new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM);
            ptInList[2] = new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM);
            ptInList[3] = new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM);
            //
            anyGlass.Update(ptInList[0], ptInList[2]);
            anyLeafOpenWay.Update(ptInList[0], ptInList[2], LeafOpenWay);
            anyLeafLock.Update(ptOutList[0], ptOutList[2]);
            anyLeafDoorLock.Update(ptOutList[0], ptOutList[2]);
            anyLeafHinge0.Update(ptOutList[0], ptOutList[2]);
            anyLeafHinge1.Update(ptOutList[0], ptOutList[2]);
            //
            if (AttachObject != null)
                AttachObject.transform.position = DrawCenterPt3;
            // 
            anyLeafBarList.ForEach(item => { item.ReCal(); });
            anyGlass.ReCal();
            anyLeafOpenWay.ReCal();
            anyLeafLock.ReCal();
            anyLeafDoorLock.ReCal();
            //铰链
            anyLeafHinge0.ReCal();
            anyLeafHinge1.ReCal();
            // The stored Angle is applied last, once all parts have been rebuilt.
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, Angle);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        /// <param name="_leafOpenMethod"></param>
        /// <param name="_angle"></param>
        public void Update(Vector2d _p1m, Vector2 _p2m, LeafOpenMethod _leafOpenMethod, int _angle)
        {

            p1M = _p1m;
            p2M = (Vector2d)_p2m;
            leafOpenMethod = _leafOpenMethod;
            //
            this.Angle = _angle;
        }
    }
}
