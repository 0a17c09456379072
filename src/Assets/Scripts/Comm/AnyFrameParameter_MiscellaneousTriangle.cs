/*
 * Adds one length, L1, to the base triangle parameters and, unlike the sibling classes, clamps it
 * at both ends relative to WidthM; the raw field is what Json.NET serializes.
 */
using System.ComponentModel;
using Assets.Scripts.Comm;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意边形参数类(杂项三角形)
    /// </summary>
    public class AnyFrameParameter_MiscellaneousTriangle : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_MiscellaneousTriangle()
        {
        }

        public AnyFrameParameter_MiscellaneousTriangle(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // The base constructor runs first, so the two-sided clamp in L1 uses the WidthM it
            // produced.
            L1 = _l1;
        }

        public AnyFrameParameter_MiscellaneousTriangle(AnyFrameParameter_MiscellaneousTriangle _anyFrame) : base(_anyFrame)
        {
            L1 = _anyFrame.L1;
        }

        /// <summary>
        /// 左上宽度
        /// </summary>
        [DescriptionAttribute("l1")]
        [JsonIgnore]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // With WidthM 3.0: an input of 3.0 or 2.999995 takes the first branch and becomes 3.0
            // times MaxValue; 0 or any negative value takes the second and becomes 3.0 times (1
            // minus MaxValue); 1.2 is stored as is.
            set
            {
                // 将数值限定在0-L之间
                if (value - WidthM > -0.00001f)
                    l1 = WidthM * VirtualSunHouseHelper.MaxValue;
                else if (value < 0.00001f)
                    l1 = WidthM * (1 - VirtualSunHouseHelper.MaxValue);
                else
                    l1 = value;
            }
        }
    }
}
