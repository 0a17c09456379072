/*
 * Round hole that adds a radius, kept in metres with a millimetre view, to the corner and offset
 * held by BaseHole.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>圆孔(HoleType 0)</summary>
    public class CircleHole : BaseHole
    {
        private float radiusM;

        public CircleHole(int _attachPt, int _holeType, Vector2 _offsetM, float _radiusM)
            : base(_attachPt, _holeType, _offsetM)
        {
            radiusM = _radiusM;
        }

        /// <summary>半径(m)</summary>
        public float RadiusM
        {
            get { return radiusM; }
            set { radiusM = value; }
        }

        /// <summary>半径(mm)</summary>
        public float RadiusMM
        {
            // Reads metres as millimetres, e.g. 0.015 m gives 15 mm; the setter scales back by
            // 0.001.
            get { return radiusM * 1000; }
            set { radiusM = value * 0.001f; }
        }
    }
}
