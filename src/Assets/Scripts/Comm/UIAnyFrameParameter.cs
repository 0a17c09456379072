/*
 * Records the before and after AnyFrameParameter values for a frame edit, with a target id.
 */
namespace Assets.Scripts.Comm
{
    using Newtonsoft.Json;

    public class UIAnyFrameParameter : AnyBaseParameter
    {
        public AnyFrameParameter PreData;
        public AnyFrameParameter CurrentData;
        /// <summary>
        /// The frame object is left out of JSON output, so only the parameter snapshots are
        /// written.
        /// </summary>
        [JsonIgnore]
        public FrameBase Frame;
        public int TargetID;

        public UIAnyFrameParameter()
        {
            this.TypeName = base.GetType().Name;
        }
    }
}
