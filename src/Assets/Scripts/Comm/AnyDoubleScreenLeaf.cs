/*
 * A screen variant of AnyDoubleLeaf that passes the hole index, frame and leaf width straight to
 * the base constructor and changes only the recorded type name and quotation type.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyDoubleScreenLeaf: AnyDoubleLeaf
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_holeIndex"></param>
        /// <param name="_frm"></param>
        /// <param name="_leafWidthM"></param>
        public AnyDoubleScreenLeaf(string _holeIndex,FrameBase _frm,double _leafWidthM) : base(_holeIndex,_frm,_leafWidthM)
        {
            typeName = this.GetType().Name;
            DrawQuationType = QuationType.DoubleScreenLeaf;
        }
    }
}
