/*
 * Holds the parameters for placing a mullion bar inside a frame: the owning frame, the two bars it
 * runs between (MinBar and MaxBar) and four points Pt0 to Pt3. Every member is a plain read-write
 * property over a private field, and nothing is computed or checked here. The constructor sets
 * only the frame and the two bars, so Pt0 to Pt3 keep their default value until assigned.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class AnyMullionBarPara
    {
        private FrameBase frameBase;
        private BarBase minBar;
        private BarBase maxBar;
        private Vector2d pt0;
        private Vector2d pt1;
        private Vector2d pt2;
        private Vector2d pt3;

        public AnyMullionBarPara(FrameBase _frameBase, BarBase _minBar, BarBase _maxBar)
        {
            frameBase = _frameBase;
            minBar = _minBar;
            maxBar = _maxBar;
        }

        public Vector2d Pt0
        {
            get { return pt0; }
            set { pt0 = value; }
        }

        public Vector2d Pt1
        {
            get { return pt1; }
            set { pt1 = value; }
        }

        public Vector2d Pt2
        {
            get { return pt2; }
            set { pt2 = value; }
        }

        public Vector2d Pt3
        {
            get { return pt3; }
            set { pt3 = value; }
        }

        public FrameBase FrameBase
        {
            get { return frameBase; }
            set { frameBase = value; }
        }
        public BarBase MinBar
        {
            get { return minBar; }
            set { minBar = value; }
        }

        public BarBase MaxBar
        {
            get { return maxBar; }
            set { maxBar = value; }
        }
    }
}
