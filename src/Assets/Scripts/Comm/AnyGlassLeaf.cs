/*
 * Leaf subtype that forwards its constructor arguments to AnyLeaf, then sets typeName to its
 * runtime class name and DrawQuationType to GlassLeaf.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyGlassLeaf : AnyLeaf
    {
        public AnyGlassLeaf(string _holeIndexGuid, FrameBase _frm, double _leafWidthM):base(_holeIndexGuid, _frm, _leafWidthM)
        {
            this.typeName = this.GetType().Name;
            this.DrawQuationType = QuationType.GlassLeaf;
        }
    }
}
