/*
 * Parameter object for a single leaf with PreData and CurrentData detail objects; Json.NET skips
 * the AnyLeaf reference, leaving TargetID in the JSON.
 */
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    public class UIAnyLeafParameter:AnyBaseParameter
    {
        /// <summary>
        /// 用于还原数据
        /// </summary>
        public UIAnyLeafParaDetile PreData;
        /// <summary>
        /// 用于重做数据
        /// </summary>
        public UIAnyLeafParaDetile CurrentData;
        [JsonIgnore]
        public AnyLeaf GlassLeaf;
        public int TargetID;

        public UIAnyLeafParameter()
        {
            TypeName = GetType().Name;
        }
    }
}
