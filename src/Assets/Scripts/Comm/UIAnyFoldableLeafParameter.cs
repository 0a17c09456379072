/*
 * Carries earlier and current leaf data plus a target ID through Newtonsoft.Json, leaving the live
 * group reference out of the JSON.
 */
using Newtonsoft.Json;

namespace Assets.Scripts.Comm
{
    public class UIAnyFoldableLeafParameter : AnyBaseParameter
    {
        public UIAnyFoldableLeafParaDetile PreData;
        public UIAnyFoldableLeafParaDetile CurrentData;
        [JsonIgnore]
        public AnyFoldableLeafGroup GlassLeaf;
        public int TargetID; 
        public UIAnyFoldableLeafParameter()
        {
            // GetType() gives the runtime type, so a subclass records its own name here.
            TypeName = GetType().Name;
        }
    }
}
