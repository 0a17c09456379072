/*
 * Records the before and after detail data for a mullion bar edit, together with a target id.
 */
namespace Assets.Scripts.Comm
{
    using Newtonsoft.Json;

    public class UIAnyBarParameter : AnyBaseParameter
    {
        public UIAnyBarParaDetile PreData;
        public UIAnyBarParaDetile CurrentData;
        /// <summary>
        /// The live MullionBar is left out of JSON output, so only the data fields are written.
        /// </summary>
        [JsonIgnore]
        public MullionBar Bar;
        public int TargetID;

        public UIAnyBarParameter()
        {
            this.TypeName = base.GetType().Name;
        }
    }
}
