/*
 * Stores two horizontal lengths, L1 and L2, and two heights, H1 and H2, beside the base size and
 * position. The setters cap the lengths by WidthM and the heights by HeightM when assigned.
 * Because the constructors assign after base(...) returns, the caps use the new frame size. These
 * measurements go to JSON through the private fields alone.
 */
namespace Assets.Scripts.Comm {
    using System.ComponentModel;
    using Newtonsoft.Json;
    using UnityEngine;
    public class AnyFrameParameter_RightHexagon : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double l2;
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;

        public AnyFrameParameter_RightHexagon() { }

        public AnyFrameParameter_RightHexagon(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _l2, double _h1, double _h2) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            L2 = _l2;
            H1 = _h1;
            H2 = _h2;
        }

        /// <summary>
        /// Each value is set again through its setter, so an unclamped value loaded from JSON is
        /// clamped in the copy.
        /// </summary>
        public AnyFrameParameter_RightHexagon(AnyFrameParameter_RightHexagon _para) : base(_para)
        {
            L1 = _para.L1;
            L2 = _para.L2;
            H1 = _para.H1;
            H2 = _para.H2;
        }

        [JsonIgnore]
        [Description("h2")]
        public double H2
        {
            get
            { return h2; }
            set
            { h2 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("h1")]
        public double H1
        {
            get
            { return h1; }
            set
            { h1 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("l2")]
        public double L2
        {
            get
            { return l2; }
            set
            { l2 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("l1")]
        public double L1
        {
            get
            { return l1; }
            // With WidthM 1, 0.4 is kept, while 1 is replaced by WidthM *
            // VirtualSunHouseHelper.MaxValue.
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
}
