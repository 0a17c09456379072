/*
 * Declares three table record types, DIMSTYLE, VIEW and VPORT, that add no members of their own:
 * their constructors only forward to TABLESonBase, so they behave as it does under distinct types.
 */
namespace DXFReader
{
    public class DIMSTYLE : TABLESonBase
    {

		public DIMSTYLE() : base()
        {
        }

        public DIMSTYLE(ILoader dxfData, Property prop) : base(dxfData, prop)
        {

        }
    }
    public class VIEW : TABLESonBase
    {

        public VIEW() : base()
        {
        }

        public VIEW(ILoader dxfData, Property prop) : base(dxfData, prop)
        {

        }
    }
    public class VPORT : TABLESonBase
    {
        public VPORT(): base()
        {
        } 

        public VPORT(ILoader dxfData, Property prop) : base(dxfData, prop)
        {

        }
    }
}
