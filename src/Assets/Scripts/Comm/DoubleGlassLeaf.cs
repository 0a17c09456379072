/*
 * Builds a DoubleLeaf from two corner points, a leaf width defaulting to 0.5 and the "GlassLeaf"
 * string, changes only TypeName, and leaves ReCal entirely to the base.
 */
using UnityEngine;
using Assets.Scripts.Interface;
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 双玻璃窗扇，本类为窗扇的mesh展示相关，把门Entity的数据Display出来
    /// windows在door和leaf中间，leaf分左右扇单窗扇（有时是连续的、有时宽度特别大的窗扇可能会分割成几个小窗扇，但也算单扇window）
    /// </summary>
    public class DoubleGlassLeaf : DoubleLeaf
    {
        public DoubleGlassLeaf(Vector2 _p1, Vector2 _p2, float _leafWidthM = 0.5f) : base(_p1, _p2, _leafWidthM, "GlassLeaf")
        {
            TypeName = "DoubleGlassLeaf";
        }
        //玻璃窗左右宽都为0.5f ，不可像木门扇那样改变左右扇比例
        public override void ReCal()
        {
            base.ReCal();
        }
    }
}
