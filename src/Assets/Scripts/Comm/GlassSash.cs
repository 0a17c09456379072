/*
 * Glass sash built on BaseSash. The constructor passes the points, a default leaf width of 0.5 and
 * the type name to the base, then marks sashType as GlassSash.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃窗扇
    /// </summary>
    public class GlassSash : BaseSash
    {
        public GlassSash(Vector2 _p1, Vector2 _p2, float _leafWidthM = 0.5f)
            : base(_p1, _p2, _leafWidthM, "GlassSash")
        {
            this.sashType = SashType.GlassSash;
            this.TypeName = "GlassSash";
        }

        public override void ReCal()
        {
            base.ReCal();
        }
    }
}
