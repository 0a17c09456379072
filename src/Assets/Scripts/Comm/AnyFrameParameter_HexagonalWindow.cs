/*
 * Defines four parameter sets for hexagon frames with a gap, each adding one horizontal length L1
 * and one vertical length H1 to the base frame size. The four classes have identical bodies, so
 * only the type tells them apart. L1 is clamped against WidthM and H1 against HeightM when set,
 * using the size the base constructor has already stored. JSON reads and writes only the private
 * fields for these two values, so deserialized values skip the clamp.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm {
    public class AnyFrameParameter_HexagonGapLeftUp : AnyFrameParameter
    {

        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        /// <summary>
        /// Used by the JSON serializer; l1 and h1 stay 0 until it writes them.
        /// </summary>
        public AnyFrameParameter_HexagonGapLeftUp() { }

        /// <summary>
        /// The base call runs first, so the L1 and H1 setters below compare against the _widthM and
        /// _heightM passed here.
        /// </summary>
        public AnyFrameParameter_HexagonGapLeftUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_HexagonGapLeftUp(AnyFrameParameter_HexagonGapLeftUp _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        [JsonIgnore]
        [Description("h1")]
        public double H1
        {
            get
            { return h1; }
            // A value within about 1e-5 of HeightM, or above it, is swapped for HeightM *
            // VirtualSunHouseHelper.MaxValue. For example, with HeightM 1.2, 0.8 stays 0.8 but 1.2
            // is replaced.
            set
            { h1 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("l1")]
        public double L1
        {
            get
            { return l1; }
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    public class AnyFrameParameter_HexagonGapRightUp : AnyFrameParameter
    {

        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_HexagonGapRightUp() { }

        public AnyFrameParameter_HexagonGapRightUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
        }

        /// <summary>
        /// Reads the source through its getters and writes through the setters, so the copy is
        /// clamped again against the size that base(_para) copied.
        /// </summary>
        public AnyFrameParameter_HexagonGapRightUp(AnyFrameParameter_HexagonGapRightUp _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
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
        [Description("l1")]
        public double L1
        {
            get
            { return l1; }
            // The width check mirrors H1: with WidthM 0.9, 0.5 is kept and 0.9 is replaced.
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    public class AnyFrameParameter_HexagonGapLeftDown : AnyFrameParameter
    {

        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_HexagonGapLeftDown() { }

        /// <summary>
        /// Arguments come in the order l1 then h1, the same as in the other three gap classes.
        /// </summary>
        public AnyFrameParameter_HexagonGapLeftDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_HexagonGapLeftDown(AnyFrameParameter_HexagonGapLeftDown _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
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
        [Description("l1")]
        public double L1
        {
            get
            { return l1; }
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    public class AnyFrameParameter_HexagonGapRightDown : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_HexagonGapRightDown() { }

        public AnyFrameParameter_HexagonGapRightDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_HexagonGapRightDown(AnyFrameParameter_HexagonGapRightDown _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        [JsonIgnore]
        [Description("h1")]
        public double H1
        {
            get
            { return h1; }
            // Only the upper bound is checked, so zero and negative heights are stored as given.
            set
            { h1 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("l1")]
        public double L1
        {
            get
            { return l1; }
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
}
