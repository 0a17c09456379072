/*
 * Models a double-leaf opening as two leaves side by side, splitting the span between two corner
 * points at the midpoint of their x values. The open direction (in or out) is read once from the
 * shared parameter configuration at construction and turned into a separate left and right open
 * way for each leaf. Resizing re-splits the span and passes the new bounds to both leaves. ReCal
 * also pushes the shared angle and bar join type into both leaves before asking each one to
 * recalculate itself.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class DoubleLeaf : CCBase
    {
        #region Coordinate
        #region Arrtibutes
        /// <summary>
        /// Copied into both leaves on every ReCal, so a change here takes effect only after ReCal
        /// runs.
        /// </summary>
        private BarJoinType barJoinType = BarJoinType.Straight45;
        /// <summary>
        /// Applied to both leaves in ReCal, so it overwrites any angle a leaf was given on its own.
        /// </summary>
        public int _angle;
        /// <summary>
        /// 开启方式
        /// </summary>
        public LeafOpenMethod _OpenMethod;      
        public Leaf _leftLeaf;
        public Leaf _rightLeaf;
        public float _leafWidthM;
        #endregion

        #region Construct
        public DoubleLeaf(Vector2 _p1, Vector2 _p2, float leafWidthM)
        {
            TypeName = "DoubleLeaf";
            this.P1M = _p1;
            this.P2M = _p2;
            // Only the two inward defaults give In; every other configured way gives Out.
            if (VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardLeft ||
                 VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardRight)
            {
                _OpenMethod = LeafOpenMethod.In;
            }
            else
            {
                _OpenMethod = LeafOpenMethod.Out;
            }

            // Must be assigned before the leaves are built, because both leaf constructors take
            // this field.
            this._leafWidthM = leafWidthM;
            // The left leaf runs from _p1 to the x midpoint at _p2's height, and the right leaf
            // from the midpoint at _p1's height to _p2. For example, _p1 (0,0) and _p2 (2,1.5)
            // give (0,0)-(1,1.5) and (1,0)-(2,1.5).
            _leftLeaf = new Leaf(_p1, new Vector2((_p1.x + _p2.x) * 0.5f, _p2.y), GetLeftLeafOpenWay(), _leafWidthM);
            _rightLeaf = new Leaf(new Vector2((_p1.x + _p2.x) * 0.5f, _p1.y), _p2, GetRightLeafOpenWay(), _leafWidthM);
        }

		public DoubleLeaf(Vector2 _p1, Vector2 _p2, float leafWidthM,string type)
		{
			TypeName = "DoubleLeaf";
			this.P1M = _p1;
			this.P2M = _p2;
            if (VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardLeft ||
                 VirtualCCHelper.ParaConfig.LeafDefaultOpenWay == LeafOpenWay.InwardRight)
            {
                _OpenMethod = LeafOpenMethod.In;
            }
            else
            {
                _OpenMethod = LeafOpenMethod.Out;
            }
			this._leafWidthM = leafWidthM;
            // Any type string other than the two named ones falls back to plain Leaf.
            if (type == "ScreenLeaf")
            {
                _leftLeaf = new ScreenLeaf(_p1, new Vector2((_p1.x + _p2.x) * 0.5f, _p2.y), GetLeftLeafOpenWay(), _leafWidthM);
			    _rightLeaf = new ScreenLeaf(new Vector2((_p1.x + _p2.x) * 0.5f, _p1.y), _p2, GetRightLeafOpenWay(), _leafWidthM);
            }
            else if (type =="GlassLeaf")
            {
                _leftLeaf = new GlassLeaf(_p1, new Vector2((_p1.x + _p2.x) * 0.5f, _p2.y), GetLeftLeafOpenWay(), _leafWidthM);
                _rightLeaf = new GlassLeaf(new Vector2((_p1.x + _p2.x) * 0.5f, _p1.y), _p2, GetRightLeafOpenWay(), _leafWidthM);
            }
            else
            {
                _leftLeaf = new Leaf(_p1, new Vector2((_p1.x + _p2.x) * 0.5f, _p2.y), GetLeftLeafOpenWay(), _leafWidthM);
                _rightLeaf = new Leaf(new Vector2((_p1.x + _p2.x) * 0.5f, _p1.y), _p2, GetRightLeafOpenWay(), _leafWidthM);
            }
		}

        public BarJoinType BarJoinType
        {
            get { return barJoinType; }
            set { barJoinType = value; }
        }


        #endregion

        #region UpdateSize
        public void UpdateLeaf(Vector2 _p1, Vector2 _p2)
        {
            this.P1M = VirtualCCHelper.RoundM(_p1);
            this.P2M = VirtualCCHelper.RoundM(_p2);

            // Open ways are recomputed from _OpenMethod on every call, so a change to _OpenMethod
            // reaches the leaves on the next resize or ReCal.
            _leftLeaf.UpdateLeaf(_p1, new Vector2((_p1.x + _p2.x) * 0.5f, _p2.y), GetLeftLeafOpenWay());
            _rightLeaf.UpdateLeaf(new Vector2((_p1.x + _p2.x) * 0.5f, _p1.y), _p2, GetRightLeafOpenWay());
        }


        public override void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
            UpdateLeaf(_p1, _p2);
        }
        #endregion

        public override void ReCal()
        {
            // Re-splits from the stored corners first, so the leaves have current bounds before
            // their own ReCal runs.
            UpdateLeaf(this.P1M, this.P2M);

            this._leftLeaf.Angle = _angle;
            this._rightLeaf.Angle = _angle;

            this._leftLeaf.BarJoinType = this.BarJoinType;
            this._rightLeaf.BarJoinType = this.BarJoinType;

            // Each leaf recalculates only after the angle and bar join type have been set, so it
            // uses this object's values.
            this._leftLeaf.ReCal();
            this._rightLeaf.ReCal();
        }
        #endregion

        #region Measure
        public LeafOpenWay GetLeftLeafOpenWay()
        {
            if (_OpenMethod == LeafOpenMethod.In)
            {
                return LeafOpenWay.InwardLeft;
            }
            else if (_OpenMethod == LeafOpenMethod.Out)
            {
                return LeafOpenWay.OutwardLeft;
            }
            return LeafOpenWay.None;
        }

        public LeafOpenWay GetRightLeafOpenWay()
        {
            if (_OpenMethod == LeafOpenMethod.In)
            {
                return LeafOpenWay.InwardRight;
            }
            else if (_OpenMethod == LeafOpenMethod.Out)
            {
                return LeafOpenWay.OutwardRight;
            }
            return LeafOpenWay.None;
        }
        #endregion
    }
}
