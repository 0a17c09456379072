/*
 * Holds a frame outline's width and height through the base plus two extra values, a second height
 * and an arc height, each stored by plain setters with no range check.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意边形参数类
    /// </summary>
    [Serializable]
    public class AnyFrameParameter_TrapezoidOnTopLeftWithArc : AnyFrameParameter
    {
        /// <summary>
        /// These fields carry Unity's SerializeField rather than the JsonProperty marks the sibling
        /// classes use; Json.NET still sees the public properties.
        /// </summary>
        [SerializeField] private double heightRightM;

        [SerializeField] private double arcHeightM;

        public AnyFrameParameter_TrapezoidOnTopLeftWithArc(string _typeName,
            AnyFrameType _frameType, Vector2 _p1M, double _widthM,
            double _heightM, double _heightRightM, double _arcHeightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            HeightRightM = _heightRightM;
            ArcHeightM = _arcHeightM;
        }

        public AnyFrameParameter_TrapezoidOnTopLeftWithArc(AnyFrameParameter_TrapezoidOnTopLeftWithArc _para) :
            base(_para)
        {
            HeightRightM = _para.HeightRightM;
            ArcHeightM = _para.ArcHeightM;
        }

        public double HeightRightM
        {
            get { return heightRightM; }
            set { heightRightM = value; }
        }

        public double ArcHeightM
        {
            get { return arcHeightM; }
            set { arcHeightM = value; }
        }
    }
}
