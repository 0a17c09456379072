using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃扇
    /// </summary>
    public class UIAnyGlassSashsParameter : AnyBaseParameter
    {
        /// <summary>
        /// AnyGlassSashs is excluded from JSON and never set here. After deserialization only HGT,
        /// VGT, PreHGT, PreVGT, TargetID and base members carry values.
        /// </summary>
        public UIAnyGlassSashsParameter()
        {
            TypeName = this.GetType().Name;
        }
       
        /// <summary>
        /// HGT
        /// </summary>
      public int HGT;

        /// <summary>
        /// VGT
        /// </summary>
      public int VGT;
        /// <summary>
        /// HGT and VGT before the edit, restored by undo
        /// </summary>
      public int PreHGT, PreVGT;
        /// <summary>
        /// anyGlass
        /// </summary>
      [JsonIgnoreAttribute]
      public AnyGlassSashs AnyGlassSashs;

      /// <summary>
      /// TargetID
      /// </summary>
      public int TargetID;

     
        }
}
