/*
 * Parameter object holding PreData and CurrentData position-point details for a frame, plus a
 * small struct pairing an index with a bar join type.
 */
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    public class UIAnyPosPointParameter : AnyBaseParameter
    {
        /// <summary>
        /// 用于还原数据
        /// </summary>
        public UIAnyPosPointParaDetile PreData;
        /// <summary>
        /// 用于重做数据
        /// </summary>
        public UIAnyPosPointParaDetile CurrentData;
        /// <summary>
        /// Skipped by Json.NET, so a deserialized instance has Frame null and keeps only TargetID.
        /// </summary>
        [JsonIgnore]
        public FrameBase Frame;
        public int TargetID;

        public UIAnyPosPointParameter()
        {
            TypeName = GetType().Name;
        }
    }
    public struct UIPosItemPara
    {
        public int index;
        public AnyBarJoinType anyBarJoinType;

        public UIPosItemPara(int index, AnyBarJoinType anyBarJoinType)
        {
            this.index = index;
            this.anyBarJoinType = anyBarJoinType;
        }
    }
}
