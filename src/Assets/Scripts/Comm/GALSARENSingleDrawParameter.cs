/*
 * Holds a command for a single drawn element with the owner id and mouse and world positions, plus
 * a copy constructor that copies each field.
 */
namespace Assets.Scripts.Comm
{
    public class GALSARENSingleDrawParameter : AnyBaseParameter
    {
        public int OwnID;
        public UnityEngine.Vector3 MousePos;
        public Vector3d WorldPosVector;

        public GALSARENSingleDrawParameter()
        {
            this.TypeName = base.GetType().Name;
        }

        public GALSARENSingleDrawParameter(GALSARENSingleDrawParameter glassParameter)
        {
            // As in the other parameter classes, TypeName is set from the runtime type and not
            // copied.
            this.TypeName = base.GetType().Name;
            this.cmdType = glassParameter.cmdType;
            this.OwnID = glassParameter.OwnID;
            this.MousePos = glassParameter.MousePos;
            this.WorldPosVector = glassParameter.WorldPosVector;
        }
    }
}
