/*
 * Gathers parameter sets for frames with curved tops: AnyFrameParameter_RectangleTopArc with one
 * arc height, AnyFrameParameter_SemiOval with only the base size, and two right-trapezium classes
 * with two extra heights each. Each keeps its extra heights in private JSON fields behind public
 * properties. Only the trapezium H1 values are capped by HeightM. The arc height and the trapezium
 * H2 are stored unchecked.
 */
namespace Assets.Scripts.Comm
{
    using System.ComponentModel;
    using Newtonsoft.Json;
    using UnityEngine;

    /// <summary>
    /// 圆头矩形窗
    /// </summary>
    public class AnyFrameParameter_RectangleTopArc : AnyFrameParameter
    {
        /// <summary>
        ///拱高
        /// </summary>
        [JsonProperty]
        private double arcHeightM;

        public AnyFrameParameter_RectangleTopArc() { }

        /// <summary>
        /// The arc height is stored without any check against HeightM or WidthM, so it may be
        /// larger than the frame.
        /// </summary>
        public AnyFrameParameter_RectangleTopArc(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _arcHeightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            arcHeightM = _arcHeightM;
        }

        public AnyFrameParameter_RectangleTopArc(AnyFrameParameter_RectangleTopArc _anyFrame) : base(_anyFrame)
        {
            // Reads the private field of the other instance directly, which C# allows within the
            // same class.
            arcHeightM = _anyFrame.arcHeightM;
        }

        [JsonIgnore]
        [Description("h1")]
        public double ArcHeightM
        {
            get
            { return arcHeightM; }
            set
            { arcHeightM = value; }
        }
    }

    /// <summary>
    /// 特殊圆角窗-半圆窗户
    /// </summary>
    public class AnyFrameParameter_SemiOval : AnyFrameParameter
    {

        public AnyFrameParameter_SemiOval() { }

        /// <summary>
        /// Adds no field: the width, height and position from the base class describe the whole
        /// shape.
        /// </summary>
        public AnyFrameParameter_SemiOval(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM) { }

        public AnyFrameParameter_SemiOval(AnyFrameParameter_SemiOval _anyFrame) : base(_anyFrame) { }

    }
    /// <summary>
    /// 右梯形圆拱窗(左上角被拱形切割)
    /// 高度h1相对于图块，h2相对于矩形框
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnTopLeftArc : AnyFrameParameter
    {
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopLeftArc() { }

        /// <summary>
        /// The right-side height goes to H1 and is capped by the HeightM set in the base call; the
        /// arc height goes to H2 unchanged. Example with HeightM 2: heights 2.5 and 0.3 store H1 as
        /// 2 * VirtualSunHouseHelper.MaxValue and H2 as 0.3.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopLeftArc(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightRightM, double _arcHeightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        { H1 = _heightRightM; H2 = _arcHeightM; }

        public AnyFrameParameter_RightTrapeziumOnTopLeftArc(AnyFrameParameter_RightTrapeziumOnTopLeftArc anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        { H1 = anyFrameParameter_TrapezoidOnTop.H1; H2 = anyFrameParameter_TrapezoidOnTop.H2; }


        [JsonIgnore]
        [Description("h2")]
        public double H2
        {
            get
            { return h2; }
            set
            { h2 = value; }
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
    }


    /// <summary>
    /// 右梯形圆拱窗(右上角被拱形切割)
    /// 高度h1相对于图块，h2相对于矩形框
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnTopRightArc : AnyFrameParameter
    {
        [JsonProperty]
        private double h1;
        [JsonProperty]
        private double h2;
        /// <summary>
        /// 构造函数
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopRightArc() { }

        /// <summary>
        /// Same as the left-arc class, except the first extra height is named for the left side; it
        /// still lands in H1 and is capped by HeightM.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopRightArc(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightLeftM, double _arcHeightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        { H1 = _heightLeftM; H2 = _arcHeightM; }

        public AnyFrameParameter_RightTrapeziumOnTopRightArc(AnyFrameParameter_RightTrapeziumOnTopRightArc anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        { H1 = anyFrameParameter_TrapezoidOnTop.H1; H2 = anyFrameParameter_TrapezoidOnTop.H2; }


        [JsonIgnore]
        [Description("h2")]
        public double H2
        {
            get
            { return h2; }
            // H2 is stored as given, so zero or negative arc heights are kept.
            set
            { h2 = value; }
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
    }
}
