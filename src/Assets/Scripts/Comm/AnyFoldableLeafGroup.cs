/*
 * Splits a rectangular hole of the owning frame into a row of equal-width folding leaves: a left
 * group with hinges on the left and a right group with hinges on the right. Cal and ReCal both
 * find the hole by holeIndexGuid, take the bounding box of its four points, and store its area and
 * centre. Cal then creates every leaf, while ReCal resizes the existing leaves and refreshes each
 * one. ReCal reads Leafs by position, so it needs the leaves Cal built with the same left and
 * right counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DestMath;

using DG.Tweening;

using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 带锁任意窗
    /// </summary>
    public class AnyFoldableLeafGroup : GALSARENDrawBase
    {
        /// <summary>
        /// 左侧支数
        /// </summary>
        private int leftLeafsCount = 1;
        /// <summary>
        /// 右侧支数
        /// </summary>
        private int rightLeafsCount = 2;
        /// <summary>
        /// 扇集合
        /// </summary>
        private List<AnyFoldableLeaf> leafs = new List<AnyFoldableLeaf>();
        /// <summary>
        /// 开启方式
        /// </summary>
        private LeafOpenMethod openMethod = LeafOpenMethod.In;
        /// <summary>
        /// 双面锁芯
        /// </summary>
        private bool doubleSideLock = false;

        /// <summary>
        /// 留洞标识
        /// </summary>
        protected string holeIndexGuid = string.Empty;
        /// <summary>
        /// 扇框厚度
        /// </summary>
        protected double leafWidthM = 0.05f;

        /// <summary>
        /// 扇框类型
        /// </summary>
        private BarJoinType frameJoinType = BarJoinType.Straight45;

        /// <summary>
        ///任意扇平方
        /// </summary>
        private double area = 0;

        public AnyFoldableLeafGroup( string _holeIndexGuid, FrameBase _frm,double _leafWidthM,int _leftLeafsCount,int _rightLeafsCount,bool _doubleSideLock = false)
        {
            typeName = this.GetType().Name;
            DrawQuationType = QuationType.DoubleGlassLeaf;
            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            leftLeafsCount = _leftLeafsCount;
            rightLeafsCount = _rightLeafsCount;
            doubleSideLock = _doubleSideLock;

            // The configured default opening way decides only inside versus outside. InwardLeft or
            // InwardRight give In, and any other value gives Out.
            if (VirtualSunHouseHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardLeft ||
                VirtualSunHouseHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardRight)
            {
                openMethod = LeafOpenMethod.In;
            }
            else
            {
                openMethod = LeafOpenMethod.Out;
            }
			Cal();
            
        }

        /// <summary>
        /// 扇框类型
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
        /// 左侧支数
        /// </summary>
        public int LeftLeafsCount
        {
            get
            {
                return leftLeafsCount;
            }

            set
            {
                leftLeafsCount = value;
            }
        }
        /// <summary>
        /// 右侧支数
        /// </summary>
        public int RightLeafsCount
        {
            get
            {
                return rightLeafsCount;
            }

            set
            {
                rightLeafsCount = value;
            }
        }
        public int LeafsCount
        {
            get
            {
                // Both Cal and ReCal divide the hole width by this total.
                return leftLeafsCount + rightLeafsCount;
            }
        }
        /// <summary>
        /// 扇集合
        /// </summary>
        public List<AnyFoldableLeaf> Leafs
        {
            get
            {
                return leafs;
            }
            set
            {
                leafs = value;
            }
        }
        /// <summary>
        /// 开启方式
        /// </summary>
        public LeafOpenMethod OpenMethod
        {
            get
            {
                return openMethod;
            }

            set
            {
                openMethod = value;
            }
        }
        /// <summary>
        /// 任意扇平方
        /// </summary>
        public double Area
        {
            get
            {
                return area;
            }

            set
            {
                area = value;
            }
        }

        /// <summary>
        /// 任意扇计算
        /// </summary>
        public override void Cal()
        {
            var parentObj = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<BarBase> barList = parentObj.BarList;
            List<Vector2d> holePtList = parentObj.PtList;
            int ptLength = holePtList.Count;//四
            if (ptLength != 4)
            {
                // Since this return comes before Leafs.Clear, a hole without exactly four points
                // leaves the existing leaves, area and centre as they were.
                return;
            }

            //最小坐标
            double minx = holePtList.Min(item => item.x);
            //最大坐标
            double maxx = holePtList.Max(item => item.x);
            //最小坐标
            double miny = holePtList.Min(item => item.y);
            //最大坐标
            double maxy = holePtList.Max(item => item.y);

            // Area of the bounding box; a 3 m by 2.2 m hole gives 6.6 square metres.
            area = (maxx - minx) * (maxy - miny);
            centerPt = 0.5f * new Vector2d(minx + maxx, miny + maxy);

            // For example, 1 left and 2 right leaves across 3 m make each leaf 1 m wide.
            double leafwidth = (maxx - minx) / LeafsCount;

            Leafs.Clear();
            //创建左侧子扇　leftLeafsCount
            for (int i = 0; i < leftLeafsCount; i++)
            {
                // Cal clears Leafs first, so running it again rebuilds the
                // leaves.
                var min = minx + i * leafwidth;
                var max = minx + (i + 1) * leafwidth;

                // Left leaf i spans minx + i·w to minx + (i+1)·w, and its pivot edge alternates
                // with i % 2. floatLeft is true, and hideLock is false only for the last left
                // leaf, so the leaf beside the right group carries the lock.
                AnyFoldableLeaf aFoldableLeaf = new AnyFoldableLeaf(new Vector2d(min, miny),
                                                                    new Vector2d(max, maxy),
                                                                    ownFrame, leafWidthM, openMethod,i%2, true,i != (leftLeafsCount - 1), doubleSideLock );
                Leafs.Add(aFoldableLeaf);
            }
            for (int i = 0; i < rightLeafsCount; i++)
            {
                // n shifts the alternation when the right count is odd. Three right leaves get
                // pivot values 1, 0, 1, while two get 0, 1.
                int n = (rightLeafsCount % 2 == 0 ? 0 : 1);


                var min = minx + (i + leftLeafsCount) * leafwidth;
                var max = minx + (i + leftLeafsCount + 1) * leafwidth;

                // Right leaves start after the left ones and use floatLeft false. Only the first
                // (i == 0), beside the left group, keeps a lock. With 1 left and 2 right over 3 m,
                // the leaves are: 0 to 1 (pivot 0, lock), 1 to 2 (pivot 0, lock), and 2 to 3
                // (pivot 1, no lock).
                AnyFoldableLeaf aFoldableLeaf = new AnyFoldableLeaf(new Vector2d(min, miny),
                                                                    new Vector2d(max, maxy),
                                                                    ownFrame, leafWidthM, openMethod, (i + n) % 2, false, i != 0, doubleSideLock);
                Leafs.Add(aFoldableLeaf);

            }
        }

        public override void ReCal()
        {
            var parentObj = ownFrame.HoleInfoGroup.Find(item => item.Guid == holeIndexGuid);
            List<BarBase> barList = parentObj.BarList;
            List<Vector2d> holePtList = parentObj.PtList;
            int ptLength = holePtList.Count;//四
            if (ptLength != 4)
            {
                return;
            }

            //最小坐标
            double minx = holePtList.Min(item => item.x);
            //最大坐标
            double maxx = holePtList.Max(item => item.x);
            //最小坐标
            double miny = holePtList.Min(item => item.y);
            //最大坐标
            double maxy = holePtList.Max(item => item.y);

            area = (maxx - minx) * (maxy - miny);
            centerPt = 0.5f * new Vector2d(minx + maxx, miny + maxy);
            //设置Transform
            if (AttachObject != null)
            {
                // The group object is placed before its leaves are updated.
                AttachObject.transform.position = DrawCenterPt3;
            }

            // Uses the same spacing as Cal, so each existing leaf keeps its slot.
            double leafwidth = (maxx - minx) / LeafsCount;

            //对左侧每一支进行赋值
            for (int i = 0; i < leftLeafsCount; i++)
            {
                var min = minx + i * leafwidth;
                var max = minx + (i + 1) * leafwidth;
                //获取孩子
                AnyFoldableLeaf leaf = Leafs[i];
                //赋值
                leaf.Update(new Vector2d(min, miny),
                                new Vector2 ( (float)max, (float)maxy),
                                                                    openMethod, i % 2);
                // Update only stores the values, and this call rebuilds the leaf. The side flag,
                // lock flags and leaf width stay as Cal set them.
                leaf.ReCal();
            }

            //对右侧每一支进行赋值
            for (int i = 0; i < rightLeafsCount; i++)
            {
                // Same pivot alternation as in Cal, so no leaf changes its pivot edge between Cal
                // and ReCal.
                int n = (rightLeafsCount % 2 == 0 ? 0 : 1);

                var min = minx + (i + leftLeafsCount) * leafwidth;
                var max = minx + (i + leftLeafsCount + 1) * leafwidth;
                //获取孩子
                AnyFoldableLeaf leaf = Leafs[i+leftLeafsCount];
                //赋值
                leaf.Update(new Vector2d(min, miny),
                                new Vector2 ((float)max, (float)maxy),
                                                                    openMethod, (i + n) % 2);
                leaf.ReCal();
            }
        }
	}
}
