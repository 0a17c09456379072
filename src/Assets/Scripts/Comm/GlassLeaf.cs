/*
 * Glass window frame built on Leaf. Each constructor forwards its arguments to the matching Leaf
 * constructor and then sets TypeName, so the name is GlassLeaf whatever the base assigned. ReCal
 * adds nothing beyond the base recalculation.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃窗框
    /// </summary>
    public class GlassLeaf : Leaf
    {
        #region Constructor

        public GlassLeaf(Vector2 _p1, Vector2 _p2)
            : base(_p1, _p2)
        {
            this.TypeName = "GlassLeaf";
        }

        public GlassLeaf(Vector2 _p1, Vector2 _p2, float _leafWidthM)
            : base(_p1, _p2, _leafWidthM)
        {
            this.TypeName = "GlassLeaf";
        }

        public GlassLeaf(Vector2 _p1, Vector2 _p2, LeafOpenWay leafOpenWay, float _leafWidthM)
            : base(_p1, _p2, leafOpenWay, _leafWidthM)
        {
            this.TypeName = "GlassLeaf";
        }

        public GlassLeaf(Vector2 _p1, Vector2 _p2, DXFPara dXFPara) : base(_p1, _p2, dXFPara)
        {
            this.TypeName = "GlassLeaf";
        }

        public override void ReCal()
        {
            base.ReCal();
        }
        #endregion
    }
}
