/*
 * Parameter object deriving from AnyBaseParameter that lists bar items, each tying a live
 * MullionBar to a TargetID and two detail objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// UIAnyBar列表参数类
    /// </summary>
    public class UIAnyBarListParameter : AnyBaseParameter
    {
        /// <summary>
        /// Not initialized here; it stays null until a caller assigns a list.
        /// </summary>
        public List<AnyBarItem> AnyBarList;

        public UIAnyBarListParameter()
        {
            TypeName = GetType().Name;
        }



    }
    public class AnyBarItem
    {
        /// <summary>
        /// Excluded from JSON, so after a round trip Bar is null and only TargetID identifies the
        /// bar.
        /// </summary>
        [JsonIgnore]
        public MullionBar Bar;
        public int TargetID;
        /// <summary>
        /// 用于还原数据
        /// </summary>
        public UIAnyBarParaDetile PreData;
        /// <summary>
        /// 用于重做数据
        /// </summary>
        public UIAnyBarParaDetile CurrentData;
        public AnyBarItem(MullionBar bar, int targetID)
        {
            Bar = bar;
            TargetID = targetID;
        }
    }
}
