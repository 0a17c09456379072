/*
 * Records the before and after detail data for one frame bar edit, with its index and a target id.
 */
namespace Assets.Scripts.Comm
{
    using Newtonsoft.Json;
    using System;

    public class UIAnyFrameBarParameter : AnyBaseParameter
    {
        public UIAnyFrameBarParaDetile PreData;
        public UIAnyFrameBarParaDetile CurrentData;
        public int Index;
        /// <summary>
        /// The live frame is left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public FrameBase Frame;
        public int TargetID;
    }
}
