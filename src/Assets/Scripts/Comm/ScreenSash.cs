/*
 * A BaseSash with a default leaf width of 0.5 that marks itself a screen sash through both
 * sashType and TypeName; ReCal is the base's.
 */
using UnityEngine;
using Assets.Scripts.Interface;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Comm
{
    public class ScreenSash : BaseSash
    {

        public ScreenSash(Vector2 _p1, Vector2 _p2, float _leafWidthM = 0.5f ) : base(_p1, _p2, _leafWidthM, "ScreenSash")

        {
            sashType = SashType.ScreenSash;
            TypeName = "ScreenSash";

        }

        public override void ReCal()
        {
            base.ReCal();
        }
    }
}
