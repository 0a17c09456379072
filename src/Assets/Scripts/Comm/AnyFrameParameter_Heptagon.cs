/*
 * Holds the seven cut sizes of a heptagonal frame and limits each one against the frame's size
 * when it is assigned through its property. The constructors set every value through those
 * properties after the base constructor has run, so the limits use the WidthM and HeightM it left;
 * the copy constructor therefore re-limits copied values. Heights are tested against HeightM and
 * widths against WidthM, one value at a time, with no check between values on the same side.
 */
namespace Assets.Scripts.Comm {
    using System.ComponentModel;
    using Newtonsoft.Json;
    using UnityEngine;
    /// <summary>
    /// Heptagon (七边形): four corners cut, the top right one by l3 and h3 and the top left one only by h4, so the top left vertex is shared. l1/l2 are the bottom cuts, h1/h2 their heights. Each value is clamped on its own against the width or height, like the hexagon's.
    /// </summary>
    public class AnyFrameParameter_Heptagon : AnyFrameParameter
    {
        /// <summary>
        /// Json.NET reads and writes these private fields because of JsonProperty, while the
        /// properties are JsonIgnore; values loaded from JSON are stored here without passing
        /// through the setters.
        /// </summary>
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double l2;
        [JsonProperty]
        private double l3;
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;
        [JsonProperty]
        private double h3;
        [JsonProperty]
        private double h4;

        /// <summary>
        /// Used when Json.NET creates the object; all cut sizes start at 0.
        /// </summary>
        public AnyFrameParameter_Heptagon() { }

        public AnyFrameParameter_Heptagon(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _l2, double _l3, double _h1, double _h2, double _h3, double _h4) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            L2 = _l2;
            L3 = _l3;
            H1 = _h1;
            H2 = _h2;
            H3 = _h3;
            H4 = _h4;
        }

        /// <summary>
        /// base(_para) runs first, then each value goes through its setter again, so it is tested
        /// against the size the base constructor set.
        /// </summary>
        public AnyFrameParameter_Heptagon(AnyFrameParameter_Heptagon _para) : base(_para)
        {
            L1 = _para.L1;
            L2 = _para.L2;
            L3 = _para.L3;
            H1 = _para.H1;
            H2 = _para.H2;
            H3 = _para.H3;
            H4 = _para.H4;
        }

        [JsonIgnore]
        [Description("h4")]
        public double H4
        {
            get
            { return h4; }
            // A value is kept only if it is more than about 1e-5 below HeightM; otherwise it
            // becomes HeightM times VirtualSunHouseHelper.MaxValue. For example, with HeightM 2,
            // the value 1.5 stays, while 2 or 2.5 is replaced. Negative values pass unchanged.
            set
            { h4 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        [JsonIgnore]
        [Description("h3")]
        public double H3
        {
            get
            { return h3; }
            set
            { h3 = value + 1e-5f < HeightM ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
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
            // Widths follow the same rule against WidthM: with WidthM 1.2, the value 1.19 stays
            // and 1.2 is replaced.
            set
            { l1 = value + 1e-5f < WidthM ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
}
