/*
 * Extends Entity with group code 8, stored as raw text in C8; every other code falls through to
 * Entity's own ReadProperty, whose result is returned.
 */
namespace DXFReader
{
    public class ENTITIE :  Entity
    {

        public ENTITIE() : base()
        {
        }

        public ENTITIE(ILoader dxfData, Property prop) : base(dxfData, prop)
        {

        }

        public string C8 { get; set; }

        protected override bool ReadProperty(Property prop)
        {
            switch (prop.Code)
            {
                case 8: C8 = prop.Value; break;
                default: return base.ReadProperty(prop);
            }
            return false;
        }
    }
}
