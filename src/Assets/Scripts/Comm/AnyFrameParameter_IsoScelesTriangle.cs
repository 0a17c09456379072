/*
 * Defines a family of frame-outline parameter classes, each deriving from AnyFrameParameter and
 * handing type name, frame type, anchor point, width and height to the base constructor. Each
 * class has a parameterless constructor, a full constructor and a copy constructor. Classes with
 * an extra dimension keep it in a private field that Json.NET serializes directly, while the
 * public property, hidden from JSON, clamps new values against WidthM or HeightM. The base
 * constructor always runs before the subclass body, so these clamps compare against whatever width
 * and height the base produced.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 任意边形参数类（等腰三角形型）
    /// </summary>
    public class AnyFrameParameter_IsoScelesTriangle : AnyFrameParameter
    {
        /// <summary>
        /// Leaves all state to the base defaults, for callers that create an empty instance and
        /// fill it afterwards.
        /// </summary>
        public AnyFrameParameter_IsoScelesTriangle()
        {
        }

        /// <summary>
        /// Forwards all five arguments to the base unchanged; width and height alone describe this
        /// outline, so there is no extra field or check here.
        /// </summary>
        public AnyFrameParameter_IsoScelesTriangle(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        /// <summary>
        /// Has no fields of its own to copy, so the base copy constructor does all the work.
        /// </summary>
        public AnyFrameParameter_IsoScelesTriangle(AnyFrameParameter_IsoScelesTriangle _anyFrameParameter_RectangleWidthArc) : base(_anyFrameParameter_RectangleWidthArc)
        {
        }
    }

    /// <summary>
    /// 任意边形参数类（左下角直角三角形型）
    /// </summary>
    public class AnyFrameParameter_RightTriangleOnLeftDown : AnyFrameParameter
    {
        /// <summary>
        /// Like the other right-triangle classes, this one carries no state beyond the base, so
        /// each constructor only chains to it.
        /// </summary>
        public AnyFrameParameter_RightTriangleOnLeftDown()
        {
        }

        /// <summary>
        /// Arguments go to the base as given; nothing here validates width or height.
        /// </summary>
        public AnyFrameParameter_RightTriangleOnLeftDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_RightTriangleOnLeftDown(AnyFrameParameter_RightTriangleOnLeftDown _anyFrame): base(_anyFrame)
        {
            
        }
    }

    /// <summary>
    /// 任意边形参数类（右下角直角三角形型）
    /// </summary>
    public class AnyFrameParameter_RightTriangleOnRightDown : AnyFrameParameter
    {
        /// <summary>
        /// No extra dimension: this outline is set entirely by the base width and height.
        /// </summary>
        public AnyFrameParameter_RightTriangleOnRightDown()
        {
        }

        public AnyFrameParameter_RightTriangleOnRightDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_RightTriangleOnRightDown(AnyFrameParameter_RightTriangleOnRightDown _anyFrame) : base(_anyFrame)
        {
            
        }
    }

    /// <summary>
    /// 任意边形参数类（左上角直角三角形型）
    /// </summary>
    public class AnyFrameParameter_RightTriangleOnLeftUp : AnyFrameParameter
    {
        /// <summary>
        /// Carries no state of its own, so only the class type sets it apart from the other
        /// right-triangle parameters.
        /// </summary>
        public AnyFrameParameter_RightTriangleOnLeftUp()
        {
        }

        public AnyFrameParameter_RightTriangleOnLeftUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_RightTriangleOnLeftUp(AnyFrameParameter_RightTriangleOnLeftUp _anyFrame) : base(_anyFrame)
        {

        }
    }

    /// <summary>
    /// 任意边形参数类（右上角直角三角形型）
    /// </summary>
    public class AnyFrameParameter_RightTriangleOnRightUp : AnyFrameParameter
    {
        /// <summary>
        /// Mirrors the right-triangle classes above, with no field of its own.
        /// </summary>
        public AnyFrameParameter_RightTriangleOnRightUp()
        {
        }

        public AnyFrameParameter_RightTriangleOnRightUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_RightTriangleOnRightUp(AnyFrameParameter_RightTriangleOnRightUp _anyFrame) : base(_anyFrame)
        {

        }

    }

    ///<summary>
    /// 任意边形参数类（右侧梯形左上直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnTopLeft : AnyFrameParameter
    {
        /// <summary>
        /// Raw second height, written to JSON and read back straight into this field, so loaded
        /// values skip the clamp in the H1 setter.
        /// </summary>
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightTrapeziumOnTopLeft()
        {
        }

        /// <summary>
        /// The base constructor runs before this body, so the H1 setter compares against whatever
        /// HeightM the base constructor produced.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopLeft(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightRightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // Assigned through the property, so an out-of-range height is replaced rather than
            // stored.
            H1 = _heightRightM;
        }

        public AnyFrameParameter_RightTrapeziumOnTopLeft(AnyFrameParameter_RightTrapeziumOnTopLeft anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        {
            // Re-runs the clamp against this instance's HeightM instead of copying the raw field.
            H1 = anyFrameParameter_TrapezoidOnTop.H1;
        }

        /// <summary>
        /// Gets or sets the heightRightM.
        /// </summary>
        /// <value>The heightRightM.</value>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            // h1 is private and changed only through this property or by deserialization, so a
            // later change to HeightM does not re-clamp the stored value.
            get { return h1; }
            // Keeps a value only when value + 0.00001 < HeightM, otherwise stores HeightM times
            // VirtualSunHouseHelper.MaxValue. With HeightM 2.0: 1.5 gives 1.50001 < 2 and is kept;
            // 2.0 or 1.999995 fail and are replaced. Zero or negative inputs pass unchanged, as
            // only the upper side is tested.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    /// <summary>
    /// 任意边形参数类（右侧梯形右上直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnTopRight : AnyFrameParameter
    {
        /// <summary>
        /// Same layout as the top-left class: Json.NET reads and writes this field directly,
        /// bypassing the range check below.
        /// </summary>
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightTrapeziumOnTopRight()
        {
        }

        /// <summary>
        /// Base first, then H1, so the clamp uses the base's HeightM.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnTopRight(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightLeftM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            H1 = _heightLeftM;
        }

        public AnyFrameParameter_RightTrapeziumOnTopRight(AnyFrameParameter_RightTrapeziumOnTopRight anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        {
            // Copying through the property re-checks the height against this HeightM.
            H1 = anyFrameParameter_TrapezoidOnTop.H1;
        }

        /// <summary>
        /// Gets or sets the HeightLeftM.
        /// </summary>
        /// <value>The HeightLeftM.</value>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get { return h1; }
            // Example with HeightM 1.2: 0.8 plus 0.00001 is below 1.2, so 0.8 is kept; 1.2 itself
            // fails the strict test and becomes 1.2 times VirtualSunHouseHelper.MaxValue.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    ///<summary>
    /// 任意边形参数类（右侧梯形左下直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnBottomLeft : AnyFrameParameter
    {
        /// <summary>
        /// Serialized field behind H1; deserialized values land here unclamped.
        /// </summary>
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightTrapeziumOnBottomLeft()
        {
        }

        /// <summary>
        /// The base constructor runs first, so H1 is clamped against the HeightM it leaves.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnBottomLeft(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightRightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            H1 = _heightRightM;
        }

        public AnyFrameParameter_RightTrapeziumOnBottomLeft(AnyFrameParameter_RightTrapeziumOnBottomLeft anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        {
            H1 = anyFrameParameter_TrapezoidOnTop.H1;
        }

        /// <summary>
        /// Gets or sets the heightRightM.
        /// </summary>
        /// <value>The heightRightM.</value>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get { return h1; }
            // A value equal to HeightM, or within 0.00001 below it, is replaced by HeightM times
            // MaxValue; there is no lower bound.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    /// <summary>
    /// 任意边形参数类（右侧梯形右下直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnBottomRight : AnyFrameParameter
    {
        /// <summary>
        /// Holds the value behind H1 and is what Json.NET reads and writes.
        /// </summary>
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightTrapeziumOnBottomRight()
        {
        }

        public AnyFrameParameter_RightTrapeziumOnBottomRight(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _heightLeftM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            H1 = _heightLeftM;
        }

        public AnyFrameParameter_RightTrapeziumOnBottomRight(AnyFrameParameter_RightTrapeziumOnBottomRight anyFrameParameter_TrapezoidOnTop) : base(anyFrameParameter_TrapezoidOnTop)
        {
            H1 = anyFrameParameter_TrapezoidOnTop.H1;
        }

        /// <summary>
        /// Gets or sets the HeightLeftM.
        /// </summary>
        /// <value>The HeightLeftM.</value>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get { return h1; }
            // Same rule as the other right trapeziums: keep the value when value + 0.00001 <
            // HeightM, else store HeightM * VirtualSunHouseHelper.MaxValue.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }
    }


    ///<summary>
    /// 任意边形参数类（右侧梯形右上直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnRightUp : AnyFrameParameter
    {
        /// <summary>
        /// Horizontal counterpart of h1: this length is clamped against WidthM rather than HeightM,
        /// but is likewise serialized straight from the field.
        /// </summary>
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_RightTrapeziumOnRightUp()
        {
        }

        /// <summary>
        /// The base runs first, so the L1 clamp reads the WidthM the base constructor produced.
        /// </summary>
        public AnyFrameParameter_RightTrapeziumOnRightUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
        }

        public AnyFrameParameter_RightTrapeziumOnRightUp(AnyFrameParameter_RightTrapeziumOnRightUp _para) : base(_para)
        {
            // Re-clamps the copied length against this instance's WidthM.
            L1 = _para.L1;
        }

        /// <summary>
        /// 左上宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // With WidthM 3.0: 2.5 plus 0.00001 is below 3.0, so 2.5 is stored; 3.0 or more
            // becomes 3.0 times VirtualSunHouseHelper.MaxValue; zero or negative lengths pass
            // unchanged.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    
    ///<summary>
    /// 任意边形参数类（右侧梯形右下直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnRightDown : AnyFrameParameter
    {
        /// <summary>
        /// Serialized length behind L1, loaded without going through the setter.
        /// </summary>
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_RightTrapeziumOnRightDown()
        {
        }

        public AnyFrameParameter_RightTrapeziumOnRightDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            L1 = _l1;
        }

        public AnyFrameParameter_RightTrapeziumOnRightDown(AnyFrameParameter_RightTrapeziumOnRightDown _para) : base(_para)
        {
            L1 = _para.L1;
        }

        /// <summary>
        /// 左上宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // Same width rule as the class above: keep values more than 0.00001 below WidthM, else
            // use WidthM times MaxValue.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    ///<summary>
    /// 任意边形参数类（右侧梯形左上直角型）
    /// </summary>
    [System.Serializable]
    public class AnyFrameParameter_RightTrapeziumOnLeftUp : AnyFrameParameter
    {
        /// <summary>
        /// Private length written and read by Json.NET without the setter's range check.
        /// </summary>
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_RightTrapeziumOnLeftUp()
        {
        }

        public AnyFrameParameter_RightTrapeziumOnLeftUp(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // Clamped against the WidthM produced by the preceding base constructor call.
            L1 = _l1;
        }

        public AnyFrameParameter_RightTrapeziumOnLeftUp(AnyFrameParameter_RightTrapeziumOnLeftUp _para) : base(_para)
        {
            L1 = _para.L1;
        }

        /// <summary>
        /// 左上宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // With WidthM 1.0, 0.6 is kept, while 0.999995 sums to about 1.000005 and is replaced
            // by 1.0 times MaxValue.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    ///<summary>
    /// 任意边形参数类（右侧梯形左下直角型）
    /// </summary>
    public class AnyFrameParameter_RightTrapeziumOnLeftDown : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;

        public AnyFrameParameter_RightTrapeziumOnLeftDown()
        {
        }

        public AnyFrameParameter_RightTrapeziumOnLeftDown(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _l1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // The L1 clamp applies here, after the base has run.
            L1 = _l1;
        }

        public AnyFrameParameter_RightTrapeziumOnLeftDown(AnyFrameParameter_RightTrapeziumOnLeftDown _para) : base(_para)
        {
            L1 = _para.L1;
        }

        /// <summary>
        /// 左上宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // Only an upper bound exists: anything not 0.00001 below WidthM is replaced, while
            // small or negative values are kept.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    /// <summary>
    /// 任意边形参数类（梯形）
    /// </summary>
    public class AnyFrameParameter_Trapezium : AnyFrameParameter
    {
        /// <summary>
        /// Two serialized lengths, both bounded by the same WidthM in their setters but written and
        /// read raw by Json.NET.
        /// </summary>
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double l2;

        public AnyFrameParameter_Trapezium()
        {
        }

        /// <summary>
        /// The base gets _width and _height first, so the clamps in L1 and L2 see the base's
        /// WidthM.
        /// </summary>
        public AnyFrameParameter_Trapezium(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _width, double _height, double _l1, double _l2) : base(_typeName, _frameType, _p1M, _width, _height)
        {
            // L1 and L2 are clamped independently against WidthM; neither setter compares one
            // length with the other, so either may exceed the other.
            L1 = _l1;
            L2 = _l2;
        }

        public AnyFrameParameter_Trapezium(AnyFrameParameter_Trapezium _para) : base(_para)
        {
            // Both copies re-run the width clamp for this instance.
            L1 = _para.L1;
            L2 = _para.L2;
        }

        /// <summary>
        /// 下方宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l2")]
        public double L2
        {
            get
            {
                return l2;
            }
            // With WidthM 4.0: L2 = 3.0 is kept and L2 = 4.0 becomes 4.0 times MaxValue; L1 below
            // follows the identical rule.
            set { l2 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }

        /// <summary>
        /// 上方宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // Evaluated on its own: under WidthM 4.0, L1 = 3.0 together with L2 = 3.5 are both
            // stored as given.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }

    /// <summary>
    /// 任意边形参数类（矩形型）
    /// </summary>
    public class AnyFrameParameter_Rectangle : AnyFrameParameter
    {
        /// <summary>
        /// This outline needs nothing beyond the base width, height and anchor, so every
        /// constructor just chains to the base.
        /// </summary>
        public AnyFrameParameter_Rectangle()
        {
        }

        public AnyFrameParameter_Rectangle(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_Rectangle(AnyFrameParameter_Rectangle _anyFrame) : base(_anyFrame)
        {
        }
    }

    /// <summary>
    /// 任意边形参数类（菱形）
    /// </summary>
    public class AnyFrameParameter_Rhombus : AnyFrameParameter
    {
        /// <summary>
        /// No own fields; the base width and height define the outline.
        /// </summary>
        public AnyFrameParameter_Rhombus()
        {
        }

        public AnyFrameParameter_Rhombus(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
        }

        public AnyFrameParameter_Rhombus(AnyFrameParameter_Rhombus _anyFrame): base(_anyFrame)
        {
            
        }
    }

    /// <summary>
    /// 任意边形参数类（右侧五边型）
    /// </summary>
    public class AnyFrameParameter_RightPentagonLeftUp : AnyFrameParameter
    {
        /// <summary>
        /// l1 is bounded by WidthM and h1 by HeightM in their setters; both are serialized from
        /// these fields, so loaded values skip those bounds.
        /// </summary>
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightPentagonLeftUp()
        {
        }

        /// <summary>
        /// The base runs first, so both clamps below use the base's width and height.
        /// </summary>
        public AnyFrameParameter_RightPentagonLeftUp(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // The two assignments are independent: neither setter reads the other field, so
            // swapping their order gives the same result.
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_RightPentagonLeftUp(AnyFrameParameter_RightPentagonLeftUp _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        /// <summary>
        /// 左侧非直角高度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get
            {
                return h1;
            }
            // With HeightM 2.5: h1 = 1.0 is kept; h1 = 2.5 becomes 2.5 times
            // VirtualSunHouseHelper.MaxValue; h1 = -0.5 is stored as is, since there is no lower
            // bound.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        /// <summary>
        /// 上非直角宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // With WidthM 2.0: l1 = 1.999995 sums to about 2.000005, fails the test and becomes
            // 2.0 times MaxValue, while l1 = 1.2 is stored.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    
    /// <summary>
    /// 任意边形参数类（右侧五边型）
    /// </summary>
    public class AnyFrameParameter_RightPentagonRightUp : AnyFrameParameter
    {
        /// <summary>
        /// Same pair of serialized fields as the left-up pentagon, each bounded by its own setter.
        /// </summary>
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightPentagonRightUp()
        {
        }

        public AnyFrameParameter_RightPentagonRightUp(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // Each value is clamped on assignment, after the base constructor has run.
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_RightPentagonRightUp(AnyFrameParameter_RightPentagonRightUp _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        /// <summary>
        /// 左侧非直角高度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get
            {
                return h1;
            }
            // h1 is kept only if h1 + 0.00001 < HeightM; otherwise HeightM * MaxValue is stored.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        /// <summary>
        /// 上非直角宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    /// <summary>
    /// 任意边形参数类（右侧五边型）
    /// </summary>
    public class AnyFrameParameter_RightPentagonLeftDown : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightPentagonLeftDown()
        {
        }

        public AnyFrameParameter_RightPentagonLeftDown(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // Width clamp for L1 and height clamp for H1, both using the base's values.
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_RightPentagonLeftDown(AnyFrameParameter_RightPentagonLeftDown _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        /// <summary>
        /// 左侧非直角高度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get
            {
                return h1;
            }
            // Upper bound only, with a 0.00001 margin, as in the other pentagon classes.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        /// <summary>
        /// 上非直角宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    
    /// <summary>
    /// 任意边形参数类（右侧五边型）
    /// </summary>
    public class AnyFrameParameter_RightPentagonRightDown : AnyFrameParameter
    {
        [JsonProperty]
        private double l1;
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_RightPentagonRightDown()
        {
        }

        public AnyFrameParameter_RightPentagonRightDown(string _typeName, AnyFrameType _frameType, UnityEngine.Vector2 _p1M, double _widthM, double _heightM, double _l1, double _h1) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            // Both clamps run after the base constructor.
            L1 = _l1;
            H1 = _h1;
        }

        public AnyFrameParameter_RightPentagonRightDown(AnyFrameParameter_RightPentagonRightDown _para) : base(_para)
        {
            L1 = _para.L1;
            H1 = _para.H1;
        }

        /// <summary>
        /// 左侧非直角高度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get
            {
                return h1;
            }
            // Example with HeightM 3.0: 2.0 stays, while 3.2 becomes 3.0 times MaxValue.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }

        /// <summary>
        /// 上非直角宽度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("l1")]
        /// <summary>
        /// Gets or sets the widthH1.
        /// </summary>
        /// <value>The widthH1.</value>
        public double L1
        {
            get { return l1; }
            // Example with WidthM 5.0: 4.0 stays, while 5.0 becomes 5.0 times MaxValue.
            set { l1 = ((value + 0.00001f) < WidthM) ? value : WidthM * VirtualSunHouseHelper.MaxValue; }
        }
    }
    
    /// <summary>
    /// 任意边形参数类（下侧五边型）
    /// </summary>
    public class AnyFrameParameter_PentagonCC : AnyFrameParameter
    {
        /// <summary>
        /// Single extra height, bounded by HeightM in the setter but serialized raw from this
        /// field.
        /// </summary>
        [JsonProperty]
        private double h1;

        public AnyFrameParameter_PentagonCC()
        {
        }

        /// <summary>
        /// The base constructor runs before H1 is set, so the clamp sees its HeightM.
        /// </summary>
        public AnyFrameParameter_PentagonCC(string _typeName, AnyFrameType _frameType, Vector2 _p1M, double _widthM, double _heightM, double _height1M) : base(_typeName, _frameType, _p1M, _widthM, _heightM)
        {
            H1 = _height1M;
        }

        public AnyFrameParameter_PentagonCC(AnyFrameParameter_PentagonCC anyFrameParameter_Pentagon) : base(anyFrameParameter_Pentagon)
        {
            H1 = anyFrameParameter_Pentagon.H1;
        }
        
        
        /// <summary>
        /// 非直角高度
        /// </summary>
        [JsonIgnore]
        [System.ComponentModel.DescriptionAttribute("h1")]
        public double H1
        {
            get
            {
                return h1;
            }
            // With HeightM 1.8: 0.9 is kept, 1.8 becomes 1.8 times VirtualSunHouseHelper.MaxValue,
            // and no lower bound applies.
            set { h1 = ((value + 0.00001f) < HeightM) ? value : HeightM * VirtualSunHouseHelper.MaxValue; }
        }
    }
}
