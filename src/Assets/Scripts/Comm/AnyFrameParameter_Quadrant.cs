/*
 * Defines four quarter-circle frame parameter sets whose only extra measure is the radius r, which
 * is kept equal to both WidthM and HeightM. The overridden WidthM and HeightM setters write r,
 * heightM and widthM together, and R assigns through both of them. Changing any one of the three
 * therefore keeps the frame square. The four classes share one body, so only the type
 * distinguishes them, and r is the one field each adds to the JSON form.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 圆角窗——左下圆角窗
    /// </summary>
    public class AnyFrameParameter_QuadrantOnRightUp : AnyFrameParameter
    {
        /// <summary>
        /// Serialized radius; after any set through R, WidthM or HeightM, it equals widthM and
        /// heightM.
        /// </summary>
        [JsonProperty]
        private double r;
        public AnyFrameParameter_QuadrantOnRightUp() { }

        /// <summary>
        /// The radius is passed to the base as both width and height, then written to r directly so
        /// that all three start equal.
        /// </summary>
        public AnyFrameParameter_QuadrantOnRightUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _radius) : base(_typeName, _frameType, _p1M, _radius, _radius)
        {
            r = _radius;
        }

        /// <summary>
        /// Copies r from the source's R; width and height come from base(_anyFrame).
        /// </summary>
        public AnyFrameParameter_QuadrantOnRightUp(AnyFrameParameter_QuadrantOnRightUp _anyFrame) : base(_anyFrame)
        {
            r = _anyFrame.R;
        }

        [Description("r")]
        [JsonIgnore]
        public double R
        {
            get
            {
                return r;
            }

            // The chain runs right to left: WidthM = value sets all three fields, HeightM = value
            // sets them again, then r is set. For example, R = 0.6 leaves r, widthM and heightM
            // all at 0.6.
            set
            {
                r = HeightM = WidthM = value;
            }
        }

        [JsonIgnore]
        public override double HeightM
        {
            get { return heightM; }
            // Setting the height also sets the width and the radius, so a 0.5 frame becomes 0.8 by
            // 0.8 with r 0.8 after HeightM = 0.8. These overrides are not serialized themselves.
            set
            {
                r = heightM = widthM = value;
            }
        }

        [JsonIgnore]
        public override double WidthM
        {
            get { return widthM; }
            // Mirrors HeightM: any width write resizes the other two fields to match.
            set
            {
                r = heightM = widthM = value;
            }
        }
    }

    /// <summary>
    /// 圆角窗——左上圆角窗
    /// </summary>
    public class AnyFrameParameter_QuadrantOnRightDown : AnyFrameParameter
    {
        [JsonProperty]
        private double r;
        public AnyFrameParameter_QuadrantOnRightDown() { }

        /// <summary>
        /// Same constructor shape as the other quadrant classes: one radius stands for both sides.
        /// </summary>
        public AnyFrameParameter_QuadrantOnRightDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _radius) : base(_typeName, _frameType, _p1M, _radius, _radius)
        {
            r = _radius;
        }

        public AnyFrameParameter_QuadrantOnRightDown(AnyFrameParameter_QuadrantOnRightDown _anyFrame) : base(_anyFrame)
        {
            r = _anyFrame.R;
        }

        [Description("r")]
        [JsonIgnore]
        public double R
        {
            get
            {
                return r;
            }

            // Unlike the polygon parameter classes, no bound is applied here, so zero or negative
            // radii are stored as given.
            set
            {
                r = HeightM = WidthM = value;
            }
        }

        [JsonIgnore]
        public override double HeightM
        {
            get { return heightM; }
            set
            {
                r = heightM = widthM = value;
            }
        }

        [JsonIgnore]
        public override double WidthM
        {
            get { return widthM; }
            set
            {
                r = heightM = widthM = value;
            }
        }
    }

    /// <summary>
    /// 圆角窗——右下圆角窗
    /// </summary>
    public class AnyFrameParameter_QuadrantOnLeftUp : AnyFrameParameter
    {
        [JsonProperty]
        private double r;

        /// <summary>
        /// Used for JSON; r stays 0 until the serializer fills it.
        /// </summary>
        public AnyFrameParameter_QuadrantOnLeftUp() { }

        public AnyFrameParameter_QuadrantOnLeftUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _radius) : base(_typeName, _frameType, _p1M, _radius, _radius)
        {
            r = _radius;
        }

        public AnyFrameParameter_QuadrantOnLeftUp(AnyFrameParameter_QuadrantOnLeftUp _anyFrame) : base(_anyFrame)
        {
            r = _anyFrame.R;
        }

        [Description("r")]
        [JsonIgnore]
        public double R
        {
            get
            {
                return r;
            }

            set
            {
                r = HeightM = WidthM = value;
            }
        }

        [JsonIgnore]
        public override double HeightM
        {
            get { return heightM; }
            set
            {
                r = heightM = widthM = value;
            }
        }

        [JsonIgnore]
        public override double WidthM
        {
            get { return widthM; }
            set
            {
                r = heightM = widthM = value;
            }
        }
    }

    /// <summary>
    /// 圆角窗——右上圆角窗
    /// </summary>
    public class AnyFrameParameter_QuadrantOnLeftDown : AnyFrameParameter
    {
        [JsonProperty]
        private double r;

        public AnyFrameParameter_QuadrantOnLeftDown() { }

        public AnyFrameParameter_QuadrantOnLeftDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _radius) : base(_typeName, _frameType, _p1M, _radius, _radius)
        {
            r = _radius;
        }

        public AnyFrameParameter_QuadrantOnLeftDown(AnyFrameParameter_QuadrantOnLeftDown _anyFrame) : base(_anyFrame)
        {
            r = _anyFrame.R;
        }

        [Description("r")]
        [JsonIgnore]
        public double R
        {
            get
            {
                return r;
            }

            set
            {
                r = HeightM = WidthM = value;
            }
        }

        [JsonIgnore]
        public override double HeightM
        {
            get { return heightM; }
            set
            {
                r = heightM = widthM = value;
            }
        }

        [JsonIgnore]
        public override double WidthM
        {
            get { return widthM; }
            set
            {
                r = heightM = widthM = value;
            }
        }
    }
}
