/*
 * Screen-leaf kind of AnyLeaf that keeps the base construction and only sets its type name and
 * DrawQuationType to QuationType.ScreenLeaf.
 */
using UnityEngine;
using DestMath;

namespace Assets.Scripts.Comm
{
    public class AnyScreenLeaf : AnyLeaf
    {
        public AnyScreenLeaf(string _holeIndex, FrameBase _frm, double _leafWidthM)
            : base(_holeIndex, _frm, _leafWidthM)
        {
            typeName = this.GetType().Name;
            this.DrawQuationType = QuationType.ScreenLeaf;
        }
    }
}
