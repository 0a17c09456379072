/*
 * Parameter object for a double leaf, holding PreData and CurrentData detail objects and a
 * TargetID.
 */
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    public class UIAnyDoubleLeafParameter : AnyBaseParameter
    {
        /// <summary>
        /// 用于还原数据
        /// </summary>
        public UIAnyDoubleLeafParaDetile PreData;
        /// <summary>
        /// 用于重做数据
        /// </summary>
        public UIAnyDoubleLeafParaDetile CurrentData;
        /// <summary>
        /// Not serialized; after deserialization only TargetID remains to locate the leaf.
        /// </summary>
        [JsonIgnore]
        public AnyDoubleLeaf DoubleLeaf;
        public int TargetID;

        public UIAnyDoubleLeafParameter()
        {
            TypeName = GetType().Name;
        }
    }
}
