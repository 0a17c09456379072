/*
 * A rectangular hole that stores only metre sizes; the millimetre properties convert on every get
 * and set, and attach point, hole type and offset go to BaseHole.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>矩形孔(HoleType 1)，以偏移点为中心</summary>
    public class RectangleHole : BaseHole
    {
        private float widthM;
        private float heightM;

        public RectangleHole(int _attachPt, int _holeType, Vector2 _offsetM, float _widthM, float _heightM)
            : base(_attachPt, _holeType, _offsetM)
        {
            widthM = _widthM;
            heightM = _heightM;
        }

        /// <summary>宽(m)</summary>
        public float WidthM
        {
            get { return widthM; }
            set { widthM = value; }
        }

        /// <summary>高(m)</summary>
        public float HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }

        /// <summary>宽(mm)</summary>
        public float WidthMM
        {
            get { return widthM * 1000; }
            // E.g. setting WidthMM to 500 stores 0.5; there is no range check, so zero or negative
            // sizes are kept.
            set { widthM = value * 0.001f; }
        }

        /// <summary>高(mm)</summary>
        public float HeightMM
        {
            get { return heightM * 1000; }
            set { heightM = value * 0.001f; }
        }
    }
}
