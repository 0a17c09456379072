using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃
    /// </summary>
    public class UIAnyGlassParameter : AnyBaseParameter
    {
 

       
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
        public AnyGlass AnyGlass;

        /// <summary>
        /// AnyGlass is not serialized and this constructor never sets it, so it stays null after
        /// deserialization until assigned.
        /// </summary>
        public UIAnyGlassParameter()
        {
            TypeName = this.GetType().Name;
        }

        /// <summary>
        /// targetID
        /// </summary>
      public int TargetID;

    }
}
