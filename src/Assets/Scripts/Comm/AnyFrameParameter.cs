/*
 * Describes a window frame to be created: its name, frame kind, lower-left corner, width and
 * height. Every constructor stamps TypeName with the runtime class name and sets the command type
 * to Create_AnyFrame. JSON serialization reads and writes the backing fields marked JsonProperty,
 * while the public properties are JsonIgnore, so each value is stored once under its field name.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 窗框参数
    /// </summary>
    public class AnyFrameParameter : AnyBaseParameter
    {
        public AnyFrameParameter()
        {
           
            TypeName = this.GetType().Name;
            cmdType = SHCommandType.Create_AnyFrame;
        }

        /// <summary>
        /// Builds a complete parameter from explicit values, with P1M as the lower-left corner and
        /// width and height measured from it.
        /// </summary>
        public AnyFrameParameter(string _typeName, AnyFrameType _frameType, Vector2d _p1M, double _widthM, double _heightM)
        {
           
            TypeName = this.GetType().Name;
            cmdType = SHCommandType.Create_AnyFrame;
            FrameTypeName = _typeName;
            FrameType = _frameType;
            P1M=_p1M;
            WidthM = _widthM;
            HeightM = _heightM;
        }

        /// <summary>
        /// Copy constructor: of the source, only the five frame values are read, and TypeName is
        /// taken from this object's own runtime type.
        /// </summary>
        public AnyFrameParameter(AnyFrameParameter _anyFrameParameter)
        {
           
            TypeName = this.GetType().Name;
             cmdType = SHCommandType.Create_AnyFrame;
            FrameTypeName = _anyFrameParameter.FrameTypeName;
            FrameType = _anyFrameParameter.FrameType;
            P1M = _anyFrameParameter.P1M;
            WidthM = _anyFrameParameter.WidthM;
            HeightM = _anyFrameParameter.HeightM;
        }

        /// <summary>
        /// These fields, not the properties below, are the serialized state; the width and height
        /// fields are protected so subclasses overriding HeightM or WidthM can still reach the
        /// stored values.
        /// </summary>
        [JsonProperty()]
        private string frameTypeName;
        [JsonProperty]
        private AnyFrameType frameType;
        [JsonProperty]
        private Vector2d p1M;
        [JsonProperty]
        protected double widthM;
        [JsonProperty]
        protected double heightM;

        /// <summary>
        /// 窗框名称
        /// </summary>
        [JsonIgnore()]
        public string FrameTypeName
        {
            get { return frameTypeName; }
            set { frameTypeName = value; }
        }
        /// <summary>
        /// 窗框类型(竖向、横向...)
        /// </summary>
        [JsonIgnore()]
        public AnyFrameType FrameType
        {
            get { return frameType; }
            set { frameType = value; }
        }
        /// <summary>
        /// 左下坐标
        /// </summary>
        [JsonIgnore()]
        public Vector2d P1M
        {
            get { return p1M; }
            set { p1M = value; }
        }

        /// <summary>
        /// 窗高（c）
        /// </summary>
        [JsonIgnore()]
        [Description("H")]
        public virtual double HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }

        /// <summary>
        /// 窗宽（d）
        /// </summary>
        [JsonIgnore()]
        [Description("L")]
        public virtual double WidthM
        {
            get { return widthM; }
            set { widthM = value; }
        }
    }
}
