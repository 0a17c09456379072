/*
 * Models one folding-door leaf: a frame of four bars around glass, plus an opening marker, up to
 * two lock catches and two hinges, all built from the leaf's two corners. Cal creates an outer
 * outline and an inner outline inset by leafWidthM, then builds every child part from them. ReCal
 * rewrites the same outlines in place, hands the new corners to each child's Update and refreshes
 * the children. It also positions and rotates the attached object about the leaf's pivot edge.
 * Update only stores values, so ReCal must follow it; the constructor runs Cal first.
 */
using System.Collections.Generic;
using DestMath;
using DG.Tweening;
using Assets.Scripts.Comm;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 带锁任意窗-折叠门扇
    /// </summary>

    public class AnyFoldableLeaf : GALSARENDrawBase
    {
        /// <summary>
        /// 扇内框
        /// </summary>
        private AnyFixedGlass anyGlass;
        /// <summary>
        /// 开启方式
        /// </summary>
        private AnyFixedLeafOpenWay anyLeafOpenWay;
        /// <summary>
        /// 锁扣
        /// </summary>
        private AnyFoldableLeafLock anyLeafLock;
        /// <summary>
        /// 门锁锁扣
        /// </summary>
        private AnyFoldableLeafLock anyLeafDoorLock;
        /// <summary>
        /// 折叠门合页1
        /// </summary>
        private AnyFoldableLeafHinge anyLeafHinge0;
        /// <summary>
        /// 折叠门合页2
        /// </summary>
        private AnyFoldableLeafHinge anyLeafHinge1;
        /// <summary>
        /// 框构件
        /// </summary>
        List<LeafBar> anyLeafBarList;

        /// <summary>
        /// 扇外轮廓
        /// </summary>
        List<Vector2d> ptOutList;
        /// <summary>
        /// 扇内轮廓
        /// </summary>
        List<Vector2d> ptInList;
        /// <summary>
        /// 扇框厚度
        /// </summary>
        private double leafWidthM = 0.05f;

        /// <summary>
        /// 扇框类型
        /// </summary>
        private BarJoinType frameJoinType = BarJoinType.Straight45;
        /// <summary>
        /// 折叠门角度0-90
        /// </summary>
        private int angle = 0;

        /// <summary>
        /// Chooses the pivot edge: 0 puts it at p1M.x and any other value at p2M.x. It drives
        /// centerPt and DrawCenterPt3.
        /// </summary>
        private int leafPos = 0;
        /// <summary>
        /// 扇开启方式
        /// </summary>
        private LeafOpenMethod leafOpenMethod = LeafOpenMethod.In;

        /// <summary>
        /// Picks Left or Right in LeafOpenWay and places the hinges on that side. The lock catches
        /// receive !floatleft, which puts them on the other side.
        /// </summary>
        private bool floatleft = true;
        /// <summary>
        /// When true, no catch is built and anyLeafLock and anyLeafDoorLock stay null. Cal and
        /// ReCal test this same flag before touching them.
        /// </summary>
        private bool hideLock = true;
        /// <summary>
        /// Adds the second, door-lock catch, but only when hideLock is false.
        /// </summary>
        private bool doubleSideLock = false;
        public AnyFoldableLeaf(Vector2d _p1M, Vector2d _p2M, FrameBase _frm, double _leafWidthM,LeafOpenMethod _leafOpenMethod,int _leafPos = 0,bool _floatLeft = true,bool _hideLock = true,bool _doubleSideLock = false)
        {
            typeName = this.GetType().Name;
            p1M = _p1M;
            p2M = _p2M;
            leafPos = _leafPos;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            leafOpenMethod = _leafOpenMethod;
            floatleft = _floatLeft;
            hideLock = _hideLock;
            doubleSideLock = _doubleSideLock;
            Cal();
        }

        public List<LeafBar> LeafBarList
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

        public AnyFixedGlass AnyGlass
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
        /// 开启方向
        /// </summary>
        public LeafOpenWay LeafOpenWay
        {
            get
            {
                // Combines method and side; for example, Out with floatleft false gives
                // OutwardRight. Any method other than In or Out falls back to InwardLeft.
                if (leafOpenMethod == LeafOpenMethod.In)
                {
                    if (floatleft)
                    {
                        return LeafOpenWay.InwardLeft;
                    }
                    else
                    {
                        return LeafOpenWay.InwardRight;
                    }
                 }
                 else if (leafOpenMethod == LeafOpenMethod.Out)
                {
                    if (floatleft)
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
        /// 折叠门内偏移
        /// </summary>
        public Vector2d LeafSelfOffset
        {
            get
            {
                if (leafPos == 0)
                {
                    return new Vector2d(p1M.x - centerPt.x, 0);
                }
                else
                {
                    return new Vector2d(p2M.x - centerPt.x, 0);
                }
            }
        }

        /// <summary>
        /// 开启方式
        /// </summary>
        public  AnyFixedLeafOpenWay AnyLeafOpenWayObject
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

        public AnyFoldableLeafLock AnyLeafLock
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

        public AnyFoldableLeafHinge AnyLeafHinge0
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

        public AnyFoldableLeafHinge AnyLeafHinge1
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
        /// 折叠门角度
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
        //扇中心点（包含偏移）
        public override Vector3d DrawCenterPt3
        {
            get
            {
                // The pivot lies at the chosen vertical edge with y and z at zero.
                if (leafPos == 0)
                {
                    return new Vector2d(p1M.x , 0);
                }
                else
                {
                    return new Vector2d(p2M.x , 0);
                }
            }
        }

        public AnyFoldableLeafLock AnyLeafDoorLock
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

        public double Width
        {
            get
            {
                // Positive only while p2M lies to the right of p1M, as the group supplies them.
                return p2M.x - p1M.x;
            }
        }
        /// <summary>
        /// 任意扇厚度
        /// </summary>
        public double Thickness
        {
            get
            {
                return leafWidthM;
            }
        }
        //计算
        public override void Cal()
        {
            // The leaf's centre is its pivot point, not the middle of its rectangle.
            centerPt = new Vector2d(leafPos == 0? p1M.x : p2M.x, 0);
            anyLeafBarList = new List<LeafBar>();
            ptOutList = new List<Vector2d>();
            ptInList = new List<Vector2d>();
            //扇外轮廓
            ptOutList.Add(p1M + new Vector2d(0, 0));
            ptOutList.Add(new Vector2d(p1M.x , p2M.y));
            ptOutList.Add(p2M + new Vector2d(0, 0));
            ptOutList.Add(new Vector2d(p2M.x , p1M.y));

            //扇内轮廓
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM));
            ptInList.Add(new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM));
            ptInList.Add(new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM));

            //左框　上框　右框　下框   ptPosition  0-4
            for (int i = 0; i < 4; i++)
            {
                // Bar i joins corner i to corner (i + 1) % 4, so the fourth bar wraps from corner
                // 3 back to corner 0.
                anyLeafBarList.Add(new LeafBar(ownFrame, ptOutList, ptInList, i, (i + 1) % 4, 0, leafWidthM));
            }

            // Bars are computed once all four exist. The glass and opening marker below span the
            // inner diagonal corners, while the catches and hinges use the outer ones.
            anyLeafBarList.ForEach(item => { item.Cal(); });

            //扇内玻璃
            anyGlass = new AnyFixedGlass(ptInList[0], ptInList[2], ownFrame);

            //开启方式

            anyLeafOpenWay = new AnyFixedLeafOpenWay(ptInList[0], ptInList[2], ownFrame, LeafOpenWay);
            //锁扣位置
            if (!hideLock)
            {
                // The second constructor flag separates the plain catch (false) from the door-lock
                // catch (true).
                anyLeafLock = new AnyFoldableLeafLock(ptOutList[0], ptOutList[2], ownFrame, !floatleft,false);
                if (doubleSideLock)
                {
                    anyLeafDoorLock = new AnyFoldableLeafLock(ptOutList[0], ptOutList[2], ownFrame, !floatleft,true);
                }
            }
            //折叠门合页
            anyLeafHinge0 = new AnyFoldableLeafHinge(ptOutList[0], ptOutList[2], OwnFrame, floatleft,0);
            // Each leaf gets two hinges, indexed 0 and 1, both on the floatleft side.
            anyLeafHinge1 = new AnyFoldableLeafHinge(ptOutList[0], ptOutList[2], OwnFrame, floatleft,1);
        }
        /// <summary>
        /// 刷新窗扇数据
        /// </summary>
        public override void ReCal()
        {
            // Rotation is cleared to 0 before anything moves. Angle is applied again only at the
            // end, after the children are refreshed.
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, 0);
            //扇中心点
            centerPt = new Vector2d(leafPos == 0 ? p1M.x : p2M.x, 0);

            //需要和Cal方法里的各个元素 ，保持 Order 一致.
            if (ptOutList.Count != 4 || ptInList.Count != 4)
            {
                // The early return also skips the final rotation, so the leaf is left at angle 0.
                return;
            }

            //左下　右上　
            ptOutList[0] = p1M + new Vector2d(0, 0);
            ptOutList[1] = new Vector2d(p1M.x, p2M.y);
            ptOutList[2] = p2M + new Vector2d(0, 0);
            ptOutList[3] = new Vector2d(p2M.x, p1M.y);

            ptInList[0] = new Vector2d(p1M.x + leafWidthM, p1M.y + leafWidthM);
            ptInList[1] = new Vector2d(p1M.x + leafWidthM, p2M.y - leafWidthM);
            ptInList[2] = new Vector2d(p2M.x - leafWidthM, p2M.y - leafWidthM);
            ptInList[3] = new Vector2d(p2M.x - leafWidthM, p1M.y + leafWidthM);

            //折叠门内玻璃
            anyGlass.Update(ptInList[0], ptInList[2]);

            //开启方式
            anyLeafOpenWay.Update(ptInList[0], ptInList[2], LeafOpenWay);
            //锁扣位置
            if (!hideLock)
            {
                // Same guard as in Cal: the catches exist only when hideLock is false.
                anyLeafLock.Update(ptOutList[0], ptOutList[2]);
                if (doubleSideLock)
                {
                    anyLeafDoorLock.Update(ptOutList[0], ptOutList[2]);
                }
            }
            //折叠门合页
            anyLeafHinge0.Update(ptOutList[0], ptOutList[2]);
            anyLeafHinge1.Update(ptOutList[0], ptOutList[2]);

            //设置Transform
            if (AttachObject != null)
            {
                // Places the leaf object at its pivot edge.
                AttachObject.transform.position = DrawCenterPt3;
            }
            // Children are refreshed only after their Update calls, so they work from the new
            // corners.
            anyLeafBarList.ForEach(item => { item.ReCal(); });
            anyGlass.ReCal();
            anyLeafOpenWay.ReCal();
            //锁扣位置

            if (!hideLock)
            {
                anyLeafLock.ReCal();
                if (doubleSideLock)
                {
                    anyLeafDoorLock.ReCal();
                }
            }
            //折叠门合页
            anyLeafHinge0.ReCal();
            anyLeafHinge1.ReCal();

            //设置折叠门旋转角度
            VirtualSunHouseHelper.SetLeafRotation(AttachObject, LeafOpenWay, Angle);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="_p1m"></param>
        /// <param name="_p2m"></param>
        /// <param name="_leafOpenMethod">开启方式</param>
        public void Update(Vector2d _p1m, Vector2 _p2m, LeafOpenMethod _leafOpenMethod,int _leafPos = 0)
        {
            // Only these values change. floatleft, hideLock and doubleSideLock keep their
            // constructor values, and ReCal applies the rest.
            p1M = _p1m;
            p2M = _p2m;
            leafOpenMethod = _leafOpenMethod;
            leafPos = _leafPos;
        }
    }
}
