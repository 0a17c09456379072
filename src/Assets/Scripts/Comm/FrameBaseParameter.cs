/*
 * Base parameter holder for a frame that carries only a type name string, marked for XML
 * serialization storage.
 */
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>外框参数化抽象类</summary>
    public class FrameBaseParameter
    {
        /// <summary>外框类型(StraightBar，StairsOtherBar..)</summary>
        protected string typeName;

        public FrameBaseParameter() { }

        /// <summary>
        /// 参数类型字符串(用于XML序列化存储)
        /// </summary>
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
    }
}
