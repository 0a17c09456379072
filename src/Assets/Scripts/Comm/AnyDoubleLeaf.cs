/*
 * Models a two-leaf window that fills one hole of its owning frame. The hole's four corner points
 * are reduced to their bounding rectangle, which is then split at its vertical midline into a left
 * and a right leaf. The constructor picks the open direction from the global default and runs Cal,
 * which creates both leaves. ReCal later re-fits those same leaf objects to the hole, so it relies
 * on Cal having already created them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意窗-双扇
    /// </summary>
    public class AnyDoubleLeaf : GALSARENDrawBase
    {
        public AnyDoubleLeaf(string _holeIndexGuid, FrameBase _frm, double _leafWidthM)
        {
            typeName = GetType().Name;
            DrawQuationType = QuationType.DoubleGlassLeaf;
            holeIndexGuid = _holeIndexGuid;
            ownFrame = _frm;
            leafWidthM = _leafWidthM;
            // InwardLeft and InwardRight map to In; every other default open way maps to Out.
            if (VirtualSunHouseHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardLeft ||
                VirtualSunHouseHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardRight)
            {
                this.openMethod = LeafOpenMethod.In;
            }
            else
            {
                this.openMethod = LeafOpenMethod.Out;
            }
            // Cal runs before any caller can set HGT, VGT or Angle, so the leaves start with those
            // values at zero.
            this.Cal();
        }

        private LeafOpenMethod openMethod;

        /// <summary>
        /// 水平等高
        /// </summary>
        public int HGT { get; set; }
        /// <summary>
        /// 垂直等高
        /// </summary>
        public int VGT { get; set; }


        /// <summary>
        /// Identifies which entry of the owning frame's HoleInfoGroup this window fills.
        /// </summary>
        protected string holeIndexGuid = string.Empty;
        protected Double leafWidthM = 0.05f;
        BarJoinType frameJoinType = BarJoinType.Straight45;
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

        int angle;
        public int Angle { get { return angle; } set { angle = value; } }
        AnyFixedLeaf leftLeaf;
        public AnyFixedLeaf LeftLeaf { get { return leftLeaf; } set { leftLeaf = value; } }
        AnyFixedLeaf rightLeaf;
        public AnyFixedLeaf RightLeaf { get { return rightLeaf; } set { rightLeaf = value; } }
        public LeafOpenMethod OpenMethod { get { return openMethod; } set { openMethod = value; } }
        double area = 0;
        public double Area { get { return area; } set { area = value; } }
        public override void Cal()
        {

            // Holes without exactly four points are skipped, and area, center and leaves are left
            // unchanged.
            HoleInfo tempHole = ownFrame.HoleInfoGroup.Find(item => { return item.Guid == holeIndexGuid; });
            List<BarBase> barListTemp = tempHole.BarList;
            List<Vector2d> barPtList = tempHole.PtList;
            int count = barPtList.Count;
            if (count != 4)
            {
                return;
            }
            // Only the bounding box is used, so a non-rectangular quad is treated as its enclosing
            // rectangle. For corners spanning x 0..2 and y 0..1.5, area is 3 and the center is (1,
            // 0.75).
            double xMin = barPtList.Min(item => { return item.x; });
            double xMax = barPtList.Max(item => { return item.x; });
            double yMin = barPtList.Min(item => { return item.y; });
            double yMax = barPtList.Max(item => { return item.y; });
            area = (xMax - xMin) * (yMax - yMin);
            centerPt = 0.5 * new Vector2d(xMin + xMax, yMin + yMax);

            // The midpoint x splits the box in half. In that example the left leaf covers (0,0) to
            // (1,1.5) and the right leaf covers (1,0) to (2,1.5).
            leftLeaf = new AnyFixedLeaf(new Vector2d(xMin, yMin), new Vector2d(0.5d * (xMin + xMax), yMax), ownFrame, leafWidthM, this.openMethod, 0);
            leftLeaf.HGT = HGT;
            leftLeaf.VGT = VGT;

            rightLeaf = new AnyFixedLeaf(new Vector2d(0.5d * (xMin + xMax), yMin), new Vector2d(xMax, yMax), ownFrame, leafWidthM, this.openMethod, 1);
            rightLeaf.HGT = HGT;
            rightLeaf.VGT = VGT;

        }

        public override void ReCal()
        {
            HoleInfo tempHole = ownFrame.HoleInfoGroup.Find(item => { return item.Guid == holeIndexGuid; });
            List<BarBase> barListTemp = tempHole.BarList;
            List<Vector2d> barPtList = tempHole.PtList;
            int count = barPtList.Count;
            if (count != 4)
            {
                return;
            }

            double xMin = barPtList.Min(item => { return item.x; });
            double xMax = barPtList.Max(item => { return item.x; });
            double yMin = barPtList.Min(item => { return item.y; });
            double yMax = barPtList.Max(item => { return item.y; });
            area = (xMax - xMin) * (yMax - yMin);
            centerPt = 0.5 * new Vector2d(xMin + xMax, yMin + yMax);

            if (this.AttachObject != null)
            {
                // If a scene object is attached, it is moved to follow the recomputed center.
                this.AttachObject.transform.position = DrawCenterPt3;
            }

            // Unlike Cal, the existing leaves are updated in place, and the current Angle is
            // passed to them.
            leftLeaf.Update(new Vector2d(xMin, yMin), new Vector2d(0.5d * (xMin + xMax), yMax), this.openMethod, this.angle);
            rightLeaf.Update(new Vector2d(0.5d * (xMin + xMax), yMin), new Vector2d(xMax, yMax), this.openMethod, this.angle);

            // HGT and VGT are copied into the leaves before their ReCal runs, so each leaf
            // recalculates with the current values.
            leftLeaf.HGT = HGT;
            leftLeaf.VGT = VGT;
            rightLeaf.HGT = HGT;
            rightLeaf.VGT = VGT;


            leftLeaf.ReCal();
            rightLeaf.ReCal();
        }
    }
}
