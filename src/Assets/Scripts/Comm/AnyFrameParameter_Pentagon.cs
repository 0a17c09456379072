/*
 * Stores the three extra measurements of a pentagon frame, one horizontal length L1 and two
 * heights H1 and H2, next to the size held by AnyFrameParameter. The setters cap H1 and H2 by
 * HeightM and L1 by WidthM. JSON holds only the private fields, so deserialized values bypass
 * those caps.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm {
    public class AnyFrameParameter_Pentagon : AnyFrameParameter
    {

        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_Pentagon() { }

        /// <summary>
        /// The parameters come as l1, h1, h2, while the fields are declared h1, h2, l1. Each setter
        /// checks against the size stored by the base constructor, which runs first.
        /// </summary>
        public AnyFrameParameter_Pentagon(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1, double _h2) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
            H2 = _h2;
        }

        public AnyFrameParameter_Pentagon(AnyFrameParameter_Pentagon _para) : base(_para)
        {
            L1 = _para.L1;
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
