/*
 * Reads the numeric group codes 10, 20, 30 and 40 of a DXF circle record into doubles, passing
 * every other code up through ENTITIE and Entity.
 */
namespace DXFReader
{
    public class CIRCLE : ENTITIE
    {
        public CIRCLE()
            : base()
        {
        }

        public CIRCLE(ILoader dxfData, Property prop)
            : base(dxfData, prop)
        {            
        }

        public double C10 { get; set; }

        public double C20 { get; set; }

        public double C30 { get; set; }

        public double C40 { get; set; }

        protected override bool ReadProperty(Property prop)
        {
            switch (prop.Code)
            {
                // Text that fails to parse stores 0, so "abc" gives 0 rather than an error.
                case 10: this.C10 = prop.Value.ToDouble(); break;
                case 20: this.C20 = prop.Value.ToDouble(); break;
                case 30: this.C30 = prop.Value.ToDouble(); break;
                case 40: this.C40 = prop.Value.ToDouble(); break;
                default: return base.ReadProperty(prop);                
            }
            return false;
        }
       
    }
}
