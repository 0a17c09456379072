/*
 * Holds one length L1 and two heights H1 and H2 for this pentagon frame, on top of the base size
 * and position. The setters cap L1 by WidthM and both heights by HeightM at the moment of setting.
 * That is why the constructors assign them only after the base constructor has stored the size.
 * JSON stores the raw private fields.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm {
    public class AnyFrameParameter_PentagonWithStairsOnLeft : AnyFrameParameter
    {

        /// <summary>
        /// 屋面尖头相对于图块左上角的距离
        /// </summary>
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;

        public AnyFrameParameter_PentagonWithStairsOnLeft() { }

        public AnyFrameParameter_PentagonWithStairsOnLeft(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1, double _h2) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
            H1 = _h1;
            H2 = _h2;
        }

        /// <summary>
        /// The copy goes through the setters, so its values are clamped again.
        /// </summary>
        public AnyFrameParameter_PentagonWithStairsOnLeft(AnyFrameParameter_PentagonWithStairsOnLeft _para) : base(_para)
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
            // With HeightM 2, setting 1 keeps 1, while setting 5 stores 2 *
            // VirtualSunHouseHelper.MaxValue.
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
