/*
 * Models a folding door as a row of equal-width Leaf objects across its rectangle. The constructor
 * and ReCalFoldLeaf build the row from the left and right counts. ReCal reuses the existing leaves
 * while the count still matches, pushing new corners, open way and join type into each; otherwise
 * it rebuilds the row. UpdateSize only stores the new rounded corners, so ReCal must follow it for
 * the leaves to move.
 */
using System.Collections.Generic;
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折叠扇(折叠门)：洞口 P1M–P2M 沿宽度平分为 LeftCount + RightCount 扇。左组各扇向左折，
    /// 合页在左；右组各扇向右折，合页在右。内开/外开/固定由 LeafOpenMethod 决定，各扇的框连接方式
    /// 由 BarJoinType 决定。各扇保存在 _leafElementList 中，由画布为每扇生成渲染对象。
    /// </summary>
    public class FoldLeaf : CCBase
    {
        /// <summary>组成折叠扇的各扇，自左向右</summary>
        public List<Leaf> _leafElementList;

        private int leftCount;
        private int rightCount;
        private bool existJointBar;
        private LeafOpenMethod leafOpenMethod;
        private BarJoinType barJoinType;
        /// <summary>
        /// Profile width handed to each Leaf when it is created; ReCal does not pass it again.
        /// </summary>
        private float _leafWidthM;

        /// <summary>默认左右各两扇、内开、45 度合角</summary>
        public FoldLeaf(Vector2 p1, Vector2 p2, float leafWidthM)
        {
            this.TypeName = "FoldLeaf";
            this.P1M = p1;
            this.P2M = p2;
            this._leafWidthM = leafWidthM;
            this.leftCount = 2;
            this.rightCount = 2;
            this.existJointBar = false;
            this.leafOpenMethod = LeafOpenMethod.In;
            this.barJoinType = BarJoinType.Straight45;
            this._leafElementList = new List<Leaf>();
            ReCalFoldLeaf();
        }

        #region 属性
        /// <summary>左组扇数(可为 0)</summary>
        public int LeftCount
        {
            get { return leftCount; }
            // A negative count is stored as 0, e.g. LeftCount = -1 leaves leftCount at 0. Changing
            // a count does not touch the leaves; ReCal sees the new total and rebuilds.
            set { leftCount = System.Math.Max(0, value); }
        }

        /// <summary>右组扇数(可为 0)</summary>
        public int RightCount
        {
            get { return rightCount; }
            set { rightCount = System.Math.Max(0, value); }
        }

        /// <summary>左右两组之间是否有连接梃(随参数保存，用于型材统计)</summary>
        public bool ExistJointBar
        {
            get { return existJointBar; }
            set { existJointBar = value; }
        }

        /// <summary>开启方式：内开、外开或固定</summary>
        public LeafOpenMethod LeafOpenMethod
        {
            get { return leafOpenMethod; }
            set { leafOpenMethod = value; }
        }

        /// <summary>各扇框的连接方式</summary>
        public BarJoinType BarJoinType
        {
            get { return barJoinType; }
            set { barJoinType = value; }
        }
        #endregion

        #region 方法
        /// <summary>第 index 扇(自左向右)的开启方式</summary>
        private LeafOpenWay GetLeafOpenWay(int index)
        {
            // Indices below leftCount form the left group. With 2 left and 2 right, indices 0–1
            // open left and 2–3 open right; any method other than In or Out gives None.
            bool left = index < leftCount;
            if (leafOpenMethod == LeafOpenMethod.In)
            {
                return left ? LeafOpenWay.InwardLeft : LeafOpenWay.InwardRight;
            }
            if (leafOpenMethod == LeafOpenMethod.Out)
            {
                return left ? LeafOpenWay.OutwardLeft : LeafOpenWay.OutwardRight;
            }
            return LeafOpenWay.None;
        }

        /// <summary>第 index 扇(自左向右)的对角点</summary>
        private void GetLeafRect(int index, out Vector2 p1, out Vector2 p2)
        {
            int count = leftCount + rightCount;
            // Width is split evenly. From x 0 to 2.4 with four leaves, each gets 0.6, so index 1
            // runs from 0.6 to 1.2; every leaf spans the full height.
            float perWidth = (P2M.x - P1M.x) / count;
            p1 = VirtualCCHelper.RoundM(new Vector2(P1M.x + perWidth * index, P1M.y));
            p2 = VirtualCCHelper.RoundM(new Vector2(P1M.x + perWidth * (index + 1), P2M.y));
        }

        /// <summary>按当前扇数重新生成全部扇(扇数改变后调用；渲染对象需重建)</summary>
        public void ReCalFoldLeaf()
        {
            _leafElementList.Clear();
            int count = leftCount + rightCount;
            // With both counts at 0 the loop body never runs, so GetLeafRect never divides by a
            // zero count and the list stays empty.
            for (int i = 0; i < count; i++)
            {
                Vector2 p1, p2;
                GetLeafRect(i, out p1, out p2);
                Leaf leaf = new Leaf(p1, p2, GetLeafOpenWay(i), barJoinType, _leafWidthM);
                // Each leaf takes this element's OwnFrame as it stands now. ReCal does not copy it
                // again, so a later change reaches the leaves only through a rebuild.
                leaf.OwnFrame = this.OwnFrame;
                leaf.OwnElement = this;
                _leafElementList.Add(leaf);
            }
        }

        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            P1M = VirtualCCHelper.RoundM(_p1);
            P2M = VirtualCCHelper.RoundM(_p2);
        }

        /// <summary>
        /// 按当前尺寸、开启方式与连接方式重算各扇；扇数与现有扇不一致时重新生成。
        /// </summary>
        public override void ReCal()
        {
            int count = leftCount + rightCount;
            if (_leafElementList.Count != count)
            {
                ReCalFoldLeaf();
                return;
            }
            for (int i = 0; i < count; i++)
            {
                Vector2 p1, p2;
                GetLeafRect(i, out p1, out p2);
                Leaf leaf = _leafElementList[i];
                leaf.BarJoinType = barJoinType;
                leaf.UpdateLeaf(p1, p2, GetLeafOpenWay(i));
                leaf.ReCal();
            }
        }

        public override bool CheckIn(Vector3 touchPt)
        {
            // Edges count as inside and z is ignored. The test expects P1M to be the lower-left
            // corner; otherwise no point passes.
            return touchPt.x >= P1M.x && touchPt.x <= P2M.x && touchPt.y >= P1M.y && touchPt.y <= P2M.y;
        }
        #endregion
    }
}
