/*
 * Creates a double leaf from the given hole index, frame and leaf width, and tags it with its
 * runtime type name and the double-glass quotation type.
 */
using UnityEngine;
using DestMath;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 带双层玻璃的扇
    /// </summary>
    public class AnyDoubleGlassLeaf : AnyDoubleLeaf
    {
        
        public AnyDoubleGlassLeaf(string _holeIndex, FrameBase _frm, double _leafWidthM)
            : base(_holeIndex, _frm, _leafWidthM)
        {
            typeName = GetType().Name;
            DrawQuationType = QuationType.DoubleGlassLeaf;
        }
        
    }
}
