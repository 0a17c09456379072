/*
 * Holds a command for a bar: the command type, the owner id, the mouse position, the world
 * position and the bar position. It has an empty constructor, a field-by-field constructor and a
 * copy constructor.
 */
namespace Assets.Scripts.Comm
{
    public class GALSARENBarParameter : AnyBaseParameter
    {
        public int OwnID;
        public UnityEngine.Vector3 MousePos;
        public Vector3d WorldPosVector;
        public AnyBarType BarPosition;

        public GALSARENBarParameter()
        {
            // GetType returns the runtime type, so a subclass would record its own name here.
            this.TypeName = base.GetType().Name;
        }

        public GALSARENBarParameter(SHCommandType _type, int _ownID, UnityEngine.Vector3 _mousePos, UnityEngine.Vector3 _worldPosVector, AnyBarType _barPosition)
        {
            this.TypeName = base.GetType().Name;
            this.cmdType = _type;
            this.OwnID = _ownID;
            this.MousePos = _mousePos;
            // The Unity Vector3 is converted to the double-precision Vector3d by an explicit cast.
            this.WorldPosVector = (Vector3d) _worldPosVector;
            this.BarPosition = _barPosition;
        }

        /// <summary>
        /// Copies each field from the source. TypeName is taken from this object's own type, not
        /// copied from the source.
        /// </summary>
        public GALSARENBarParameter(GALSARENBarParameter _barParameter)
        {
            this.TypeName = base.GetType().Name;
            this.cmdType = _barParameter.cmdType;
            this.OwnID = _barParameter.OwnID;
            this.MousePos = _barParameter.MousePos;
            this.WorldPosVector = _barParameter.WorldPosVector;
            this.BarPosition = _barParameter.BarPosition;
        }
    }
}
