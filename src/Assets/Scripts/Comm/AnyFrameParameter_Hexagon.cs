/*
 * Holds the six extra measurements of a hexagon-shaped frame, on top of the width, height and
 * position kept by AnyFrameParameter. Each public property clamps its value when set: the
 * horizontal lengths are checked against WidthM and the vertical ones against HeightM. The base
 * constructor must therefore store the size before these setters run. JSON deserialization writes
 * the private fields directly and skips that check, while both non-default constructors go through
 * the setters.
 */
namespace Assets.Scripts.Comm {
    using System.ComponentModel;
    using Newtonsoft.Json;
    using UnityEngine;
    public class AnyFrameParameter_Hexagon : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double l2;
        [JsonProperty]
        private double l3;
        [JsonProperty]
        private double l4;
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;

        /// <summary>
        /// Used for JSON deserialization; the fields stay 0 until the serializer fills them.
        /// </summary>
        public AnyFrameParameter_Hexagon() { }

        public AnyFrameParameter_Hexagon(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _l2, double _l3, double _l4, double _h1, double _h2) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            L2 = _l2;
            L3 = _l3;
            L4 = _l4;
            H1 = _h1;
            H2 = _h2;
        }

        /// <summary>
        /// Copying goes through the setters, which apply the clamp again against the copied size. A
        /// field that was loaded out of range from JSON therefore comes out clamped in the copy.
        /// </summary>
        public AnyFrameParameter_Hexagon(AnyFrameParameter_Hexagon _para) : base(_para)
        {
            L1 = _para.L1;
            L2 = _para.L2;
            L3 = _para.L3;
            L4 = _para.L4;
            H1 = _para.H1;
            H2 = _para.H2;
        }

        [JsonIgnore]
        [Description("h2")]
        public double H2
        {
            get
            { return h2; }
            // Example with HeightM 3: 2.5 is kept. 3 or 2.999995 fails the margin of about 1e-5
            // and becomes 3 * VirtualSunHouseHelper.MaxValue. Negative values pass unchanged.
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
        [Description("l4")]
        public double L4
        {
            get
            { return l4; }
            set
            { l4 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("l3")]
        public double L3
        {
            get
            { return l3; }
            set
            { l3 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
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
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
}
