/*
 * A double leaf whose two halves are both ScreenLeaf instances, 0.5 wide by default, with its own
 * type name.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class DoubleScreenLeaf:DoubleLeaf
    {
        public DoubleScreenLeaf(Vector2 _p1, Vector2 _p2, float _leafWidthM = 0.5f):base(_p1,_p2,_leafWidthM, "ScreenLeaf")
        {
            TypeName = "DoubleScreenLeaf";
        }

        public override void ReCal()
        {
            base.ReCal();
        }
    }
}
