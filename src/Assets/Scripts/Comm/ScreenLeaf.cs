/*
 * A Leaf whose three constructors forward points, optional leaf width and opening way unchanged to
 * the base and set TypeName to "ScreenLeaf"; ReCal adds nothing to the base recalculation.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class ScreenLeaf : Leaf
    {
        public ScreenLeaf( Vector2 _p1, Vector2 _p2) : base(_p1, _p2)
        {
            TypeName = "ScreenLeaf";
        }

        public ScreenLeaf(Vector2 _p1, Vector2 _p2, float _leafWidthM) : base(_p1, _p2, _leafWidthM)
        {
            TypeName = "ScreenLeaf";
        }

        public ScreenLeaf(Vector2 _p1, Vector2 _p2, LeafOpenWay leafOpenWay, float _leafWidthM) : base(_p1,_p2, leafOpenWay,_leafWidthM)
        {
            TypeName = "ScreenLeaf";
        }


        public override void ReCal()
        {

            base.ReCal();


        }
    }
}
