/*
 * Holds a command for a drawn element: the owner id, the mouse and world positions, the sash type
 * and the foldable options. It offers an empty constructor and a copy constructor.
 */
namespace Assets.Scripts.Comm
{
    public class GALSARENDrawBaseParameter : AnyBaseParameter
    {
        public int OwnID;
        public UnityEngine.Vector3 MousePos;
        public Vector3d WorldPosVector;
        public string SashType;
        /// <summary>
        /// May be null; the copy constructor keeps null as null instead of cloning it.
        /// </summary>
        public int[] FoldableOptions;

        public GALSARENDrawBaseParameter()
        {
            this.TypeName = base.GetType().Name;
        }

        /// <summary>
        /// FoldableOptions is copied into a new array.
        /// </summary>
        public GALSARENDrawBaseParameter(GALSARENDrawBaseParameter galsaRenDrawBaseParameter)
        {
            // TypeName comes from this object's runtime type rather than from the source instance.
            this.TypeName = base.GetType().Name;
            this.cmdType = galsaRenDrawBaseParameter.cmdType;
            this.OwnID = galsaRenDrawBaseParameter.OwnID;
            this.MousePos = galsaRenDrawBaseParameter.MousePos;
            this.WorldPosVector = galsaRenDrawBaseParameter.WorldPosVector;
            this.SashType = galsaRenDrawBaseParameter.SashType;
            this.FoldableOptions = galsaRenDrawBaseParameter.FoldableOptions == null ? null : (int[])galsaRenDrawBaseParameter.FoldableOptions.Clone();
        }
    }
}
